// The start: does the engine's part and no more. It builds the Menu and Game scenes in code, as the engine's
// scene files would, loads Menu and runs frames in real time; each line typed taps the button whose handler it names.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Draws a frame about every 33 ms whether or not a line has been typed, so timers keep
	/// counting while the player thinks.
	/// </summary>
	public static void Main ()
	{
		AddScenes ();
		Application.LoadLevel ("Menu");
		Stopwatch clock = Stopwatch.StartNew ();
		// Reading on a worker task keeps the loop running; a new read starts only after the last
		// line is taken.
		Task<string> line = Task.Run (Console.ReadLine);
		while (true) {
			// One tap a frame, so a tap that loads a scene takes effect before the next one.
			if (line.IsCompleted) {
				// ReadLine gives null once input ends, and that ends the program.
				if (line.Result == null)
					return;
				Tap (line.Result.Trim ());
				line = Task.Run (Console.ReadLine);
			}
			// Frames get the seconds since launch, so a frame 2.5 s in sees 2.5.
			Application.RunFrame ((float)clock.Elapsed.TotalSeconds);
			System.Threading.Thread.Sleep (33);
		}
	}

	/// <summary>
	/// Public so tests register the same scenes; registering a name again replaces its builder.
	/// </summary>
	public static void AddScenes ()
	{
		Application.RegisterScene ("Menu", () => New<MenuButtonFunctions> ("Menu"));
		Application.RegisterScene ("Game", BuildGame);
	}

	/// <summary>
	/// Taps the button whose handler is named, if a player could see it now.
	/// </summary>
	public static void Tap (string handler)
	{
		MenuButtonFunctions menu = UnityEngine.Object.FindObjectOfType<MenuButtonFunctions> ();
		GameManager game = UnityEngine.Object.FindObjectOfType<GameManager> ();
		// In the Menu scene game is null and every game flag is false. Once the game-over or win
		// panel shows, ended masks the other panels, so btTryAgain works and btAnsA is ignored.
		bool inGame = game != null;
		bool ended = inGame && (game.GameOverPanel.activeSelf || game.WinPanel.activeSelf);
		bool correct = inGame && !ended && game.CorrectPanel.activeSelf;
		bool phone = inGame && !ended && game.PhonePanel.activeSelf;
		bool rate = inGame && !ended && game.RatePanel.activeSelf;
		bool visible;
		switch (handler) {
		case "btStart":
			visible = menu != null;
			break;
		case "btNextChallenge":
			visible = correct;
			break;
		case "btPhoneOK":
			visible = phone;
			break;
		case "btRateOk":
			visible = rate;
			break;
		case "btTryAgain":
		case "btBackToMenu":
			visible = ended;
			break;
		case "btAnsA":
		case "btAnsB":
		case "btAnsC":
		case "btAnsD":
		case "bt50_50":
		case "btPhone":
		case "btRate":
			visible = inGame && !ended && !correct && !phone && !rate;
			break;
		default:
			Console.WriteLine ("No button is named " + handler);
			return;
		}
		if (!visible)
			return;
		// Every other case needs inGame to be visible, so game is set here. The name must match a
		// public parameterless method of ButtonFunctions, which is called by reflection.
		if (handler == "btStart")
			menu.btStart ();
		else
			typeof (ButtonFunctions).GetMethod (handler).Invoke (game.GetComponent<ButtonFunctions> (), null);
	}

	/// <summary>
	/// One GameManager object carries the scripts and the audio source, and each text, image and
	/// answer is its own named object. The question file is read again on every load.
	/// </summary>
	private static void BuildGame ()
	{
		GameObject main = new GameObject ("GameManager");
		GameManager game = main.AddComponent<GameManager> ();
		ButtonFunctions buttons = main.AddComponent<ButtonFunctions> ();
		main.AddComponent<ScoreManager> ().MoneyText = New<Text> ("MoneyText");
		Text timerText = main.AddComponent<Timer> ().TimerText = New<Text> ("TimerText");
		timerText.text = "10:00";
		main.AddComponent<Admobs> ();
		main.AddComponent<AudioSource> ();

		string xml = File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "Questions.xml"));
		XmlDocument questions = new XmlDocument ();
		questions.LoadXml (xml);
		game.XmlText = new TextAsset (xml);
		// Size counts question elements, 15 for a file of 15; the parsed document serves only this
		// count.
		game.Size = questions.GetElementsByTagName ("question").Count;

		game.qText = New<Text> ("qText");
		game.qAnsAText = New<Text> ("qAnsAText");
		game.qAnsBText = New<Text> ("qAnsBText");
		game.qAnsCText = New<Text> ("qAnsCText");
		game.qAnsDText = New<Text> ("qAnsDText");
		game.AmountText = New<Text> ("AmountText");
		game.PhoneText = New<Text> ("PhoneText");
		game.PercentA = New<Text> ("PercentA");
		game.PercentB = New<Text> ("PercentB");
		game.PercentC = New<Text> ("PercentC");
		game.PercentD = New<Text> ("PercentD");
		game.MoneyHighLight = New<Image> ("MoneyHighLight");
		game.imgTowerA = New<Image> ("imgTowerA");
		game.imgTowerB = New<Image> ("imgTowerB");
		game.imgTowerC = New<Image> ("imgTowerC");
		game.imgTowerD = New<Image> ("imgTowerD");
		game.CorrectPanel = Panel ("CorrectPanel");
		game.GameOverPanel = MoneyPanel ("GameOverPanel");
		game.WinPanel = MoneyPanel ("WinPanel");
		game.PhonePanel = Panel ("PhonePanel");
		game.RatePanel = Panel ("RatePanel");
		// Both scripts share one answer object, whose Animator reports under names like objAnsA.
		game.objAnswA = buttons.objAnsA = New<Animator> ("objAnsA").gameObject;
		game.objAnswB = buttons.objAnsB = New<Animator> ("objAnsB").gameObject;
		game.objAnswC = buttons.objAnsC = New<Animator> ("objAnsC").gameObject;
		game.objAnswD = buttons.objAnsD = New<Animator> ("objAnsD").gameObject;
		game.auCorrect = new AudioClip { name = "auCorrect" };
		game.auFinishAll = new AudioClip { name = "auFinishAll" };
		game.auGameOver = new AudioClip { name = "auGameOver" };
		buttons.img50_50 = New<Image> ("img50_50");
		buttons.imgPhone = New<Image> ("imgPhone");
		buttons.imgRate = New<Image> ("imgRate");
	}

	private static T New<T> (string name) where T : Component, new()
	{
		return new GameObject (name).AddComponent<T> ();
	}

	private static GameObject Panel (string name)
	{
		GameObject panel = new GameObject (name);
		panel.SetActive (false);
		return panel;
	}

	private static GameObject MoneyPanel (string name)
	{
		GameObject panel = Panel (name);
		// MoneyAmount is a separate object named like WinPanel/MoneyAmount, so its lines report
		// under that name.
		panel.AddComponent<PanelAppearBehav> ().MoneyAmount = New<Text> (name + "/MoneyAmount");
		return panel;
	}
}
