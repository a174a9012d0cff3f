using UnityEngine;
using UnityEngine.UI;

public class PanelAppearBehav : MonoBehaviour {
	
	private ScoreManager ScoreMgr;
	public Text MoneyAmount;
	// Use this for initialization
	void Start () {
		// Start runs only on first activation, so later showings keep the first amount.
		ScoreMgr = FindObjectOfType<ScoreManager>();
		MoneyAmount.text = ScoreMgr.getMoney().ToString() + " $";
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
