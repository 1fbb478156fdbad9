/*
 * Plays whole scenes through Host one command string at a time and checks what they leave behind,
 * so that each test reads like a player's session. Play starts a scene and then runs commands. Run
 * carries on in whatever scene is loaded. Output captures console text around both, so tests can
 * see device actions such as opening a link, vibrating or ad callbacks. PlayerPrefs is the state
 * the tests share with the game: the constructor clears it, helpers seed it and Pref reads it
 * back. Host, PlayerPrefs, Console and timer.timeLeft are process-wide, so tests are not run in
 * parallel.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the scenes that example/ builds as a player does: one test for each task a player has, then the rules those rest on.</summary>
public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this wipes stored preferences every time;
	/// without it, coins or cars from an earlier test would carry over.
	/// </summary>
	public GameTests() { PlayerPrefs.DeleteAll(); }

	/// <summary>
	/// Host.Start runs inside the capture, so text printed while the scene starts up is part of the
	/// result.
	/// </summary>
	static string Play(string scene, params string[] commands)
	{
		return Output(() =>
		{
			Host.Start(scene);
			foreach (string command in commands)
				Host.Run(command);
		});
	}

	/// <summary>
	/// Does not restart the scene, so state from the last Play carries over, and only these
	/// commands' output is returned.
	/// </summary>
	static string Run(params string[] commands)
	{
		return Output(() => Array.ForEach(commands, Host.Run));
	}

	/// <summary>
	/// The finally restores Console.Out even when Host throws, so later tests do not keep writing
	/// into this StringWriter.
	/// </summary>
	static string Output(Action action)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	/// <summary>A level with car 1, the tutorial seen, once the start has run.</summary>
	static string Level(int level, int coins = 0, int uicheck = 6)
	{
		PlayerPrefs.SetInt("car", 1);
		PlayerPrefs.SetInt("CurrentLevel", level);
		PlayerPrefs.SetInt("Coin", coins);
		PlayerPrefs.SetInt("UIcheck", uicheck);
		// 4.5 seconds lets the level's start sequence finish; LevelStart shows the last light
		// turning on between 1.1 and 4.5 seconds.
		return Play("Level" + level, "wait 4.5");
	}

	static GameObject Find(string name) { return GameObject.Find(name); }
	static string Text(string name) { return Find(name).GetComponent<Text>().text; }
	static int Pref(string key) { return PlayerPrefs.GetInt(key); }
	static string Scene() { return Application.loadedLevelName; }
	/// <summary>
	/// Takes the first CarGameplay found and casts it; with none loaded the cast yields null and
	/// .gameObject throws.
	/// </summary>
	static GameObject Car() { return ((CarGameplay)UnityEngine.Object.FindObjectOfType(typeof(CarGameplay))).gameObject; }

	[Fact]
	public void SplashLoadsMainMenuUnderTheLoadingScreen()
	{
		// The splash is still up at 3.4 seconds and the menu is loaded by 3.6, with the loading
		// screen drawn over the full 800x480.
		Play("Splash", "wait 3.4");
		Assert.Equal("Splash", Scene());
		string output = Run("wait 0.2");
		Assert.Equal("MainMenu", Scene());
		Assert.NotNull(Find("LoadingScreen"));
		Assert.Contains("screen draws loading at 0,0 size 800x480", output);
	}

	[Fact]
	public void FirstStartWritesDefaultsOnceAndShowsScore()
	{
		// Set before the first start, so the score shown proves the defaults do not overwrite it.
		PlayerPrefs.SetInt("TotalScore", 1234);
		Play("MainMenu");
		Assert.Equal("Score : 1234", Text("ScoreText"));
		// The defaults expected on a first start: car 1 owned and selected, volume 0.5, sound on.
		Assert.Equal((1, 1, 0.5f, 0), (Pref("car1"), Pref("car"), PlayerPrefs.GetFloat("VolumeLevel"), Pref("soundOnOff")));
		// A second start must keep the chosen car, so the defaults are written only once.
		PlayerPrefs.SetInt("car", 2);
		Play("MainMenu");
		Assert.Equal(2, Pref("car"));
	}

	[Fact]
	public void SoundButtonTogglesAndTheLevelFollows()
	{
		Play("MainMenu", "click soundOnOff");
		// A single click pauses audio, stores 1 and shows sound_off; Level(1) then proves the
		// level reads the stored setting.
		Assert.Equal((true, 1, "sound_off"), (AudioListener.pause, Pref("soundOnOff"), Find("soundOnOff").GetComponent<Image>().overrideSprite.name));
		Level(1);
		Assert.True(AudioListener.pause);
		Play("MainMenu", "click soundOnOff", "click soundOnOff");
		Assert.Equal((false, 0, "sound_on"), (AudioListener.pause, Pref("soundOnOff"), Find("soundOnOff").GetComponent<Image>().overrideSprite.name));
	}

	[Fact]
	public void QuitWarning()
	{
		// While the warning is open, Play and Moregames do nothing: the scene stays and no link is
		// opened.
		string output = Play("MainMenu", "escape", "click play", "click Moregames");
		Assert.NotNull(Find("warning_panel"));
		Assert.Equal("MainMenu", Scene());
		Assert.DoesNotContain("device opens", output);
		// Escape closes an open warning, as do cancel and a second escape; Quit_app sets
		// Engine.quit.
		Run("escape");
		Assert.Null(Find("warning_panel"));
		Run("escape", "click warning_cancel");
		Assert.Null(Find("warning_panel"));
		Run("escape", "click Quit_app");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void PlayAndMoreGames()
	{
		Assert.Contains("device opens https://play.google.com/store/apps/developer?id=Sample%20Studio", Play("MainMenu", "click Moregames"));
		Run("click play");
		Assert.Equal("Vehicleselect", Scene());
	}

	[Fact]
	public void ResetErasesAndWritesDefaults()
	{
		Play("MainMenu");
		PlayerPrefs.SetInt("Coin", 500);
		PlayerPrefs.SetInt("Car1Level", 3);
		Run("click resetGame");
		// Reset erases the keys, then writes the first-start defaults again, so car 1 is owned
		// once more.
		Assert.Equal((0, 0, 1, "True"), (Pref("Coin"), Pref("Car1Level"), Pref("car1"), PlayerPrefs.GetString("_isLoginOnce")));
	}

	[Fact]
	public void BrowseCars()
	{
		PlayerPrefs.SetInt("car1", 1);
		// Starting on car3 with no coins: it is locked, costs 50000, Prev is off there, and Buy
		// only shows the insufficient notice.
		Play("Vehicleselect", "click car3");
		Assert.Equal("sprite_car3", Find("car").GetComponent<Image>().overrideSprite.name);
		Assert.True(Find("lock").GetComponent<Image>().enabled);
		Assert.Equal("50000", Text("cost"));
		Assert.Contains("Prev is off", Run("click Prev", "click Buy"));
		Assert.NotNull(Find("insufficient"));
		Run("click Next");
		Assert.Equal("20000", Text("cost"));
		Assert.Null(Find("insufficient"));
		// Two Nexts reach an owned car: its cost is gone, Buy is disabled and Next is off. The
		// wait lets the spec bar settle between -121 and -110.
		Run("click Next", "wait 5");
		Assert.Null(Find("cost"));
		Assert.False(Find("Buy").GetComponent<Button>().interactable);
		Assert.Contains("Next is off", Run("click Next"));
		Assert.InRange(Find("spec1").GetComponent<Image>().rectTransform.sizeDelta.x, -121, -110);
	}

	[Fact]
	public void BuyWithAndWithoutCoins()
	{
		PlayerPrefs.SetInt("Coin", 25000);
		Play("Vehicleselect", "click car2", "click Buy");
		// 25000 minus car2's 20000 leaves 5000. Car3 at 50000 is then too dear, so nothing is
		// spent and it stays unowned.
		Assert.Equal((5000, 1), (Pref("Coin"), Pref("car2")));
		Assert.Equal("5000", Text("TotalCoin"));
		Assert.False(Find("lock").GetComponent<Image>().enabled);
		Run("click car3", "click Buy");
		Assert.Equal((5000, 0), (Pref("Coin"), Pref("car3")));
		Assert.NotNull(Find("insufficient"));
	}

	[Fact]
	public void DriveSavesOnlyAnOwnedCar()
	{
		PlayerPrefs.SetInt("car", 1);
		PlayerPrefs.SetInt("car2", 1);
		// Drive with an unowned car still goes on to LevelSelection but keeps car 1; only an owned
		// car is saved.
		Play("Vehicleselect", "click car3", "click Drive");
		Assert.Equal(1, Pref("car"));
		Assert.Equal("LevelSelection", Scene());
		Play("Vehicleselect", "click car2", "click Drive");
		Assert.Equal(2, Pref("car"));
		Play("Vehicleselect", "click Back");
		Assert.Equal("MainMenu", Scene());
		Play("Vehicleselect", "escape");
		Assert.Equal("MainMenu", Scene());
	}

	[Fact]
	public void LevelButtonsOpenByTheCarsProgress()
	{
		PlayerPrefs.SetInt("car", 2);
		// Progress 2 for car 2 opens level3 while level4 stays off, and label20 reads " 20" with
		// its leading space.
		PlayerPrefs.SetInt("Car2Level", 2);
		Play("LevelSelection");
		Assert.True(Find("level3").GetComponent<Button>().interactable);
		Assert.Equal(" 20", Text("label20"));
		Assert.Contains("level4 is off", Run("click level4"));
		Assert.Equal("LevelSelection", Scene());
	}

	[Fact]
	public void PagingStaysBetween0And17()
	{
		// The ranges fit 500 units per page. Right, right, swipe right ends on page 1, near 500.
		// Later, lefts and swipes clamp at page 0, and twenty left swipes clamp at page 17: 17 ×
		// 500 = 8500.
		Play("LevelSelection", "click right", "click right", "swipe right", "wait 5");
		Image grid = Find("levels").GetComponent<Image>();
		Assert.InRange(grid.rectTransform.sizeDelta.x, 490, 500);
		Run("click left", "click left", "swipe right", "wait 5");
		Assert.InRange(grid.rectTransform.sizeDelta.x, 0, 10);
		for (int i = 0; i < 20; i++)
			Run("swipe left");
		Run("wait 8");
		Assert.InRange(grid.rectTransform.sizeDelta.x, 8490, 8500);
	}

	[Fact]
	public void LevelButtonSavesAndLoadsTheLevel()
	{
		PlayerPrefs.SetInt("car", 1);
		// Progress 11 opens level12. The separate Play button always starts level 1.
		PlayerPrefs.SetInt("Car1Level", 11);
		Play("LevelSelection", "click level12");
		Assert.Equal((12, "Level12"), (Pref("CurrentLevel"), Scene()));
		Play("LevelSelection", "click Play", "wait 4.5");
		Assert.Equal((1, "LEVEL : 1"), (Pref("CurrentLevel"), Text("Distance_mesh")));
		Play("LevelSelection", "click Back");
		Assert.Equal("Vehicleselect", Scene());
		Play("LevelSelection", "escape");
		Assert.Equal("Vehicleselect", Scene());
	}

	[Fact]
	public void LevelStart()
	{
		PlayerPrefs.SetInt("car", 1);
		PlayerPrefs.SetInt("CurrentLevel", 1);
		// At 1.1 seconds the first light is on; by 4.5 the third is on, coins spin, the car is at
		// the origin, the timer shows about 85 and the tutorial is up.
		Play("Level1", "wait 1.1");
		Assert.Equal("light0_on", Find("light0").GetComponent<Renderer>().material.name);
		float angle = Find("coin2").transform.eulerAngles.y;
		string output = Run("wait 3.4");
		Assert.NotEqual(angle, Find("coin2").transform.eulerAngles.y);
		Assert.Equal("light2_on", Find("light2").GetComponent<Renderer>().material.name);
		Assert.Equal((0f, 0f), (Car().transform.position.x, Car().transform.position.z));
		Assert.NotNull(Find("spot(Clone)"));
		Assert.Equal(("Life : 3", "LEVEL : 1"), (Text("P_txt"), Text("Distance_mesh")));
		Assert.InRange(timer.timeLeft, 84, 86);
		Assert.InRange(Find("arrow").transform.eulerAngles.y, 15, 19);
		Assert.Contains("HandleInterstitialLoaded", output);
		Assert.NotNull(Find("tut1"));
		// Hiding the tutorial stores UIcheck 1, which is why Level passes a preset value.
		Run("click hideTutorial");
		Assert.Equal(1, Pref("UIcheck"));
		Assert.Null(Find("tutorial_panel"));
	}

	[Fact]
	public void CoinsPayOneEach()
	{
		Level(1);
		// Each coin pays 1 and is removed from the scene.
		Run("goto coin1", "goto coin2");
		Assert.Null(Find("coin1"));
		Assert.Equal(2, Pref("Coin"));
		Assert.Equal("2", Text("coin_txt"));
	}

	[Fact]
	public void ResetToCheckpointCosts50()
	{
		// 60 coins: the first reset pays 50, moves the car to the checkpoint at z 50 and shows
		// Life 4. With 10 left, the second reset does nothing and z stays 5.
		Level(1, 60);
		Run("goto checkpoint");
		Car().transform.position = new Vector3(5, 0, 5);
		Run("click ResetVehicle");
		Assert.Equal((10, "Life : 4", 50f), (Pref("Coin"), Text("P_txt"), Car().transform.position.z));
		Car().transform.position = new Vector3(5, 0, 5);
		Run("click ResetVehicle");
		Assert.Equal((10, "Life : 4", 5f), (Pref("Coin"), Text("P_txt"), Car().transform.position.z));
	}

	[Fact]
	public void CrashesCostLives()
	{
		Level(1);
		// A crash vibrates and costs a life from 3, showing the flash and explosion for about two
		// seconds; the third crash fails the level.
		string output = Run("goto wall");
		Assert.Contains("device vibrates", output);
		Assert.Equal("Life : 2", Text("P_txt"));
		Assert.True(Find("CollisionSprite").GetComponent<Image>().enabled);
		Assert.NotNull(Find("explosion_asteroid(Clone)"));
		Run("wait 2.1");
		Assert.Null(Find("explosion_asteroid(Clone)"));
		Assert.False(Find("CollisionSprite").GetComponent<Image>().enabled);
		Run("goto wall", "wait 2", "goto wall", "wait 2");
		Assert.NotNull(Find("failed_panel"));
	}

	[Fact]
	public void Rule_BuyALifeAtZeroWithAndWithout100Coins()
	{
		Level(1, 100);
		// Three crashes reach zero lives and open the offer. 100 coins buy one life, leaving 0, so
		// the next crash fails; cancel fails at once.
		Run("goto wall", "wait 2", "goto wall", "wait 2", "goto wall", "wait 2");
		Assert.NotNull(Find("morelife_panel"));
		Run("goto wall", "wait 2", "click getMoreLife", "escape", "escape");
		Assert.NotNull(Find("hud"));
		Assert.Equal((0, "Life : 1"), (Pref("Coin"), Text("P_txt")));
		Run("goto wall", "wait 2");
		Assert.NotNull(Find("failed_panel"));
		Level(1, 100);
		Run("goto wall", "wait 2", "goto wall", "wait 2", "goto wall", "wait 2", "click cancelMoreLife");
		Assert.NotNull(Find("failed_panel"));
	}

	[Fact]
	public void WaterFailsWithSpotsScore()
	{
		Level(1);
		PlayerPrefs.SetInt("TotalScore", 700);
		// Water fails the level with a score of 0 and leaves TotalScore untouched.
		Run("goto water");
		Assert.NotNull(Find("failed_panel"));
		Assert.Equal("Score : 0", Text("score_txt"));
		Assert.Equal(700, Pref("TotalScore"));
	}

	[Fact]
	public void SpotPaysAndWinsOnce()
	{
		Level(1);
		string output = Run("goto coin1", "goto spot");
		// 1000 plus 500 per life left plus 10 per whole second; with 3 lives and 85 seconds that
		// is 1000 + 1500 + 850 = 3350. The 101 coins are the 1 picked up plus 100 paid.
		int score = 1000 + 3 * 500 + (int)timer.timeLeft * 10;
		Assert.Equal((101, 1, score), (Pref("Coin"), Pref("Car1Level"), Pref("TotalScore")));
		Assert.Equal("Score : " + score, Text("score_txt"));
		Assert.Contains("HandleInterstitialOpened", output);
		Run("wait 2.1");
		Assert.Equal("Time : " + (int)timer.timeLeft, Text("score_txt"));
		// A second arrival changes nothing, so the spot pays once.
		Run("goto spot");
		Assert.Equal((101, 1, score), (Pref("Coin"), Pref("Car1Level"), Pref("TotalScore")));
	}

	[Fact]
	public void Rule_ProgressOnlyFromTheHighestLevelBelow20()
	{
		PlayerPrefs.SetInt("Car1Level", 3);
		// Winning a level below the highest reached leaves progress at 3; winning level 20 keeps
		// 19 and shows the final panel.
		Level(2);
		Run("goto spot");
		Assert.Equal(3, Pref("Car1Level"));
		PlayerPrefs.SetInt("Car1Level", 19);
		Level(20);
		Run("goto spot");
		Assert.Equal(19, Pref("Car1Level"));
		Assert.NotNull(Find("final_panel"));
	}

	[Fact]
	public void TimeRunsOutAndMoreTimeCosts100()
	{
		Level(1, 100);
		// One second left runs out within 1.1. 100 coins buy about 20 more seconds; the next
		// run-out, with no coins, ends on timeup with score 0, and so does cancel.
		timer.timeLeft = 1;
		Run("wait 1.1");
		Assert.NotNull(Find("moretime_panel"));
		Run("click getMoreTime", "escape", "escape");
		Assert.NotNull(Find("hud"));
		Assert.Equal(0, Pref("Coin"));
		Assert.InRange(timer.timeLeft, 19, 20);
		timer.timeLeft = 1;
		Run("wait 1.1");
		Assert.NotNull(Find("timeup_panel"));
		Assert.Equal("Score : 0", Text("score_txt"));
		Level(1, 100);
		timer.timeLeft = 1;
		Run("wait 1.1", "click cancelMoreTime");
		Assert.NotNull(Find("timeup_panel"));
	}

	[Fact]
	public void PauseAndEscape()
	{
		Level(1);
		// Pause stops time and audio and shows a house ad. The timer moves only after Resume.
		string output = Run("click Pause", "wait 2");
		Assert.Contains("HandleInterstitialOpened", output);
		Assert.Equal((0f, true), (Time.timeScale, AudioListener.pause));
		Assert.StartsWith("house_ad", Find("RandomAd").GetComponent<Image>().overrideSprite.name);
		float left = timer.timeLeft;
		Assert.Contains("HandleInterstitialLoaded", Run("click Resume", "wait 1"));
		Assert.Equal((1f, false), (Time.timeScale, AudioListener.pause));
		Assert.True(timer.timeLeft < left);
		// Escape toggles the escape panel over the HUD; Quit_app there returns to LevelSelection.
		Run("escape");
		Assert.NotNull(Find("escape_panel"));
		Assert.Null(Find("hud"));
		Run("escape");
		Assert.NotNull(Find("hud"));
		Run("escape", "click warning_cancel");
		Assert.NotNull(Find("hud"));
		Run("escape", "click Quit_app");
		Assert.Equal("LevelSelection", Scene());
	}

	[Fact]
	public void AfterALevel()
	{
		Level(1);
		// Next saves and loads level 2; Retry replays the same level; Level and Menu leave to
		// their scenes.
		Run("goto spot", "click Next", "wait 4.5");
		Assert.Equal((2, "Level2", "LEVEL : 2"), (Pref("CurrentLevel"), Scene(), Text("Distance_mesh")));
		Run("goto water", "click Retry", "wait 4.5");
		Assert.Equal("LEVEL : 2", Text("Distance_mesh"));
		Run("goto water", "click Level");
		Assert.Equal("LevelSelection", Scene());
		Level(1);
		Run("goto water", "click Menu");
		Assert.Equal("MainMenu", Scene());
	}
}
