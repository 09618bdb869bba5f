/*
 * Runs the game end to end through Play, which starts a Session on its own save folder and feeds
 * it text commands ("wait", "tap", "swipe", "key", "focus", "look"), returning the concatenated
 * output of each. Tests that need progress start from a copy of a folder made by the shared
 * Campaign, which plays the levels once on first use and records what the endings showed. The copy
 * leaves the campaign's folder unchanged for later tests. Parallel runs are disabled because
 * Input, Time, PlayerPrefs, the level lists and the save in memory are static and shared by every
 * game.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of shared/JOBS.md, each driving the player's scene with typed commands.</summary>
public class JobTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance per test and disposes it afterwards, so each test's save folders
	/// go before the next test starts, while the campaign's two folders stay for copying.
	/// </summary>
	public void Dispose() => Play.Clean();

	/// <summary>
	/// The campaign runs only when a test first reads this, and later tests reuse its results and
	/// folders.
	/// </summary>
	static Campaign C => Campaign.Shared.Value;

	[Fact]
	public void Start_FirstRunCopiesDataMakesSaveAndShowsTheMenu()
	{
		// With no save given, Play makes a new empty folder, so this is a first run and startup
		// must create the three data files under localFiles.
		Play p = new Play();
		string look = p.Do("wait 4", "look");
		Assert.Contains(p.Log, m => m.StartsWith("Game fully loaded"));
		Assert.True(File.Exists(Path.Combine(p.Save, "localFiles", "BunLevels.dat")));
		Assert.True(File.Exists(Path.Combine(p.Save, "localFiles", "BunHints.dat")));
		Assert.True(File.Exists(Path.Combine(p.Save, "localFiles", "Save.dat")));
		Assert.Equal(10, LevelManager.classicLevelsList.Count);
		Assert.False(p.S.Find("Splash").activeSelf);
		Assert.Equal(new Vector3(0, 5.75f), p.Get<UIManager>().logo.localPosition);
		Assert.Contains("buttons: YummyButton, ClassicButton, MovingButton, SettingsButton, InfoButton", look);
	}

	[Fact]
	public void Menus_OpenEachListSettingsAndInfo_OnlyYummyOneOpen()
	{
		Play p = new Play();
		string home = p.Do("wait 4", "look");
		Assert.Contains("ClassicLockText: 0 / 3", home);
		Assert.Contains("MovingLockText: 0 / 9", home);
		// On a fresh save only yummy level 1 is open. Each list is reached from home, so every
		// check after this first taps Home.
		Assert.Contains("levels: 01 ... | 02 locked | 03 locked", p.Do("tap YummyButton", "wait 1", "look"));
		string classic = p.Do("tap Home", "wait 1", "tap ClassicButton", "wait 1", "look");
		Assert.Contains("ClassicTitle: Classic", classic);
		Assert.Contains("levels: 01 locked", classic);
		string moving = p.Do("tap Home", "wait 1", "tap MovingButton", "wait 1", "look");
		Assert.Contains("MovingTitle: Moving", moving);
		Assert.Contains("levels: 01 locked", moving);
		Assert.Contains("MusicOnOff: On", p.Do("tap Home", "wait 1", "tap SettingsButton", "wait 1", "look"));
		Assert.Contains("InfoText: Slide the tiles", p.Do("tap Home", "wait 1", "tap InfoButton", "wait 1", "look"));
		Assert.Contains("YummyButton", p.Do("tap Home", "wait 1", "look"));
	}

	[Fact]
	public void ClassicLevel_BlockedSwipesDoNothing_TheJoiningSwipeWinsAndSaves()
	{
		// ClassicOpen is the state right after yummy 1 was won, which opens the classic list.
		Play p = new Play(Play.Copy(C.ClassicOpen));
		p.Do("wait 4");
		p.Open("Classic", 1);
		// Both swipes are blocked, so the tiles stay put: gameId 5 is still at column 1, row 2 and
		// id 4 at column 0, row 1.
		p.Do("swipe 1 2 right", "swipe 0 1 right");
		Assert.Equal(5, p.Cell(1, 2).gameId);
		Assert.Equal(4, p.Cell(0, 1).id);
		// "wait 9" outlasts the ending before "look" reads the won panel.
		string won = p.Do("swipe 1 2 left", "wait 9", "look");
		Assert.Contains("SolvedIn: Solved in 1 moves", won);
		Assert.Contains("TargetBest: Target: 1\tBest: 1", won);
		// The save in memory already holds 3 carrots for level 1 and has unlocked level 2.
		Assert.Equal(3, SaveManager.ReturnSaveFile().classicLevelsSave[0].mrkvas);
		Assert.Equal(0, SaveManager.ReturnSaveFile().classicLevelsSave[1].locked);
		// In level 2 a rightward swipe at column 3 leaves that row as drawn and counts no move.
		string edge = p.Do("tap WonNext", "wait 4", "swipe 3 2 right", "look");
		Assert.Contains("  #    .    .    |m   \n", edge);
		Assert.Contains("MovesCount: 0", edge);
		// The four swipes come with no wait between them, and the look checks which of them the
		// board took.
		string quick = p.Do("swipe 1 1 up", "swipe 1 2 left", "swipe 0 0 right", "swipe 1 2 right", "look");
		Assert.Contains("  .    #    Ev   .    \n  #    .    |m   |m   \n  .    .    .    #    \n", quick);
	}

	[Fact]
	public void YummyLevel_CarrotsEatenAreTheRating_NoneIsLost()
	{
		// AllPlayed is the state after every level was played once, so any level can be opened
		// from its list.
		Play p = new Play(Play.Copy(C.AllPlayed));
		p.Do("wait 4");
		p.Open("Yummy", 3);
		Assert.Contains("TargetBest: Carrots collected: 3", p.Do("swipe 1 2 right", "swipe 3 3 left", "wait 9", "look"));
		p.Do("tap WonRestart", "wait 4");
		// After the restart a different set of swipes ends in a loss, and the won panel then
		// offers no next button.
		string lost = p.Do("swipe 2 1 right", "swipe 1 1 right", "swipe 3 2 left", "swipe 1 3 right", "wait 9", "look");
		Assert.Contains("WonHeader: Level lost", lost);
		Assert.Contains("SolvedIn: Try again", lost);
		Assert.Contains("buttons: WonLevels, WonRestart, WonHint\n", lost);
	}

	[Fact]
	public void MovingLevel_CountdownThenWalk_WinsOnTheBuiltPath_LosesIntoWater()
	{
		Play p = new Play(Play.Copy(C.AllPlayed));
		p.Do("wait 4");
		p.Open("Moving", 2);
		// Moving levels open with a countdown, during which step back is disabled.
		Assert.Contains("Countdown: ", p.Do("look"));
		Assert.False(p.Get<UIManager>().stepBackBtn.enabled);
		// The two swipes build the path, with 0.5 s between them, and "wait 20" lets the walk
		// finish.
		Assert.Contains("WonHeader: Level complete", p.Do("swipe 1 1 down", "wait 0.5", "swipe 2 1 down", "wait 20", "look"));
		p.Do("tap WonRestart");
		float speech = 0f;
		// The speech bubble's scale is sampled every 0.1 s for 6 s and the largest kept, so the
		// test does not depend on the exact frame it peaks.
		for (int i = 0; i < 60; i++, p.Do("wait 0.1"))
			speech = Math.Max(speech, p.GM.bunnyScript.bunnyText.localScale.x);
		Assert.True(speech > 1.5f);
		// With nothing built after the restart, the walk ends in water: the level is lost and the
		// bunny's sprite fades to almost transparent.
		p.Do("wait 16");
		Assert.Contains("WonHeader: Level lost", p.Do("look"));
		Assert.True(p.GM.bunnyScript.bunnySprite.Sprite.color.a < 0.1f);
	}

	[Fact]
	public void Undo_StepBackTakesBackTheLastMove()
	{
		Play p = new Play(Play.Copy(C.ClassicOpen));
		p.Do("wait 4");
		p.Open("Classic", 1);
		// Wins level 1 to reach level 2, then moves gameId 7 from (3,2) up to (3,3).
		p.Do("swipe 1 2 left", "wait 9", "tap WonNext", "wait 4", "swipe 3 2 up", "wait 0.5");
		Assert.Equal(7, p.Cell(3, 3).gameId);
		// Step back returns the tile, clears (3,3), empties the history and resets the move count.
		p.Do("tap StepBackButton", "wait 0.5");
		Assert.Equal(7, p.Cell(3, 2).gameId);
		Assert.Null(p.Cell(3, 3));
		Assert.Empty(p.GM.movesHistory);
		Assert.Contains("MovesCount: 0", p.Do("look"));
	}

	[Fact]
	public void Restart_RebuildsTheLevelAsLoaded()
	{
		Play p = new Play(Play.Copy(C.ClassicOpen));
		p.Do("wait 4");
		p.Open("Classic", 1);
		// Same move as the undo test, then Restart instead of step back.
		p.Do("swipe 1 2 left", "wait 9", "tap WonNext", "wait 4", "swipe 3 2 up", "wait 0.5", "tap RestartButton", "wait 4");
		Assert.Equal(7, p.Cell(3, 2).gameId);
		Assert.Null(p.Cell(3, 3));
		Assert.Empty(p.GM.movesHistory);
	}

	[Fact]
	public void Hints_FirstLevelFree_HintButtonSpendsOne_OtherMovesTakenBack_HintWins()
	{
		Play p = new Play(Play.Copy(C.ClassicOpen));
		p.Do("wait 4");
		p.Open("Classic", 1);
		// Level 1 shows its hint on the board without spending one, so the count is still 5 of 10.
		string hint = p.Do("look");
		Assert.Contains(".+   |mh", hint);
		Assert.Contains("HintCount: Hint(5/10)", hint);
		p.Do("swipe 1 2 left", "wait 9", "tap WonNext", "wait 4");
		// On level 2 the hint button costs one, leaving 4 of 10, and turns enabledHint on.
		Assert.Contains("HintCount: Hint(4/10)", p.Do("tap HintButton", "wait 3", "look"));
		Assert.True(p.GM.enabledHint);
		// This swipe is not the hint's move, so it is taken back: gameId 7 is again at (3,2).
		p.Do("swipe 3 2 up", "wait 1");
		Assert.Equal(7, p.Cell(3, 2).gameId);
		Assert.Null(p.Cell(3, 3));
		Assert.Contains("WonHeader: Level complete", p.Do("swipe 1 1 right", "wait 1", "swipe 3 2 left", "wait 9", "look"));
	}

	[Fact]
	public void TenthLevel_EndCarriesAHint_GivenOncePerMode()
	{
		// The campaign's counts show that winning level 10 adds one hint and winning it again adds
		// none.
		Assert.Equal(C.HintsBeforeTenth + 1, C.HintsAfterTenth);
		Assert.Equal(C.HintsAfterTenth, C.HintsAfterTenthAgain);
		Play p = new Play(Play.Copy(C.AllPlayed));
		p.Do("wait 4");
		Assert.Equal(1, SaveManager.ReturnSaveFile().classicHintsCollected);
	}

	[Fact]
	public void Faster_DuringCountdownStartsTheWalk_HeldLaterSpeedsItUp()
	{
		Play p = new Play(Play.Copy(C.AllPlayed));
		p.Do("wait 4");
		p.Open("Moving", 2);
		Bunny bunny = p.GM.bunnyScript;
		// Tapping Faster during the countdown starts the walk at once.
		p.Do("tap FasterButton", "wait 0.5");
		Assert.True(bunny.moving);
		// A held press needs its Began and Ended touches split by a wait, so both are queued by
		// hand at the button's screen point. Input hands out one queued entry per frame.
		Vector3 at = Camera.main.WorldToScreenPoint(p.S.Find("FasterButton").transform.position);
		Input.Queue(new Touch { position = at, phase = TouchPhase.Began });
		p.Do("wait 0.5");
		// While held the step takes 0.28 s; after release it is back to 2 s.
		Assert.Equal(0.28f, bunny.duration);
		Input.Queue(new Touch { position = at, phase = TouchPhase.Ended });
		p.Do("wait 0.5");
		Assert.Equal(2f, bunny.duration);
	}

	[Fact]
	public void PauseAndResume()
	{
		Play p = new Play();
		p.Do("wait 4");
		p.Open("Yummy", 1);
		// The pause panel waits off screen at y 21 and is brought to the origin when opened.
		Assert.Equal(21f, p.Get<UIManager>().pauseGame.localPosition.y);
		p.Do("tap PauseButton", "wait 1");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(Vector3.zero, p.Get<UIManager>().pauseGame.localPosition);
		// Restarting from the pause panel keeps the game paused until Resume sets the time scale
		// back to 1.
		p.Do("tap RestartButton", "wait 2", "tap Resume", "wait 1");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void BackKey_ClosesPause_LeavesGame_GoesHome_QuitDialogYesSavesAndQuits()
	{
		Play p = new Play();
		// Escape from the yummy list goes home.
		p.Do("wait 4", "tap YummyButton", "wait 1", "key escape", "wait 1");
		Assert.True(p.S.Find("HomeMenu").activeSelf);
		p.Open("Yummy", 1);
		// In a level, escape first closes the pause panel, then leaves to the yummy list. Two more
		// escapes go home and then open the quit dialog.
		p.Do("tap PauseButton", "wait 1", "key escape", "wait 1");
		Assert.Equal(1f, Time.timeScale);
		p.Do("key escape", "wait 1");
		Assert.True(p.S.Find("YummyMenu").activeSelf);
		p.Do("key escape", "wait 1", "key escape", "wait 1");
		UIManager UIM = p.Get<UIManager>();
		Assert.Equal(Vector3.zero, UIM.quitScreen.localPosition);
		p.Do("tap QuitNo", "wait 1");
		Assert.Equal(21f, UIM.quitScreen.localPosition.y);
		// A known timer value is set so the save written on quit can be told apart when read back
		// below.
		p.Get<HintsManager>().timeFromStart = 123;
		p.Do("tap Quit", "wait 1", "tap QuitYes");
		Assert.True(p.S.Quit);
		using FileStream f = File.OpenRead(Path.Combine(p.Save, "localFiles", "Save.dat"));
		Assert.Equal(123, ((Save)new BinaryFormatter().Deserialize(f)).hintsTimer);
	}

	[Fact]
	public void SoundSettings_KeptAcrossStarts_FocusPausesWhatIsOn()
	{
		Play p = new Play();
		p.Do("wait 4", "tap SettingsButton", "wait 1", "tap MusicButton", "wait 1");
		Assert.Contains("MusicOnOff: Off", p.Do("look"));
		// "look" also reports the audio state: the music is stopped and sounds stay on.
		Assert.Contains("music stopped, sounds on", p.Do("look"));
		// Losing focus mutes the sounds, and regaining it restores what the settings had on.
		p.Do("focus off");
		Assert.Contains("sounds muted", p.Do("look"));
		p.Do("focus on");
		Assert.Contains("music stopped, sounds on", p.Do("look"));
		// A second game on the same folder must show the settings chosen in the first.
		Play again = new Play(p.Save);
		Assert.Contains("MusicOnOff: Off", again.Do("wait 4", "tap SettingsButton", "wait 1", "look"));
		Assert.Contains("SoundsOnOff: On", again.Do("look"));
	}

	[Fact]
	public void Language_ButtonsChangeTextsAndSizes_FirstStartPicksTheSystemLanguage()
	{
		Play p = new Play();
		p.Do("wait 4", "tap SettingsButton", "wait 1", "tap Deutsch", "wait 1");
		LocalizationManager LcM = p.Get<LocalizationManager>();
		Assert.Equal("Lecker", LcM.UI_YummyMode.text);
		// A language change also sets font sizes, not only texts.
		Assert.Equal(4.9f, LcM.UI_ClassicModeSmall[0].fontSize);
		Assert.Contains("MusicOnOff: An", p.Do("look"));
		// French is checked on a 320x480 screen, which gets a different layout.
		Assert.Contains("MusicOnOff: Oui", new Play(screen: "320x480").Do("wait 4", "tap SettingsButton", "wait 1", "tap Francais", "wait 1", "look"));
		// A new game with no saved language takes the UI culture, so the culture is switched for
		// one game and restored in finally, even if an assert fails.
		CultureInfo ui = CultureInfo.CurrentUICulture;
		CultureInfo.CurrentUICulture = new CultureInfo("it-IT");
		try
		{
			Play italian = new Play();
			italian.Do("wait 4");
			Assert.Equal("Gustoso", italian.Get<LocalizationManager>().UI_YummyMode.text);
			// The choice is stored under "language" in PlayerPrefs.
			Assert.Equal(5, PlayerPrefs.GetInt("language"));
		}
		finally
		{
			CultureInfo.CurrentUICulture = ui;
		}
	}

	[Fact]
	public void WonPanel_NextLevelsAndHome_NextHiddenOnTheLastLevel()
	{
		// The campaign recorded each level where the won panel hid or disabled the next button.
		Assert.Equal(new[] { "yummy 1", "classic 2", "classic 10", "classic 10 again", "yummy 3", "moving 3" }, C.NextHidden);
		Play p = new Play(Play.Copy(C.ClassicOpen));
		p.Do("wait 4");
		p.Open("Classic", 1);
		Assert.Contains("LevelNumber: 2", p.Do("swipe 1 2 left", "wait 9", "tap WonNext", "wait 4", "look"));
		// Replaying level 1 from the list and tapping WonLevels returns to the classic list.
		p.Do("tap BackButton", "wait 1", "tap ClassicLevel1", "wait 4", "swipe 1 2 left", "wait 9", "tap WonLevels", "wait 1");
		Assert.True(p.S.Find("ClassicMenu").activeSelf);
	}

	[Fact]
	public void ModeUnlock_LockAnimationRunsAtHome_BadgesWhenMovingIsComplete()
	{
		Assert.True(C.ClassicLockShownBeforeHome);
		Assert.True(C.ClassicLockGoneAfterHome);
		Assert.True(C.MovingLockGone);
		Assert.True(C.BadgesShown);
	}

	[Fact]
	public void ProgressKept_SecondStartLoadsTheSave_MissingLevelsAreAdded()
	{
		// Two classic entries are cut from a copy of the full save and the file is rewritten, so
		// on load the game must log the gap of 2 and append the levels back to a count of 10.
		string folder = Play.Copy(C.AllPlayed);
		string save = Path.Combine(folder, "localFiles", "Save.dat");
		Save old;
		using (FileStream f = File.OpenRead(save))
			old = (Save)new BinaryFormatter().Deserialize(f);
		old.classicLevelsSave.RemoveRange(8, 2);
		using (FileStream f = File.Create(save))
			new BinaryFormatter().Serialize(f, old);
		Play p = new Play(folder);
		string look = p.Do("wait 4", "tap ClassicButton", "wait 1", "look");
		Assert.Contains(p.Log, m => m == "Classic levels missing in save, diff: 2");
		Assert.Equal(10, SaveManager.ReturnSaveFile().classicLevelsSave.Count);
		Assert.Contains("08 *** | 09 ... | 10 ...", look);
		Assert.False(p.Get<UIManager>().movingLock.locked.activeSelf);
	}

	[Fact]
	public void ScreenLayouts_EachScreenGetsItsLayout()
	{
		// Each screen size is mapped to the scale applied to the Game object; "wait 1" lets the
		// layout run.
		foreach (var (screen, scale) in new[] { ("240x400", 0.65f), ("320x480", 0.8f), ("480x800", 0.95f), ("600x800", 0.65f), ("500x800", 0.9f) })
		{
			Play p = new Play(screen: screen);
			p.Do("wait 1");
			Assert.Equal(scale, p.S.Find("Game").transform.localScale.x);
		}
	}

	[Fact]
	public void Exception_IsLoggedAndQuitsTheGame()
	{
		Play p = new Play();
		// The first game writes the data files, and deleting the level file makes the next start
		// on that folder fail.
		p.Do("wait 4", "wait 1");
		File.Delete(Path.Combine(p.Save, "localFiles", "BunLevels.dat"));
		Play again = new Play(p.Save);
		again.Do("wait 4");
		Assert.Contains(again.Log, m => m == "Exception: FILE CONTAINING LEVELS IS MISSING!");
		Assert.True(again.S.Quit);
	}

	[Fact]
	public void StarPanels_LevelsLaidOutInPanelsOfTwenty()
	{
		// Built by hand without a Session: 3 panels of 20 buttons, each panel inactive while its
		// buttons are filled and activated after.
		Engine.Reset(".", Path.GetTempPath(), 480, 800);
		GameObject root = new GameObject("Stars");
		StarLevelManager stars = root.AddComponent<StarLevelManager>();
		stars.GFM = root.AddComponent<GameFlowManager>();
		stars.badge = new GameObject("Badge");
		stars.starsInMenu = root.AddComponent<UnityEngine.UI.Text>();
		stars.starsInMainMenu = root.AddComponent<UnityEngine.UI.Text>();
		stars.twentyLevelParents = new TwentyLevelsManager[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject panelObject = new GameObject("Panel" + i);
			panelObject.SetActive(false);
			TwentyLevelsManager panel = panelObject.AddComponent<TwentyLevelsManager>();
			for (int b = 0; b < 20; b++)
			{
				LevelSelectionButton button = new GameObject("Level").AddComponent<LevelSelectionButton>();
				button.levelName = button.gameObject.AddComponent<TMPro.TextMeshPro>();
				button.buttonSprite = button.gameObject.AddComponent<tk2dSprite>();
				button.col = button.gameObject.AddComponent<BoxCollider>();
				button.mrkvas = new GameObject("Carrots");
				button.lockSprite = new GameObject("Lock");
				button.eachMrkva = new[] { button.gameObject.AddComponent<tk2dSprite>(), button.gameObject.AddComponent<tk2dSprite>(), button.gameObject.AddComponent<tk2dSprite>() };
				panel.twentyLevels[b] = button;
			}
			panelObject.SetActive(true);
			stars.twentyLevelParents[i] = panel;
		}
		// With 45 levels, panels hold 20, 20 and 5, so 3 are used. Panel 2 starts at level 41 and
		// shows buttons 0 to 4 only. Level 22 is panel 1's button 1, so it is open and the next
		// one is locked. With 3 carrots a level, the total is 45 × 3 = 135.
		stars.Init();
		stars.totalStarLevels = 45;
		stars.nextStarLevel = 22;
		stars.Refresh();
		Assert.Equal(3, stars.usedPanels);
		Assert.Equal(41, stars.twentyLevelParents[2].twentyLevels[0].id);
		Assert.True(stars.twentyLevelParents[2].twentyLevels[4].gameObject.activeSelf);
		Assert.False(stars.twentyLevelParents[2].twentyLevels[5].gameObject.activeSelf);
		Assert.False(stars.twentyLevelParents[1].twentyLevels[1].locked);
		Assert.True(stars.twentyLevelParents[1].twentyLevels[2].locked);
		Assert.Equal("0 / 135", stars.starsInMainMenu.text);
	}

	[Fact]
	public void LevelCapture_BoardsGiveBackTheirTiles()
	{
		Play p = new Play(Play.Copy(C.AllPlayed));
		p.Do("wait 4");
		p.Open("Classic", 5);
		// A level object built from the board in play must give back the tiles of the loaded
		// level; list index 4 is level 5.
		OneClassicLevel classic = new OneClassicLevel(5, 2, 5, 0, p.GM.gameTiles);
		Assert.Equal(LevelManager.classicLevelsList[4].tiles.Select(t => (t.id, t.rotation, t.movable)), classic.tiles.Select(t => (t.id, t.rotation, t.movable)));
		p.Do("tap BackButton", "wait 1", "tap Home", "wait 1");
		p.Open("Yummy", 2);
		// Yummy tiles also carry their carrot flag, so it is compared too.
		OneYummyLevel yummy = new OneYummyLevel(4, 0, p.GM.gameTiles);
		Assert.Equal(LevelManager.yummyLevelsList[1].tiles.Select(t => (t.id, t.rotation, t.movable, t.mrkva)), yummy.tiles.Select(t => (t.id, t.rotation, t.movable, t.mrkva)));
		p.Do("tap BackButton", "wait 1", "tap Home", "wait 1");
		p.Open("Moving", 2);
		OneMovingLevel moving = new OneMovingLevel(4, 2, 5, 6, p.GM.gameTiles);
		Assert.Equal(LevelManager.movingLevelsList[1].tiles.Select(t => (t.id, t.rotation, t.movable)), moving.tiles.Select(t => (t.id, t.rotation, t.movable)));
	}
}
