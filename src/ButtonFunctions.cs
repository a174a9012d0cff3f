/*
 * Routes the game screen's button presses to the GameManager on the same object. All four answer
 * buttons share one isPressed latch, so only the first answer counts until GameManager calls
 * Release after its two-second reveal. Each lifeline has its own flag, which is only ever set
 * here, so a lifeline works once per instance of this component; reloading the scene brings a
 * fresh one.
 */
using UnityEngine;
using UnityEngine.UI;


public class ButtonFunctions : MonoBehaviour
{
	private GameManager gameMgr;

	public Image img50_50, imgPhone, imgRate;

	/// <summary>
	/// True from an answer press until Release; GameManager polls it through checkPressed.
	/// </summary>
	private bool isPressed;
	private bool is50_50Pressed;
	private bool isPhonePressed;
	private bool isRatePressed;
	// Use this for initialization
	void Start ()
	{
		gameMgr = GetComponent<GameManager> ();
	}

	public bool checkPressed ()
	{
		if (isPressed) {
			return true;
		} 
		return false;
	}

	/// <summary>
	/// Reopens answering and resets all four answer buttons from the flash and correct-answer
	/// effects to their default animation.
	/// </summary>
	public void Release ()
	{
		if (isPressed) {
			isPressed = false;
		}
		objAnsA.GetComponent<Animator> ().Play ("ButtonDefaultEffect");
		objAnsB.GetComponent<Animator> ().Play ("ButtonDefaultEffect");
		objAnsC.GetComponent<Animator> ().Play ("ButtonDefaultEffect");
		objAnsD.GetComponent<Animator> ().Play ("ButtonDefaultEffect");
	}

	public void btAnsA ()
	{
		if (isPressed)
			return;
		// Keys "1" to "4" match the correctValue strings read from the question data.
		gameMgr.sendAnswer ("1");
		objAnsA.GetComponent<Animator> ().Play ("ButtonFlashEffect");
		isPressed = true;
	
	}

	public void btAnsB ()
	{
		if (isPressed)
			return;
		gameMgr.sendAnswer ("2");
		objAnsB.GetComponent<Animator> ().Play ("ButtonFlashEffect");
		isPressed = true;
	}

	public void btAnsC ()
	{	
		if (isPressed)
			return;
		gameMgr.sendAnswer ("3");
		objAnsC.GetComponent<Animator> ().Play ("ButtonFlashEffect");
		isPressed = true;
	}

	public void btAnsD ()
	{
		if (isPressed)
			return;
		gameMgr.sendAnswer ("4");
		objAnsD.GetComponent<Animator> ().Play ("ButtonFlashEffect");
		isPressed = true;
	}

	public void bt50_50 ()
	{
		if (is50_50Pressed) {
			return;
		}
		// Greys the icon to show the lifeline is spent.
		img50_50.color = new Color (0.6f, 0.6f, 0.6f);
		is50_50Pressed = true;
		gameMgr.Show50_50 ();
	}


	public void btPhone ()
	{

		if (isPhonePressed) {
			return;
		}
		imgPhone.color = new Color (0.6f, 0.6f, 0.6f);
		isPhonePressed = true;
		gameMgr.TogglePhonePanel ();
	}

	public void btPhoneOK ()
	{
		gameMgr.TogglePhonePanel ();
	}

	public void btRate ()
	{
		if (isRatePressed) {
			return;
		}
		imgRate.color = new Color (0.6f, 0.6f, 0.6f);
		isRatePressed = true;
		gameMgr.ToggleRatePanel ();
	}

	public void btRateOk ()
	{
		gameMgr.ToggleRatePanel ();
	}

	/// <summary>
	/// Besides loading the next question, asks Admobs to replace its banner.
	/// </summary>
	public void btNextChallenge ()
	{
		gameMgr.LoadQuestion ();
		GetComponent<Admobs> ().RequestBanner ();
	}

	public void btTryAgain ()
	{
		Destroy (gameObject);
		Application.LoadLevel ("Game");
	}

	public void btBackToMenu ()
	{
		Destroy (gameObject);
		GameState.GameReady ();
		Application.LoadLevel ("Menu");
	}

	public GameObject objAnsA;
	public GameObject objAnsB;
	public GameObject objAnsC;
	public GameObject objAnsD;
}
