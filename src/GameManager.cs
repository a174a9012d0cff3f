/*
 * Runs one quiz round of up to twelve levels. Start marks the game as started, parses the XML
 * asset into QuestionList and shows the first question; later questions come from
 * ButtonFunctions.btNextChallenge. An answer press stores its key and time through sendAnswer.
 * Update then reveals the correct button after 1.5 seconds, and at 2 seconds scores, shows the
 * correct or win panel or ends the game, and calls Release. The phone, audience and 50/50 helpers
 * read CurrentQuestion to build their displays.
 */
using System;
using NSQuestion;
using UnityEngine;
using System.Xml;
using UnityEngine.UI;



public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Level 12 is the last; LoadQuestion ends the game when it would pass it.
	/// </summary>
	private const int maxLevel = 12;

	public TextAsset XmlText;
	public Text qText, qAnsAText, qAnsBText, qAnsCText, qAnsDText;
	public Text AmountText;
	public Text PhoneText;
	public Text PercentA, PercentB, PercentC, PercentD;
	public Image MoneyHighLight, imgTowerA, imgTowerB, imgTowerC, imgTowerD;

	private Question[] QuestionList;
	public int Size;
	private Question CurrentQuestion;
	private string Answer;
	private ButtonFunctions btFunc;
	private ScoreManager ScoreMgr;
	private int currentLevel;

	public GameObject CorrectPanel;
	public GameObject GameOverPanel;
	public GameObject WinPanel;
	public GameObject PhonePanel, RatePanel;
	public GameObject objAnswA;
	public GameObject objAnswB;
	public GameObject objAnswC;
	public GameObject objAnswD;

	/// <summary>
	/// Time of the last answer press, the base for Update's 1.5 s and 2 s delays.
	/// </summary>
	private float lastTick;

	public AudioClip auCorrect;
	public AudioClip auFinishAll;
	public AudioClip auGameOver;

	// Use this for initialization
	void Start ()
	{
		GameState.GameStart ();
		currentLevel = 0;
		lastTick = 0;
		QuestionList = new Question[Size];
		btFunc = GetComponent <ButtonFunctions> ();
		ScoreMgr = GetComponent<ScoreManager> ();

		loadXml2Data ();

		LoadQuestion ();



	}
	
	// Update is called once per frame
	void Update ()
	{

		if (btFunc.checkPressed ()) {
			// ShowCorrectAnswer runs on every frame from 1.5 s until the release at 2 s.
			if (Time.time - lastTick >= 1.5f) {
				ShowCorrectAnswer ();
			}
			if (Time.time - lastTick >= 2.0f) {
				// The Release call below clears the latch on the same frame, so this scoring
				// branch runs once per answer.
				if (Answer == CurrentQuestion.qcorrectValue) {

					ScoreMgr.ScoreUP (currentLevel);
					audio.PlayOneShot (auCorrect);
					if (currentLevel < maxLevel) {
						loadCorrectPanel ();
					} else {
						if (!WinPanel.activeSelf) {
							WinPanel.SetActive (true);
							audio.PlayOneShot (auFinishAll);
						}
					}

				} else {
					GameState.GameEnd ();
				}
				btFunc.Release ();
			}
		}

		// The activeSelf check plays the game-over sound only once while the panel stays open.
		if (GameState.isEnd) {
			if (!GameOverPanel.activeSelf) {
				GameOverPanel.SetActive (true);
				audio.PlayOneShot (auGameOver);
			}
		}

	}


	private void ShowCorrectAnswer ()
	{
		switch (CurrentQuestion.qcorrectValue) {
		case "1":
			objAnswA.GetComponent<Animator> ().Play ("ButtonCorrectEffect");
			break;
		case "2":
			objAnswB.GetComponent<Animator> ().Play ("ButtonCorrectEffect");
			break;
		case "3":
			objAnswC.GetComponent<Animator> ().Play ("ButtonCorrectEffect");
			break;
		case "4":
			objAnswD.GetComponent<Animator> ().Play ("ButtonCorrectEffect");
			break;
		}
	}

	private void loadCorrectPanel ()
	{
		if (!CorrectPanel.activeSelf) {
			CorrectPanel.SetActive (true);
		}
		// The prize equals the level times 1000, so level 3 shows "3000 $".
		AmountText.text = (currentLevel * 1000).ToString () + " $";
	}

	private void loadXml2Data ()
	{

		XmlDocument xmldoc = new XmlDocument ();

		xmldoc.LoadXml (XmlText.text);

		int i = 0;

		// Reads at most Size question elements; each child element fills one Question field by tag
		// name, and unknown tags only log.
		foreach (XmlNode questionNode in xmldoc.GetElementsByTagName ("question")) {
			if (i >= Size)
				break;
			Question q = new Question ();
				
			foreach (XmlNode node in questionNode.ChildNodes) {

				switch (node.Name) {
				case "questionID":
					q.qID = node.InnerText;
					break;
				case "statement":
					q.qstatement = node.InnerText;
					break;
				case "AnswerA":
					q.qAnswerA = node.InnerText;
					break;
				case "AnswerB":
					q.qAnswerB = node.InnerText;
					break;
				case "AnswerC":
					q.qAnswerC = node.InnerText;
					break;
				case "AnswerD":
					q.qAnswerD = node.InnerText;
					break;
				case "correctValue":
					q.qcorrectValue = node.InnerText;
					break;
				default:
					Debug.Log ("Error!!!");
					break;
				}
			}
			QuestionList [i++] = q;
				
		}
	}

	public void sendAnswer (string key)
	{
		Answer = key;
		lastTick = Time.time;
	}

	public void LoadQuestion ()
	{
		// Level starts at 0, so the call from Start shows level 1; the thirteenth call ends the
		// game instead.
		currentLevel++;
		if (currentLevel > maxLevel) {
			GameState.GameEnd ();
		
			return;
		}

		if (CorrectPanel.activeSelf) {
			CorrectPanel.SetActive (false);
		}
			
		// Integer Range excludes Size, giving 0 to Size-1; any slot can be picked, so the XML
		// needs at least Size questions, and questions can repeat.
		int index = UnityEngine.Random.Range (0, Size);
		CurrentQuestion = QuestionList [index];
		qText.text = CurrentQuestion.qstatement;
		qAnsAText.text = CurrentQuestion.qAnswerA;
		qAnsBText.text = CurrentQuestion.qAnswerB;
		qAnsCText.text = CurrentQuestion.qAnswerC;
		qAnsDText.text = CurrentQuestion.qAnswerD;
		// The money ladder highlight climbs 30 units per level.
		MoneyHighLight.rectTransform.anchoredPosition += new Vector2 (0, 30);
	}

	public void TogglePhonePanel ()
	{
		if (!PhonePanel.activeSelf) {
			PhonePanel.SetActive (true);

		} else {
			PhonePanel.SetActive (false);

		}
		// The text is rebuilt on every call, closing included, with a fresh confidence of 50 to 99
		// percent for the correct answer.
		PhoneText.text = "Phone: I think the answer is ";
		switch (CurrentQuestion.qcorrectValue) {
		case "1":
			PhoneText.text += CurrentQuestion.qAnswerA + "(" + UnityEngine.Random.Range (50, 100).ToString () + "%)";
			break;
		case "2":
			PhoneText.text += CurrentQuestion.qAnswerB + "(" + UnityEngine.Random.Range (50, 100).ToString () + "%)";
			break;
		case "3":
			PhoneText.text += CurrentQuestion.qAnswerC + "(" + UnityEngine.Random.Range (50, 100).ToString () + "%)";
			break;
		case "4":
			PhoneText.text += CurrentQuestion.qAnswerD + "(" + UnityEngine.Random.Range (50, 100).ToString () + "%)";
			break;
		}
	}

	public void ToggleRatePanel ()
	{
		if (!RatePanel.activeSelf) {
			RatePanel.SetActive (true);
		} else {
			RatePanel.SetActive (false);
		}

	
		// Splits 50 points randomly over the four answers and adds 50 to the correct one, so the
		// percentages sum to 100. A takes 1 to 47, B 1 to rest-2, C 1 to rest-1, and D the
		// remainder, which keeps every share at least 1. Example: A 20, B 10, C 5, D 15 with
		// correct "2" shows 20, 60, 5 and 15.
		int totalValue = 50;
		int val = UnityEngine.Random.Range (1, totalValue - 2);
		if (CurrentQuestion.qcorrectValue == "1") {
			// The bar top sits 200 minus twice the percentage below its top anchor, so 60% gives
			// an offset of -80.
			imgTowerA.rectTransform.offsetMax = new Vector2 (imgTowerA.rectTransform.offsetMax.x, -(200 - (val * 2 + 100)));
			PercentA.text = (50 + val).ToString () + "%";
		} else {
			imgTowerA.rectTransform.offsetMax = new Vector2 (imgTowerA.rectTransform.offsetMax.x, -(200 - (val * 2)));
			PercentA.text = val.ToString () + "%";
		}

		totalValue -= val;
		val = UnityEngine.Random.Range (1, totalValue - 1);
		if (CurrentQuestion.qcorrectValue == "2") {
			imgTowerB.rectTransform.offsetMax = new Vector2 (imgTowerB.rectTransform.offsetMax.x, -(200 - (val * 2 + 100)));
			PercentB.text = (50 + val).ToString () + "%";
		} else {
			imgTowerB.rectTransform.offsetMax = new Vector2 (imgTowerB.rectTransform.offsetMax.x, -(200 - (val * 2)));
			PercentB.text = val.ToString () + "%";
		}

		totalValue -= val;
		val = UnityEngine.Random.Range (1, totalValue);
		if (CurrentQuestion.qcorrectValue == "3") {
			imgTowerC.rectTransform.offsetMax = new Vector2 (imgTowerC.rectTransform.offsetMax.x, -(200 - (val * 2 + 100)));
			PercentC.text = (50 + val).ToString () + "%";
		} else {
			imgTowerC.rectTransform.offsetMax = new Vector2 (imgTowerC.rectTransform.offsetMax.x, -(200 - (val * 2)));
			PercentC.text = val.ToString () + "%";
		}
			
		totalValue -= val;
		val = totalValue;
		if (CurrentQuestion.qcorrectValue == "4") {
			imgTowerD.rectTransform.offsetMax = new Vector2 (imgTowerD.rectTransform.offsetMax.x, -(200 - (val * 2 + 100)));
			PercentD.text = (50 + val).ToString () + "%";
		} else {
			imgTowerD.rectTransform.offsetMax = new Vector2 (imgTowerD.rectTransform.offsetMax.x, -(200 - (val * 2)));
			PercentD.text = val.ToString () + "%";
		}

	}

	public void Show50_50 ()
	{
		// Hides the other pair: a correct A or B removes C and D, and a correct C or D removes A
		// and B.
		switch (CurrentQuestion.qcorrectValue) {
		case "1":
		case "2":
			objAnswC.GetComponent<Animator> ().Play ("ButtonDisableEffect");
			objAnswD.GetComponent<Animator> ().Play ("ButtonDisableEffect");
			qAnsCText.text = string.Empty;
			qAnsDText.text = string.Empty;
			break;
		case "3":
		case "4":
			objAnswA.GetComponent<Animator> ().Play ("ButtonDisableEffect");
			objAnswB.GetComponent<Animator> ().Play ("ButtonDisableEffect");
			qAnsAText.text = string.Empty;
			qAnsBText.text = string.Empty;
			break;
		}
	}

	/// <summary>
	/// Also read by Admobs to request an interstitial on every fourth level.
	/// </summary>
	public int getCurrentLevel ()
	{
		return currentLevel;
	}
}
