/*
 * Holds one static game phase shared across scenes: GameManager.Start sets Start, a wrong answer
 * or passing the last level sets End, and the back-to-menu button sets Ready.
 */
using UnityEngine;

public class GameState : MonoBehaviour
{
	public enum States
	{
		Ready,
		Start,
		End
	}

	static States CurrState = States.Ready;

	static bool checkState (States state)
	{
		if (CurrState == state) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Setting the current state again changes nothing.
	/// </summary>
	static void changeState (States state)
	{
		if (CurrState == state) {
			return;
		}
		CurrState = state;
	}

	public static bool isReady {
		get{ 
			return GameState.checkState (States.Ready);
		}
	}

	public static bool isStart {
		get{ 
			return GameState.checkState (States.Start);
		}
	}

	public static bool isEnd {
		get{ 
			return GameState.checkState (States.End);
		}
	}

	public static void GameReady ()
	{
		GameState.changeState (States.Ready);
	}

	public static void GameStart ()
	{
		GameState.changeState (States.Start);
	}

	public static void GameEnd ()
	{
		GameState.changeState (States.End);
	}


}
