/*
 * Adds Level times 1000 to money on each ScoreUP call and shows the total in MoneyText, so
 * ScoreUP(3) adds 3000.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {
	private int money;
	public Text MoneyText;

	// Use this for initialization
	void Start () {
		money = 0;
	}
	
	public void ScoreUP(int Level) {
		money += Level * 1000;
		MoneyText.text = "Your Money: " + money.ToString() + " $";
	}

	public int getMoney() {
		return money;
	}
}
