// One test a job of shared/JOBS.md, played through the example host as a player would, then the
// rules the jobs rest on. The engine's state is static: the tests of this one class run one at a
// time, and each boots the player afresh.
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit creates a new instance for each test, so the constructor resets the static engine and
/// captures standard error before every test.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Collects everything written to standard error, both print messages and host warnings, for
	/// tests that search the log.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public JobTests()
	{
		// SetError is process-wide, so output from the game under test lands in this test's log.
		Console.SetError(log);
		Host.Boot();
	}

	/// <summary>
	/// Always read through Host, because each load replaces the gameplan.
	/// </summary>
	static gameplan game => Host.game;

	static void Play(params string[] lines)
	{
		// Unlike Main, Play does not catch exceptions, so a command that throws fails the test.
		foreach (string line in lines)
			Host.Do(line, TextWriter.Null);
	}

	// Plays a level to its finish with the given seconds left on the clock when it completes.
	static void Finish(int level, int secondsLeft)
	{
		// The 1.5 seconds (75 frames) are enough for the level to start before the clock is set.
		Play("set level " + level, "load 1", "wait 1.5");
		// Six seconds run off the clock while the car waits in the finish zone, so the clock ends
		// at secondsLeft, as the star theory asserts.
		game.starttime = secondsLeft + 6;
		Play("enter com1", "wait 6.1");
	}

	[Fact]
	public void LevelStartSwitchesOnStageAndVehicleAndSetsLimit()
	{
		// A 0.1-second wait is five frames, so Start runs on the first of them after the load.
		Play("set level 14", "set pickup 1", "load 1", "wait 0.1");
		Assert.True(game.mode.activeSelf && game.modelevel2.activeSelf && game.pickup.activeSelf);
		Assert.False(game.modelevel1.activeSelf || game.level2.activeSelf || game.hummer.activeSelf || game.nissan.activeSelf);
		Assert.Equal(400, game.starttime);
		Assert.Contains("time for this level is 400", log.ToString());
	}

	[Fact]
	public void CountdownShowsEachStepForASecondThenGoes()
	{
		// Reading half a second into each step keeps every check away from the moment the
		// countdown text changes.
		Play("load 1", "wait 0.5");
		foreach (string text in new[] { "3", "2", "1", " ", "Go!!!" })
		{
			Assert.Equal(text, game.countGo.text);
			Assert.Equal(text, game.countGo2.text);
			Assert.False(game.timego);
			Play("wait 1");
		}
		Assert.Equal("", game.countGo.text);
		Assert.True(game.timego);
		Assert.Equal(1, game.boost.gasInput);
	}

	[Fact]
	public void ClockCountsDownInMinutesAndSeconds()
	{
		// 158 seconds show as 2:38, since 2 × 60 + 38 = 158.
		Play("load 1", "wait 2.5");
		Assert.Equal(158, game.starttime);
		Assert.Equal("2:38", game.timertext.text);
		// One second later the clock reads 125, which shows as 2:05 with the seconds padded to two
		// digits.
		game.starttime = 126;
		Play("wait 1");
		Assert.Equal("2:05", game.timertext.text);
		Assert.Equal("2:05", game.timertext2.text);
	}

	[Fact]
	public void TiltForwardBrakesAndBackGivesFullGasOnceTheCountdownEnds()
	{
		// Tilt level before the countdown ends gives no gas yet; gas comes only after the wait of
		// 5 seconds.
		Play("load 1", "tilt 0", "wait 0.1");
		Assert.Equal(0, game.boost.gasInput);
		Play("wait 5", "tilt -0.5", "wait 0.1");
		Assert.Equal(1, gameplan.Brake_input);
		Assert.Equal(0, game.boost.gasInput);
		Play("tilt 0", "wait 0.1");
		Assert.Equal(0, gameplan.Brake_input);
		Assert.Equal(1, game.boost.gasInput);
	}

	[Fact]
	public void EscapePausesWithAnAdAndResumeUndoesIt()
	{
		Play("load 1", "wait 1", "press Escape");
		Assert.True(game.pausepanel.activeSelf);
		Assert.False(game.pbtns.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("interstitial ad shown", log.ToString());
		Play("click resume");
		Assert.False(game.pausepanel.activeSelf);
		Assert.True(game.pbtns.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void RestartLoadsTheSameSceneWithTimeRunning()
	{
		Play("load 2", "wait 1", "press Escape");
		gameplan before = game;
		Play("click restart");
		// A restart goes through Build again, so a new gameplan replaces the old one.
		Assert.NotSame(before, game);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void MainMenuLoadsSceneZeroAndClearsTheVehicleFlags()
	{
		Play("set hummer 1", "set nissan 1", "load 1", "wait 1", "press Escape", "click mainmenu");
		Assert.Equal(0, Application.loadedLevel);
		// Build leaves game null for scene 0.
		Assert.Null(game);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, PlayerPrefs.GetInt("hummer") + PlayerPrefs.GetInt("nissan"));
	}

	[Fact]
	public void OutShowsTheFailPanelAfterASecond()
	{
		// The waits of 0.9 and 0.2 seconds check the fail panel from both sides of one second
		// after entering "out".
		Play("set vego 1", "load 1", "wait 1", "enter out", "wait 0.9");
		Assert.False(game.lvlfail.activeSelf);
		Play("wait 0.2");
		Assert.True(game.lvlfail.activeSelf);
		Assert.False(game.pbtns.activeSelf);
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, gameplan.speedlow);
		Assert.Equal(0, PlayerPrefs.GetInt("vego"));
	}

	[Fact]
	public void FinishOpensTheDoorWalksThePassengerAndLeadsOnToTheMenu()
	{
		// The waits of 2.9 and 0.2 seconds bracket the moment the passenger starts to walk.
		Play("set level 1", "set hummer 1", "load 1", "wait 6", "enter com1", "wait 2.9");
		Assert.True(game.door.GetBool("openDoor"));
		Assert.Equal(1, gameplan.speedlow);
		Assert.False(game.pas1.GetComponent<SWS.splineMove>().moving);
		Play("wait 0.2");
		Assert.True(game.pas1.GetComponent<SWS.splineMove>().moving);
		Assert.Equal("maleWalk", game.pas1.GetComponent<Animation>().clip);
		Play("wait 3");
		Assert.True(game.lvlcom1.activeSelf);
		Play("click nextlevel", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(gameplan.levelselectnext);
	}

	[Fact]
	public void LevelOneCompleteAwardsPickedCoinsBonusAndThreeStars()
	{
		Play("set level 1", "set hummer 1", "load 1", "wait 1.5", "enter coin", "enter coin", "enter coin", "enter coin");
		// A clock of 36 leaves 30 seconds once the six seconds in the finish zone have run.
		game.starttime = 36;
		Play("enter com1", "wait 6.1");
		Assert.Equal(540, PlayerPrefs.GetInt("coins"));
		Assert.Equal(3, PlayerPrefs.GetInt("star1"));
		Assert.Equal("Bonus: 100", game.bonus.text);
		Assert.Equal("Bonus: 100", game.bonus2.text);
		Assert.True(game.lvlcom1.activeSelf && game.starcomp13.activeSelf);
		Assert.False(game.starcomp11.activeSelf || game.starcomp12.activeSelf || game.pbtns.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("hummer"));
	}

	[Fact]
	public void UnlockRaisesTheLockButNeverLowersIt()
	{
		// With no wait, the enter lands in the first frame after the load, which runs Start before
		// the trigger event.
		Play("load 1", "enter lvl1comp");
		Assert.Equal(2, PlayerPrefs.GetInt("lvllock"));
		Play("enter com5");
		Assert.Equal(6, PlayerPrefs.GetInt("lvllock"));
		Play("enter com2");
		Assert.Equal(6, PlayerPrefs.GetInt("lvllock"));
	}

	[Theory]
	[InlineData(3, "target2", "target2")]
	[InlineData(15, "target4", "target4")]
	[InlineData(8, "target1", "target5")]
	public void TargetTriggerDestroysItsTarget(int level, string tag, string destroyed)
	{
		// The level decides which target goes: at level 8, tag target1 destroys target5.
		Play("set level " + level, "load 1", "enter " + tag);
		foreach (string name in new[] { "target1", "target2", "target3", "target4", "target5" })
			Assert.Equal(name != destroyed, (bool)(GameObject)typeof(gameplan).GetField(name).GetValue(game));
	}

	[Fact]
	public void CoinPlaysItsSoundAddsTenAndGoes()
	{
		Play("load 1", "enter coin");
		Assert.Equal(10, game.addcoins);
		Assert.Equal(1, game.coinsound.plays);
		// A null result means no active object still holds a Collider, so the coin trigger's
		// object was destroyed.
		Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(Collider)));
	}

	[Fact]
	public void RainDimsTheLightAndStormAndCameraSwitchOn()
	{
		Play("load 1", "enter rain", "wait 0.9");
		Assert.False(game.rain.activeSelf);
		Play("wait 0.5");
		Assert.True(game.rain.activeSelf);
		// The expected intensity is 1 − 3 × 0.5 × 0.02 = 0.97, compared to four decimal places.
		Assert.Equal(1 - 3 * 0.5f * Engine.frameTime, game.lite.intensity, 4);
		Play("enter storm", "wait 1.1");
		Assert.True(game.storm.activeSelf);
		Assert.False(game.storm2.activeSelf);
		Play("wait 0.5", "enter s1");
		Assert.True(game.storm2.activeSelf && game.rpbs.activeSelf);
	}

	[Fact]
	public void LastVehicleFlagWinsAndOutsideSceneOneTheLimitIs300()
	{
		// Both vehicle flags are set, and scene 2 is loaded instead of scene 1.
		Play("set level 19", "set hummer 1", "set nissan 1", "load 2", "wait 0.1");
		Assert.True(game.nissan.activeSelf);
		Assert.False(game.hummer.activeSelf || game.level1.activeSelf || game.mode.activeSelf);
		Assert.Equal(300, game.starttime);
	}

	[Fact]
	public void ClockTurnsBlueThenRedAndAtZeroStopsAndShowsTheFailPanel()
	{
		Play("load 1", "wait 1.5");
		game.starttime = 51;
		// After one second the clock reads 50 and should be blue; the next step gives 20 and red.
		Play("wait 1");
		Assert.Equal(Color.blue, game.timertext.color);
		game.starttime = 21;
		Play("wait 1");
		Assert.Equal(Color.red, game.timertext2.color);
		game.starttime = 1;
		gameplan before = game;
		// The clock stops at 0, and the fail panel appears within the next 1.7 seconds on the same
		// gameplan, with no reload.
		Play("wait 1.9");
		Assert.Equal(0, game.starttime);
		Assert.Same(before, game);
		Play("wait 1.7");
		Assert.Same(before, game);
		Assert.True(game.lvlfail.activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Theory]
	[InlineData(1, 20, 2, 400)]
	[InlineData(1, 10, 1, 400)]
	[InlineData(2, 20, 2, 500)]
	[InlineData(6, 25, 2, 800)]
	[InlineData(7, 15, 2, 1000)]
	[InlineData(12, 10, 1, 1000)]
	[InlineData(13, 50, 0, 0)]
	public void SlowerFinishesEarnFewerStarsByTheLevelsThresholds(int level, int secondsLeft, int stars, int coins)
	{
		// Rows cover both star boundaries of levels 1, 2, 6, 7 and 12, and level 13 with no stars
		// or coins; lvlcom2 replaces lvlcom1 at level 12.
		Finish(level, secondsLeft);
		Assert.Equal(secondsLeft, game.starttime);
		Assert.Equal(stars, PlayerPrefs.GetInt("star" + level));
		Assert.Equal(coins, PlayerPrefs.GetInt("coins"));
		Assert.Equal(level <= 11, game.lvlcom1.activeSelf);
		Assert.Equal(level == 12, game.lvlcom2.activeSelf);
		Assert.Equal(stars == 1, game.starcomp11.activeSelf);
	}

	[Fact]
	public void LeavingTheFinishZoneEarlyCancelsTheWalkAndTheCompletePanel()
	{
		// Exiting after 2 seconds in the zone comes before the walk at 3 seconds and the panel
		// later.
		Play("set level 1", "load 1", "wait 1", "enter com1", "wait 2", "exit", "wait 5");
		Assert.Equal(0, gameplan.speedlow);
		Assert.False(game.pas1.GetComponent<SWS.splineMove>().moving);
		Assert.False(game.lvlcom1.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("coins"));
	}
}
