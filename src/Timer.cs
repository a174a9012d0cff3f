using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {
	private int Minute;
	private int Second;
	private float lastTick;
	public Text TimerText;

	void Start () {
		lastTick = 0f;
		Minute = 10;
		Second = 0;
	}
	
	void Update () {
		if (GameState.isEnd)
			return;

		// Ticks at most once per second of game time.
		if (Time.time - lastTick >= 1f) {
			Second--;
			// Borrows a minute, so 10:00 becomes 9:59.
			if (Second < 0) {
				Second = 59;
				Minute--;
			}
			// Game End: Timeout.
			if (Minute < 0) {
				GameState.GameEnd ();
				return;
			}

			// Seconds always show two digits, so five seconds shows as 9:05.
			TimerText.text = Minute.ToString () + ":" + Second.ToString ("00");
			lastTick = Time.time;
		}
	}
}
