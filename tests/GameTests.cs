/*
 * Checks the game through what a player would see. After the constructor registers the scenes,
 * each test loads one, mixes Program.Tap with frames, and inspects objects and the report lines
 * captured from the console. Time moves only through Frame, so delays such as the two seconds
 * before an answer is judged are exact. The helpers read Questions.xml apart from the game to
 * learn the shown question and its correct letter.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays the scenes that the start builds, by taps and frames at chosen times.
/// </summary>
public class GameTests
{
	/// <summary>
	/// The tint that a used lifeline's button is expected to take; Assert.Equal compares the
	/// struct's fields, so the floats must match exactly.
	/// </summary>
	private static readonly Color Grey = new Color (0.6f, 0.6f, 0.6f);
	/// <summary>
	/// xUnit makes a new instance for each test, so once the constructor redirects Console here,
	/// this writer holds only the current test's lines.
	/// </summary>
	private readonly StringWriter output = new StringWriter ();
	private GameManager game;
	private float time;

	public GameTests ()
	{
		Console.SetOut (output);
		Program.AddScenes ();
	}

	private static T Find<T> () where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T> ();
	}

	private void Frame (float at)
	{
		time = at;
		Application.RunFrame (at);
	}

	/// <summary>
	/// Loads without a frame, so a test can change the manager's fields before Start runs on the
	/// first frame.
	/// </summary>
	private void LoadGame ()
	{
		Application.LoadLevel ("Game");
		game = Find<GameManager> ();
	}

	private void NewGame ()
	{
		LoadGame ();
		Frame (0f);
	}

	private Text[] Answers {
		get { return new[] { game.qAnsAText, game.qAnsBText, game.qAnsCText, game.qAnsDText }; }
	}

	private static XElement[] FileQuestions ()
	{
		return XDocument.Load (Path.Combine (AppContext.BaseDirectory, "Questions.xml")).Descendants ("question").ToArray ();
	}

	/// <summary>
	/// The question file's entry for the shown statement.
	/// </summary>
	private XElement Shown ()
	{
		// Single throws unless exactly one statement in the file matches, so calling it also
		// checks that the shown text is a file question.
		return FileQuestions ().Single (q => (string)q.Element ("statement") == game.qText.text);
	}

	/// <summary>
	/// The letter of the shown question's correct answer, A to D.
	/// </summary>
	private string Correct ()
	{
		// correctValue counts from 1, so 3 gives Substring (2, 1), which is C.
		return "ABCD".Substring (int.Parse ((string)Shown ().Element ("correctValue")) - 1, 1);
	}

	private string Wrong ()
	{
		return Correct () == "A" ? "B" : "A";
	}

	/// <summary>
	/// Taps an answer and runs frames until it is judged two seconds later.
	/// </summary>
	private void Answer (string letter)
	{
		// Steps two one-second frames from the current time; a tap at 0 is followed by frames at 1
		// and 2.
		Program.Tap ("btAns" + letter);
		Frame (time + 1f);
		Frame (time + 1f);
	}

	private void WinGame ()
	{
		NewGame ();
		// Levels 1 to 11 are answered and moved past; the twelfth answer ends the game, so no next
		// tap follows it.
		for (int level = 1; level < 12; level++) {
			Answer (Correct ());
			Program.Tap ("btNextChallenge");
		}
		Answer (Correct ());
	}

	private int Count (string line)
	{
		// Counts captured lines equal to the text. Escape makes signs such as $ and ( literal, and
		// \r? lets Windows line ends match, since $ in multiline mode matches only before \n.
		return Regex.Matches (output.ToString (), "^" + Regex.Escape (line) + "\r?$", RegexOptions.Multiline).Count;
	}

	private string PanelMoney (GameObject panel)
	{
		return panel.GetComponent<PanelAppearBehav> ().MoneyAmount.text;
	}

	[Fact]
	public void StartButtonOpensTheGameScene ()
	{
		Application.LoadLevel ("Menu");
		Frame (0f);
		Program.Tap ("btStart");
		Assert.Null (Find<MenuButtonFunctions> ());
		Assert.NotNull (Find<GameManager> ());
	}

	[Fact]
	public void NewGameShowsALevelOneQuestionStartsTheClockAndTheBanner ()
	{
		NewGame ();
		Assert.True (GameState.isStart);
		Assert.Equal (1, game.getCurrentLevel ());
		XElement question = Shown ();
		Assert.Equal (new[] { "AnswerA", "AnswerB", "AnswerC", "AnswerD" }.Select (a => (string)question.Element (a)), Answers.Select (t => t.text));
		Assert.Equal (1, Count ("Banner ad shown at Bottom"));
		Text clock = game.GetComponent<Timer> ().TimerText;
		Assert.Equal ("10:00", clock.text);
		// The clock counts whole seconds: at 1.5 s it still reads 9:59, and at 2 s it reads 9:58.
		Frame (1f);
		Assert.Equal ("9:59", clock.text);
		Frame (1.5f);
		Assert.Equal ("9:59", clock.text);
		Frame (2f);
		Assert.Equal ("9:58", clock.text);
	}

	[Fact]
	public void AnswerIsHighlightedAtOneAndAHalfSecondsAndJudgedAtTwo ()
	{
		NewGame ();
		string correct = Correct ();
		// Tapped at 1 s, the correct effect waits until 2.5 s, 1.5 s after the tap, and the panel
		// and the 1000 $ wait until 3 s.
		Frame (1f);
		Program.Tap ("btAns" + correct);
		Assert.Equal (1, Count ("objAns" + correct + " plays ButtonFlashEffect"));
		Frame (2.4f);
		Assert.Equal (0, Count ("objAns" + correct + " plays ButtonCorrectEffect"));
		Frame (2.5f);
		Assert.Equal (1, Count ("objAns" + correct + " plays ButtonCorrectEffect"));
		Assert.False (game.CorrectPanel.activeSelf);
		Frame (3f);
		Assert.True (game.CorrectPanel.activeSelf);
		Assert.Equal ("1000 $", game.AmountText.text);
		Assert.Equal ("Your Money: 1000 $", game.GetComponent<ScoreManager> ().MoneyText.text);
		Assert.Equal (1, Count ("GameManager plays sound auCorrect"));

		Program.Tap ("btNextChallenge");
		// A wrong answer on level 2 ends the game while keeping the 1000 $ already won.
		Answer (Wrong ());
		Assert.True (GameState.isEnd);
		Assert.True (game.GameOverPanel.activeSelf);
		Assert.False (game.CorrectPanel.activeSelf);
		Assert.Equal (1, Count ("GameManager plays sound auGameOver"));
		// The game-over panel was inactive until now, so its script runs only on this next frame.
		Frame (time + 0.1f);
		Assert.Equal ("1000 $", PanelMoney (game.GameOverPanel));
		Assert.Equal ("Your Money: 1000 $", game.GetComponent<ScoreManager> ().MoneyText.text);
	}

	[Fact]
	public void NextChallengeShowsTheNextLevelAndMovesTheHighlight ()
	{
		NewGame ();
		Answer (Correct ());
		Program.Tap ("btNextChallenge");
		Assert.False (game.CorrectPanel.activeSelf);
		Assert.Equal (2, game.getCurrentLevel ());
		Shown ();
		Assert.Equal (new Vector2 (0, 60), game.MoneyHighLight.rectTransform.anchoredPosition);
		Frame (time + 0.1f);
		Assert.Equal (2, Count ("Banner ad shown at Bottom"));
	}

	[Fact]
	public void TwelveCorrectAnswersWinTheTotal ()
	{
		WinGame ();
		Assert.True (game.WinPanel.activeSelf);
		Assert.False (game.CorrectPanel.activeSelf);
		Assert.Equal (1, Count ("GameManager plays sound auFinishAll"));
		Frame (time + 0.1f);
		Assert.Equal ("78000 $", PanelMoney (game.WinPanel));
	}

	[Fact]
	public void FiftyFiftyClearsTheHalfWithoutTheCorrectAnswer ()
	{
		NewGame ();
		string correct = Correct ();
		Program.Tap ("bt50_50");
		Assert.Equal (Grey, game.GetComponent<ButtonFunctions> ().img50_50.color);
		// The emptied pair is the half not holding the correct answer: if C is correct, A and B
		// are emptied.
		string cleared = correct == "A" || correct == "B" ? "CD" : "AB";
		foreach (string letter in new[] { "A", "B", "C", "D" }) {
			bool gone = cleared.Contains (letter);
			Assert.Equal (gone, Answers ["ABCD".IndexOf (letter)].text == string.Empty);
			Assert.Equal (gone ? 1 : 0, Count ("objAns" + letter + " plays ButtonDisableEffect"));
		}
	}

	[Fact]
	public void PhoneNamesTheCorrectAnswerUntilOk ()
	{
		NewGame ();
		string answer = (string)Shown ().Element ("Answer" + Correct ());
		Program.Tap ("btPhone");
		Assert.Equal (Grey, game.GetComponent<ButtonFunctions> ().imgPhone.color);
		Assert.True (game.PhonePanel.activeSelf);
		Assert.Matches ("^Phone: I think the answer is " + Regex.Escape (answer) + @"\([5-9][0-9]%\)$", game.PhoneText.text);
		Program.Tap ("btPhoneOK");
		Assert.False (game.PhonePanel.activeSelf);
	}

	[Fact]
	public void AudienceSharesTotalAHundredWithTheCorrectOneAboveHalf ()
	{
		UnityEngine.Random.InitState (1);
		NewGame ();
		int correct = "ABCD".IndexOf (Correct ());
		Program.Tap ("btRate");
		Assert.Equal (Grey, game.GetComponent<ButtonFunctions> ().imgRate.color);
		Assert.True (game.RatePanel.activeSelf);
		int[] shares = new[] { game.PercentA, game.PercentB, game.PercentC, game.PercentD }.Select (t => int.Parse (t.text.TrimEnd ('%'))).ToArray ();
		Image[] bars = { game.imgTowerA, game.imgTowerB, game.imgTowerC, game.imgTowerD };
		Assert.Equal (100, shares.Sum ());
		Assert.True (shares [correct] > 50);
		// Each bar's top right corner y is -(200 - 2 × share), so a 60 % share gives -80 and a 100
		// % share gives 0.
		for (int i = 0; i < 4; i++)
			Assert.Equal (-(200 - 2 * shares [i]), bars [i].rectTransform.offsetMax.y);
		Program.Tap ("btRateOk");
		Assert.False (game.RatePanel.activeSelf);
	}

	[Fact]
	public void ClockShowsTwoDigitSecondsAndEndsTheGameAtTimeOut ()
	{
		NewGame ();
		// Runs a frame at each whole second. At 51 s the clock shows 9:09, which checks the
		// zero-padded seconds, and at 600 s it reads 0:00 without ending the game.
		for (int second = 1; second <= 600; second++)
			Frame (second);
		Assert.Equal (1, Count ("TimerText: 9:09"));
		Assert.Equal (1, Count ("TimerText: 0:00"));
		Assert.False (game.GameOverPanel.activeSelf);
		Frame (601f);
		Frame (601.1f);
		Assert.True (GameState.isEnd);
		Assert.True (game.GameOverPanel.activeSelf);
	}

	[Fact]
	public void TryAgainStartsAFreshGame ()
	{
		NewGame ();
		Answer (Wrong ());
		Program.Tap ("btTryAgain");
		GameManager fresh = Find<GameManager> ();
		Assert.NotSame (game, fresh);
		Frame (time + 0.1f);
		Assert.True (GameState.isStart);
		Assert.False (fresh.GameOverPanel.activeSelf);
		Assert.Equal (1, fresh.getCurrentLevel ());
	}

	[Fact]
	public void BackToMenuMakesTheStateReadyAndLoadsTheMenu ()
	{
		WinGame ();
		Program.Tap ("btBackToMenu");
		Assert.True (GameState.isReady);
		Assert.Null (Find<GameManager> ());
		Assert.NotNull (Find<MenuButtonFunctions> ());
	}

	[Fact]
	public void BannerAtEachChallengeAndInterstitialAtLevelsFourEightAndTwelve ()
	{
		WinGame ();
		Frame (time + 0.1f);
		// Twelve banners are shown, one per challenge, with eleven of them removed, and three
		// interstitials are shown.
		Assert.Equal (12, Count ("Banner ad shown at Bottom"));
		Assert.Equal (11, Count ("Banner ad removed from Bottom"));
		Assert.Equal (3, Count ("Interstitial ad shown"));
	}

	[Fact]
	public void QuestionsBeyondSizeAreIgnoredAndUnknownElementsOnlyLogged ()
	{
		LoadGame ();
		game.XmlText = new TextAsset ("<questions><question><statement>First</statement><hint>x</hint><correctValue>1</correctValue></question>"
			+ "<question><statement>Second</statement></question></questions>");
		// Size 1 leaves the second question unread, and the unknown hint element logs Error!!!
		// once.
		game.Size = 1;
		Frame (0f);
		Assert.Equal ("First", game.qText.text);
		Assert.Equal (1, Count ("Error!!!"));
	}

	[Fact]
	public void EachLifelineWorksOnceAGame ()
	{
		NewGame ();
		Program.Tap ("bt50_50");
		Program.Tap ("btPhone");
		Program.Tap ("btPhoneOK");
		Program.Tap ("btRate");
		Program.Tap ("btRateOk");
		Answer (Correct ());
		Program.Tap ("btNextChallenge");
		// Each lifeline was used on level 1, so at level 2 these taps change nothing: no panel
		// opens and no answer is emptied.
		Program.Tap ("bt50_50");
		Program.Tap ("btPhone");
		Program.Tap ("btRate");
		Assert.False (game.PhonePanel.activeSelf);
		Assert.False (game.RatePanel.activeSelf);
		Assert.DoesNotContain (string.Empty, Answers.Select (t => t.text));
	}

	[Fact]
	public void OtherAnswerTapsAreBlockedUntilTheAnswerIsJudged ()
	{
		NewGame ();
		string correct = Correct ();
		Program.Tap ("btAns" + correct);
		// Tapped before the first answer is judged, this second answer does not flash; the first,
		// correct one is judged at 2 s.
		Program.Tap ("btAns" + Wrong ());
		Assert.Equal (0, Count ("objAns" + Wrong () + " plays ButtonFlashEffect"));
		Frame (2f);
		Assert.True (game.CorrectPanel.activeSelf);
		Assert.False (GameState.isEnd);
		Program.Tap ("btNextChallenge");
		Answer (Wrong ());
		Assert.True (GameState.isEnd);
	}
}
