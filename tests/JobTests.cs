/*
 * Each test runs the program as its own dotnet process in a fresh temporary folder, writes the
 * input steps to its standard input and splits its standard output into screens. PlayerPrefs is
 * seeded by writing the prefs file before a run and checked by reading it afterwards. The last
 * test instead calls Score in this process, through the static PlayerPrefs opened on the same
 * folder's file. Tests run one at a time because that static state is shared across the test
 * process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job is played through the start as a player plays it: input lines in, screens out.
public class JobTests {
	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets its own empty folder and prefs
	/// file.
	/// </summary>
	readonly string dir = Directory.CreateTempSubdirectory().FullName;
	/// <summary>
	/// Read after a run; it fails if no run has written the file yet.
	/// </summary>
	string prefs => File.ReadAllText(Path.Combine(dir, "playerprefs.txt"));

	void Prefs(params string[] lines) {
		File.WriteAllLines(Path.Combine(dir, "playerprefs.txt"), lines);
	}

	// s[0] is what is printed before the first screen, s[1] the first screen, s[n + 1] the screen
	// after the n-th line. Nothing may go to standard error.
	string[] Play(string input, string args = "") {
		// Runs the program's own assembly, the one holding Score, with the given arguments and the
		// temporary folder as its working directory.
		Process p = Process.Start(new ProcessStartInfo("dotnet", "\"" + typeof(Score).Assembly.Location + "\" " + args) {
			WorkingDirectory = dir, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true });
		// Standard error is read in the background while standard output is read below, so that
		// neither pipe can fill up and stall the child.
		var error = p.StandardError.ReadToEndAsync();
		p.StandardInput.Write(input);
		// Closing input makes ReadLine give null, which ends the program's step loop.
		p.StandardInput.Close();
		string output = p.StandardOutput.ReadToEnd();
		p.WaitForExit();
		Assert.Equal("", error.Result);
		// Each piece after the first begins with a scene name and also holds anything printed
		// during the next step's frames, before that step's screen.
		return output.Split("== ");
	}

	[Fact]
	public void SplashFadesOutThenOpensTheMenu() {
		Prefs("online=on", "adtime=" + DateTime.Now.Ticks);
		// With frames of 0.02 s, the first wait is 110 frames and the second is 50.
		string[] s = Play("wait 2.2\nwait 1\n");
		Assert.Contains("Splash: picture RGBA(1.00, 1.00, 1.00, 1.00)", s[1]);
		Assert.Matches(@"Splash: picture RGBA\(1.00, 1.00, 1.00, 0.[1-9]", s[2]);
		Assert.StartsWith("Menu", s[3]);
	}

	[Theory]
	[InlineData(null, 0, true)] // first launch
	[InlineData("off", 9, false)]
	[InlineData("on", 7, false)]
	[InlineData("on", 9, true)]
	public void AdPlaysDuringTheSplashWhenDue(string online, int hoursAgo, bool ad) {
		// With null no file is written, as on a first launch.
		if (online != null) Prefs("online=" + online, "adtime=" + DateTime.Now.AddHours(-hoursAgo).Ticks);
		string[] s = Play("");
		Assert.Equal(ad, s[0].Contains("AdColony: a video ad plays"));
		// When an ad plays, the splash has already given way to the menu by the first screen.
		Assert.StartsWith(ad ? "Menu" : "splash", s[1]);
	}

	[Fact]
	public void ClassicButtonsGoWhereTheyName() {
		string[] s = Play("click Options\nkey escape\nclick Scores\nclick Back\nclick Play\nscore 5\nclick Back\nclick Quit\nclick Play\n", "classic");
		// There are nine screens for nine lines because the step after Quit is never read.
		Assert.Equal(new[] { "Menu", "Options", "Menu", "Scores", "Menu", "Game", "GameOver", "Menu", "Menu" }, s.Skip(1).Select(x => x.Split(' ')[0]));
		Assert.Contains("score0=5", prefs);
		// The game was a normal one, so no hard-mode key is written.
		Assert.DoesNotContain("hscore", prefs);
	}

	[Fact]
	public void ClassicKeysMoveTheHighlightAfterEveryWayBack() {
		string[] s = Play("key up\nkey down\nkey down\nkey down\nkey return\nclick Back\nkey up\nkey down\nkey down\nkey down\nkey return\nkey escape\nkey up\n", "classic");
		// These are the screens after each "key up" from the first item: at the start, after Back,
		// and after escape.
		foreach (int i in new[] { 2, 8, 14 }) Assert.Contains("Quit: \"> Quit <\"", s[i]);
		Assert.Contains("Options: \"> Options <\"", s[5]);
		Assert.StartsWith("Options", s[6]);
		Assert.StartsWith("Options", s[12]);
	}

	[Fact]
	public void ClassicOptionsToggleSoundAndOnlinePlay() {
		string[] s = Play("click Options\nclick Sound\nclick Sound\nclick Sound\nclick Online\nclick Online\nclick Online\n", "classic");
		Assert.Contains("Audio: \"\" RGBA(1.00, 1.00, 1.00, 1.00) size 30, music stopped", s[3]);
		Assert.Contains("Audio: \"SynthR / > Theme\" RGBA(1.00, 1.00, 1.00, 1.00) size 30, music plays Theme", s[4]);
		Assert.Contains("\"Online: off\"", s[6]);
		Assert.DoesNotContain("Play Games", s[5]);
		// Sign-in comes while the second Online click's frames run, so it ends the piece after the
		// first click.
		Assert.EndsWith("Play Games: signed in\n", s[6]);
		Assert.EndsWith("Play Games: signed out\n", s[7]);
		// The second run starts from the file the first one saved, with sound and online both left
		// off.
		s = Play("wait 3.1\nclick Options\n", "classic");
		Assert.Contains("\"Sound: off\"", s[3]);
		Assert.Contains("\"Online: off\"", s[3]);
		Assert.Contains("music stopped", s[1]);
	}

	[Fact]
	public void ClassicScoresSwitchModesAndReopenInNormal() {
		Prefs("score0=70", "score1=50", "score2=40", "score3=30", "score4=20", "hscore0=9");
		// On the stub's 800-wide screen, a touch at 100 is in the left half and one at 700 is in
		// the right.
		string[] s = Play("click Scores\nkey right\ntouch 100\ntouch 700\nclick Back\nclick Scores\nkey right\n", "classic");
		foreach (int i in new[] { 2, 4, 7 }) {
			Assert.Contains("High Scores: \"High Scores / 70.00s / 50.00s / 40.00s / 30.00s / 20.00s\"", s[i]);
			Assert.Contains("Label: \"Normal\"", s[i]);
		}
		foreach (int i in new[] { 3, 5, 8 }) {
			Assert.Contains("High Scores: \"High Scores / 9.00s / 0.00s / 0.00s / 0.00s / 0.00s\"", s[i]);
			Assert.Contains("Label: \"Hard\"", s[i]);
		}
	}

	[Fact]
	public void LockedScoresHaveNoSwitch() {
		string[] s = Play("click Scores\nkey right\n", "classic");
		// With no prefs the normal best is 0, below the unlock time, so "key right" changes
		// nothing.
		Assert.Contains("High Scores / 0.00s", s[3]);
		Assert.DoesNotContain("Label", s[3]);
		Assert.DoesNotContain("Switch", s[3]);
	}

	[Theory]
	[InlineData(false, "Hard: \"Hard (locked)\" RGBA(0.50, 0.50, 0.50, 1.00) size 15 at", "Hard: \"Hard (locked)\" RGBA(0.50, 0.50, 0.50, 1.00) size 20 at", "Menu")]
	[InlineData(true, "Hard: \"Hard\" RGBA(1.00, 0.30, 0.30, 1.00) size 30 at", "Hard: \"Hard\" RGBA(1.00, 0.30, 0.30, 1.00) size 30, button at", "Game")]
	public void HardModeItemShowsItsLock(bool unlocked, string classic, string canvas, string afterClick) {
		// Exactly 60 counts, since the unlock test is at least 60.
		string[] scores = unlocked ? new[] { "score0=60" } : new string[0];
		Prefs(scores);
		string[] s = Play("click Hard\n", "classic");
		Assert.Contains(classic, s[1]);
		Assert.StartsWith(afterClick, s[2]);
		// Rewritten so the second run starts from the same prefs as the first.
		Prefs(scores);
		s = Play("click Hard\n");
		Assert.Contains(canvas, s[1]);
		Assert.StartsWith(afterClick, s[2]);
	}

	[Fact]
	public void CanvasMenuSlidesScreensAndMovesTheSelection() {
		string[] s = Play("click Options\nwait 1\nkey down\nkey down\nkey down\nmouse\nkey up\nclick Back\nwait 1\nkey up\nclick Quit\nclick Options\n");
		// In the middle of the slide, Main has moved to negative x while Options is still coming
		// in from positive x.
		Assert.Matches(@"Main: screen at \(-\d", s[2]);
		Assert.Matches(@"Options: screen at \([1-9]", s[2]);
		Assert.Contains("Main: screen at (0.00, 1000.00, 0.00)", s[3]);
		Assert.Contains("Options: screen at (0.00, 0.00, 0.00)", s[3]);
		foreach (var (i, name) in new[] { (3, "Sound"), (4, "Online"), (5, "Back"), (6, "Sound"), (7, "NullButton"), (8, "Sound"), (10, "Play"), (11, "Quit") })
			Assert.Matches(name + ": .*selected", s[i]);
		Assert.Matches(@"Main: screen at \(-\d", s[9]);
		Assert.Matches(@"Options: screen at \([1-9]", s[9]);
		// Thirteen pieces means eleven steps were read; the last "click Options" follows Quit.
		Assert.Equal(13, s.Length);
	}

	[Fact]
	public void CanvasOptionsSaveAndShowTheSetting() {
		string[] s = Play("click Options\nwait 1\nclick Sound\nclick Online\n");
		Assert.Contains("Play Games: signed in", s[0]);
		Assert.Matches("\"Sound: off\".*\nToggle: toggle off", s[4]);
		Assert.Matches("\"Online: off\".*\nToggle: toggle off", s[5]);
		s = Play("wait 3.1\n");
		// Online was saved as off, so the next launch does not sign in.
		Assert.DoesNotContain("Play Games", string.Concat(s));
		Assert.Matches("\"Sound: off\".*\nToggle: toggle off", s[2]);
		Assert.Matches("\"Online: off\".*\nToggle: toggle off", s[2]);
	}

	[Fact]
	public void CanvasScoreListsShowEachMode() {
		Prefs("score0=70", "score1=12.347", "hscore0=9");
		string[] s = Play("");
		// 12.347 is shown rounded to 12.35; each entry is followed by a line break, shown as " /
		// ".
		Assert.Contains("Normal: \"70.00s / 12.35s / 0.00s / 0.00s / 0.00s / \"", s[1]);
		Assert.Contains("Hard: \"9.00s / 0.00s / 0.00s / 0.00s / 0.00s / \"", s[1]);
	}

	[Fact]
	public void GameOverShowsTheTimeAndRecordsAHighScore() {
		Prefs("score0=60", "hscore0=50", "hscore1=40", "hscore2=30", "hscore3=20", "hscore4=10");
		string[] s = Play("click Hard\nscore 12.347\n", "classic");
		Assert.Contains("Time: \"12.35s\"", s[3]);
		// 12.347 beats only the fifth hard time, 10, which drops off; the stored text is the raw
		// input, and the normal times are untouched.
		Assert.Contains("hscore3=20\nhscore4=12.347\n", prefs);
		Assert.Contains("score0=60\n", prefs);
	}

	[Fact]
	public void ScreenEffectsRun() {
		string[] s = Play("wait 3\nwait 1.5\n", "classic");
		string[] items = { "Quit", "Scores", "Options", "Hard", "Play" };
		// After the first frame the five items stand at y = 1/6 up to 5/6, bottom to top.
		for (int i = 0; i < 5; i++) Assert.Matches(items[i] + $": .* at \\(0.50, {(i + 1) / 6f:0.00}, 0.00\\)", s[1]);
		Assert.Contains("Hint: \"Arrow keys and Enter, or click\" RGBA(1.00, 1.00, 1.00, 0.00)", s[2]);
		Assert.Contains("Hint: \"Arrow keys and Enter, or click\" RGBA(1.00, 1.00, 1.00, 1.00)", s[3]);
		Assert.Contains("Fader: colour RGBA(0.00, 0.00, 0.00, 0.9", s[1]);
		Assert.DoesNotContain("Fader", s[3]);
		Assert.NotEqual(s[1].Split('\n').First(l => l.StartsWith("Title")), s[3].Split('\n').First(l => l.StartsWith("Title")));
	}

	[Fact]
	public void EscapeDoesNotQuitTheClassicMenu() {
		string[] s = Play("key escape\n\n", "classic");
		// Four pieces means both lines were read, so escape left the program running.
		Assert.Equal(4, s.Length);
		Assert.StartsWith("Menu", s[3]);
	}

	[Fact]
	public void CaptureSavesEveryThirtiethFrame() {
		Play("wait 2\n", "--capture frames");
		string[] frames = Directory.GetFiles(Path.Combine(dir, "frames")).Select(Path.GetFileNameWithoutExtension).ToArray();
		Assert.True(frames.Length >= 2);
		// Capture files are named by frame number, so each name plus one is a multiple of 30.
		Assert.All(frames, f => Assert.Equal(0, (int.Parse(f) + 1) % 30));
	}

	[Fact]
	public void ScoreKeepsEachModesTopFiveInOrder() {
		// Points the in-process PlayerPrefs at this test's file, so nothing is written to the test
		// runner's folder.
		PlayerPrefs.Open(Path.Combine(dir, "playerprefs.txt"));
		LevelGen.hardMode = false;
		// Added out of order, the list becomes 20; 50,20; 50,20,10; 50,40,20,10; and
		// 50,40,30,20,10.
		foreach (float time in new[] { 20f, 50f, 10f, 40f, 30f }) {
			Score.score = time;
			Score.addHighScore();
		}
		Score.score = 10;
		// A time equal to the fifth, 10, is not a high score, because it must be strictly greater.
		Assert.False(Score.isHighScore());
		Assert.False(Score.hardModeUnlocked());
		Score.score = 60;
		Assert.True(Score.isHighScore());
		// 60 takes the top slot, each other time moves down one, and 10 drops off.
		Score.addHighScore();
		Assert.True(Score.hardModeUnlocked());
		Assert.Equal(new[] { "60.00s", "50.00s", "40.00s", "30.00s", "20.00s" }, Enumerable.Range(0, 5).Select(i => Score.getScore(i, "")));
		LevelGen.hardMode = true;
		Score.score = 5;
		Assert.True(Score.isHighScore());
		Score.addHighScore();
		Score.modePrefix = "h";
		// Hard times are kept apart from normal ones: 5 is first and an empty slot reads 0.00s.
		Assert.Equal(new[] { "5.00s", "0.00s" }, new[] { Score.getScore(0), Score.getScore(1) });
	}
}
