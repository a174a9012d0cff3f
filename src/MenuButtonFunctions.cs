/*
 * Starts play by loading the scene named "Game" from the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuButtonFunctions : MonoBehaviour
{


	public void btStart ()
	{
		Application.LoadLevel ("Game");
	}

}
