// The game's two scenes, built in code as the engine would load them: every object the scripts
// reference, wired as their fields say. Sprites and audio clips are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;

public static class Scene
{
	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static T Add<T>(Transform parent, string name, float x = 0, float y = 0, float z = 0) where T : Component, new() => Obj(name, parent, x, y, z).AddComponent<T>();

	/// <summary>
	/// At z -0.1 a text sits just in front of its parent.
	/// </summary>
	static TextMeshPro Text(Transform parent, string name, float x = 0, float y = 0) => Add<TextMeshPro>(parent, name, x, y, -0.1f);

	static BoxCollider Box(GameObject go, float w, float h)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(w, h, 0.1f);
		return box;
	}

	/// <summary>A tappable button: sprite, box collider and UI item, its click joined to the handler.
	/// Its depth z is the collider's, as the scripts move buttons by 2D positions.</summary>
	static GameObject Button(Transform parent, string name, float x, float y, Action onClick, float z = -0.5f, float w = 2.4f, float h = 1.2f)
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<tk2dSprite>();
		// The collider's centre carries the depth, as the object's own z stays at 0.
		Box(go, w, h).center = new Vector3(0, 0, z);
		go.AddComponent<tk2dUIItem>().OnClick += onClick;
		return go;
	}

	/// <summary>A full-screen collider with no item: it swallows touches behind it.</summary>
	static GameObject Blocker(string name, float z) => Box(Obj(name, null, 0, 0, z), 40, 40).gameObject;

	/// <summary>A panel's background: its sprite catches the touches on the 480x800 screen (12 x 20)
	/// its slides are measured for, and none from its hidden places. The slides reset the panels' z,
	/// so the depth is the collider's: in front of the game's buttons, behind the panel's own.</summary>
	static Transform Panel(Transform parent, string name, float z)
	{
		GameObject go = Add<tk2dSprite>(parent, name).gameObject;
		// The camera's orthographic size of 10 makes the view 20 units tall. At 480x800 the width
		// is 20 × 0.6 = 12, so the collider covers exactly that screen.
		Box(go, 12, 20).center = new Vector3(0, 0, z);
		return go.transform;
	}

	static AudioSource Source(Transform parent, string name) => Add<AudioSource>(parent, name);

	public static void BuildFirst()
	{
		Obj("FirstSceneLoad").AddComponent<FirstSceneLoad>();
	}

	public static void BuildGame()
	{
		GameObject cameraObject = Obj("Main Camera", null, 0, 0, -10);
		cameraObject.tag = "MainCamera";
		// An orthographic size of 10 shows 20 world units from top to bottom. The MainCamera tag
		// is what Camera.main looks up.
		cameraObject.AddComponent<Camera>().orthographicSize = 10;

		Transform managers = Obj("Managers").transform;
		GameFlowManager GFM = Add<GameFlowManager>(managers, "GameFlowManager");
		UIManager UIM = Add<UIManager>(managers, "UIManager");
		GameManager GM = Add<GameManager>(managers, "GameManager");
		LoadedLevelManager LLM = Add<LoadedLevelManager>(managers, "LoadedLevelManager");
		LevelManager LM = Add<LevelManager>(managers, "LevelManager");
		HintsManager HM = Add<HintsManager>(managers, "HintsManager");
		LocalizationManager LcM = Add<LocalizationManager>(managers, "LocalizationManager");
		ResolutionManager RM = Add<ResolutionManager>(managers, "ResolutionManager");
		AudioManager AM = Add<AudioManager>(managers, "AudioManager");
		SwipeManager SwM = Add<SwipeManager>(managers, "SwipeManager");
		SizeManager SzM = Add<SizeManager>(managers, "SizeManager");
		ButtonsManager BM = Add<ButtonsManager>(managers, "ButtonsManager");
		BezierSpline spline = Add<BezierSpline>(managers, "Spline");
		Add<ExceptionHandler>(managers, "ExceptionHandler");
		Add<tk2dUIManager>(managers, "tk2dUIManager");

		GFM.LM = LM; GFM.HM = HM; GFM.UIM = UIM; GFM.GM = GM; GFM.LcM = LcM; GFM.RM = RM; GFM.AM = AM; GFM.SM = SwM; GFM.LLM = LLM;
		GFM.starsForClassicMode = 3;
		GFM.starsForMovingMode = 9;
		UIM.GFM = GFM; GM.GFM = GFM; GM.UIM = UIM; GM.LLM = LLM; GM.SplineM = spline;
		LLM.GM = GM; LLM.SM = SzM;
		LLM.loadedClassicTiles = new List<ClassicLevelTile>();
		LLM.loadedYummyTiles = new List<YummyLevelTile>();
		LLM.loadedMovingTiles = new List<ClassicLevelTile>();
		HM.GFM = GFM; LcM.GFM = GFM; RM.UIM = UIM; AM.GFM = GFM; SwM.GM = GM;
		BM.UIM = UIM; BM.GFM = GFM; BM.AM = AM;

		// Audio: three sources and blank clips.
		AM.musicSource = Source(managers, "Music");
		AM.musicSource.loop = true;
		AM.musicSource.clip = new AudioClip { name = "music" };
		AM.soundsSource = Source(managers, "Sounds");
		AM.bunnySource = Source(managers, "Hopping");
		// The array keeps this order, so reordering the names changes which clip sits at which
		// index.
		string[] clipNames = { "button", "tile", "carrot", "swipe", "water", "crash", "hop", "fasthop", "unused", "end0", "end1", "end2", "end3" };
		AM.clips = clipNames.Select(n => new AudioClip { name = n }).ToArray();

		// Splash, in front of everything while the game loads.
		GameObject splash = Blocker("Splash", -20);
		splash.AddComponent<tk2dSprite>();
		GFM.splashScreen = splash;

		// Localization: each key field holds its own name less "Key".
		foreach (FieldInfo f in typeof(LocalizationManager).GetFields().Where(f => f.FieldType == typeof(string) && f.Name.EndsWith("Key")))
			f.SetValue(LcM, f.Name.Substring(0, f.Name.Length - 3));

		// Menus: 0 home, 1 classic, 2 yummy, 3 moving, 4 settings, 5 info.
		Transform home = Obj("HomeMenu").transform;
		Transform classicMenu = Obj("ClassicMenu").transform;
		Transform yummyMenu = Obj("YummyMenu").transform;
		Transform movingMenu = Obj("MovingMenu").transform;
		Transform settings = Obj("SettingsMenu").transform;
		Transform info = Obj("InfoMenu").transform;
		UIM.menuObjects = new List<GameObject> { home.gameObject, classicMenu.gameObject, yummyMenu.gameObject, movingMenu.gameObject, settings.gameObject, info.gameObject };

		// Home menu: logo, the three mode buttons with the classic and moving locks, settings and info.
		UIM.logo = Add<tk2dSprite>(home, "Logo").transform;
		RM.titleLogo = new[] { UIM.logo };
		Transform modeButtons = Obj("ModeButtons", home).transform;
		RM.mainMenuButtonsParent = modeButtons;
		UIM.firstModeButton = Button(modeButtons, "YummyButton", 0, 1, BM.ShowYummyLevels, -0.5f, 8, 2.4f).transform;
		UIM.secondModeButton = Button(modeButtons, "ClassicButton", 0, -1.75f, BM.ShowClassicLevels, -0.5f, 8, 2.4f).transform;
		UIM.thirdModeButton = Button(modeButtons, "MovingButton", 0, -4.5f, BM.ShowMovingLevels, -0.5f, 8, 2.4f).transform;
		LcM.UI_YummyMode = Text(UIM.firstModeButton, "YummyModeText");
		LcM.UI_ClassicMode = Text(UIM.secondModeButton, "ClassicModeText");
		LcM.UI_MovingMode = Text(UIM.thirdModeButton, "MovingModeText");
		UIM.classicLock = Lock(UIM.secondModeButton, "ClassicLock");
		UIM.movingLock = Lock(UIM.thirdModeButton, "MovingLock");
		GameObject settingsButton = Button(home, "SettingsButton", -3, -8, BM.ShowSettings);
		GameObject infoButton = Button(home, "InfoButton", 3, -8, BM.ShowInfo);
		LcM.UI_Info = Text(infoButton.transform, "InfoLabel");
		LcM.UI_Quit = Text(Button(home, "Quit", 0, -8, BM.ShowQuit).transform, "QuitLabel");

		// Quit dialog.
		UIM.quitScreenBackground = Panel(null, "QuitBackground", -7);
		UIM.quitScreen = Obj("QuitScreen", null, 0, 0, -7.5f).transform;
		LcM.UI_ReallyQuit = Text(UIM.quitScreen, "ReallyQuitText", 0, 2);
		Button(UIM.quitScreen, "QuitYes", -2, -1, BM.QuitQuit, -8);
		Button(UIM.quitScreen, "QuitNo", 2, -1, BM.HideQuit, -8);

		// The three level lists.
		TextMeshPro[] homeLabels = new TextMeshPro[4];
		homeLabels[0] = Text(Button(classicMenu, "Home", 0, -8.5f, BM.ShowHome).transform, "HomeLabel");
		homeLabels[1] = Text(Button(yummyMenu, "Home", 0, -8.5f, BM.ShowHome).transform, "HomeLabel");
		homeLabels[2] = Text(Button(movingMenu, "Home", 0, -8.5f, BM.ShowHome).transform, "HomeLabel");
		ClassicLevelManager CLM = Add<ClassicLevelManager>(classicMenu, "ClassicLevelManager");
		YummyLevelManager YLM = Add<YummyLevelManager>(yummyMenu, "YummyLevelManager");
		MovingLevelManager MLM = Add<MovingLevelManager>(movingMenu, "MovingLevelManager");
		CLM.GFM = GFM; YLM.GFM = GFM; MLM.GFM = GFM;
		GFM.CLM = CLM; GFM.YLM = YLM; GFM.MLM = MLM;
		GFM.CSS = Add<ClassicScrollScript>(classicMenu, "ClassicScrollScript");
		GFM.YSS = Add<YummyScrollScript>(yummyMenu, "YummyScrollScript");
		GFM.MSS = Add<MovingScrollScript>(movingMenu, "MovingScrollScript");
		// Mode ids 0, 1 and 2 are the mode numbers Look reads off level buttons.
		tk2dUIScrollableArea classicArea = LevelList(classicMenu, "Classic", 0, BM, out Row[] classicRows);
		tk2dUIScrollableArea yummyArea = LevelList(yummyMenu, "Yummy", 1, BM, out Row[] yummyRows);
		tk2dUIScrollableArea movingArea = LevelList(movingMenu, "Moving", 2, BM, out Row[] movingRows);
		CLM.soManyRows = classicRows; YLM.soManyRows = yummyRows; MLM.soManyRows = movingRows;
		GFM.CSS.scrollableArea = classicArea; GFM.YSS.scrollableArea = yummyArea; GFM.MSS.scrollableArea = movingArea;
		RM.scrollableAreas = new[] { classicArea.transform, yummyArea.transform, movingArea.transform };
		CLM.mrkvasInMenu = Text(classicMenu, "ClassicCarrots", 3, 8.5f);
		YLM.mrkvasInMenu = Text(yummyMenu, "YummyCarrots", 3, 8.5f);
		MLM.mrkvasInMenu = Text(movingMenu, "MovingCarrots", 3, 8.5f);
		CLM.mrkvasInMainMenu = Text(UIM.secondModeButton, "ClassicTotal", 2.5f, 0);
		YLM.mrkvasInMainMenu = Text(UIM.firstModeButton, "YummyTotal", 2.5f, 0);
		MLM.mrkvasInMainMenu = Text(UIM.thirdModeButton, "MovingTotal", 2.5f, 0);
		LcM.UI_ClassicModeSmall = new[] { Text(classicMenu, "ClassicTitle", -2, 8.5f), Text(UIM.secondModeButton, "ClassicSmall", 0, -0.8f) };
		LcM.UI_YummyModeSmall = new[] { Text(yummyMenu, "YummyTitle", -2, 8.5f), Text(UIM.firstModeButton, "YummySmall", 0, -0.8f) };
		LcM.UI_MovingModeSmall = new[] { Text(movingMenu, "MovingTitle", -2, 8.5f), Text(UIM.thirdModeButton, "MovingSmall", 0, -0.8f) };
		// Only the classic and moving modes get lock panels; yummy has none.
		CLM.lockPanel = UIM.classicLock.locked;
		CLM.unlockPanel = UIM.classicLock.unlocked;
		CLM.mrkvasOnLock = UIM.classicLock.lockedText;
		MLM.lockPanel = UIM.movingLock.locked;
		MLM.unlockPanel = UIM.movingLock.unlocked;
		MLM.mrkvasOnLock = UIM.movingLock.lockedText;
		CLM.badge = Add<tk2dSprite>(classicMenu, "ClassicBadge", -5, 8.5f).gameObject;
		YLM.badge = Add<tk2dSprite>(yummyMenu, "YummyBadge", -5, 8.5f).gameObject;
		MLM.badge = Add<tk2dSprite>(movingMenu, "MovingBadge", -5, 8.5f).gameObject;

		// Settings: all sounds, music and sounds buttons with their on/off texts, six languages.
		// The sound buttons stand above the language buttons on every layout ResolutionManager makes.
		RM.musicButtons = Obj("SoundButtons", settings).transform;
		UIM.musicButtons = new[]
		{
			Button(RM.musicButtons, "AllSoundsButton", 0, 6, BM.GameAllSounds).GetComponent<tk2dSprite>(),
			Button(RM.musicButtons, "MusicButton", 2, 4, BM.MusicTrigger).GetComponent<tk2dSprite>(),
			Button(RM.musicButtons, "SoundsButton", 2, 2.5f, BM.SoundsTrigger).GetComponent<tk2dSprite>(),
		};
		UIM.musicOnOffSprites = new[] { 30, 31 };
		LcM.UI_Music = Text(RM.musicButtons, "MusicText", -2, 4);
		LcM.UI_Sounds = Text(RM.musicButtons, "SoundsText", -2, 2.5f);
		UIM.musicTextOnOff = new[] { Text(UIM.musicButtons[1].transform, "MusicOnOff"), Text(UIM.musicButtons[2].transform, "SoundsOnOff") };
		LcM.UI_MusicSoundOnOff = UIM.musicTextOnOff;
		RM.languageButtons = Obj("LanguageButtons", settings, 0, -2).transform;
		Action[] languages = { BM.ChangeLanguageEn, BM.ChangeLanguageDe, BM.ChangeLanguageEs, BM.ChangeLanguageFr, BM.ChangeLanguageIt, BM.ChangeLanguageBrPt };
		string[] languageNames = { "English", "Deutsch", "Espanol", "Francais", "Italiano", "Portugues" };
		Transform[] languageButtons = new Transform[6];
		for (int i = 0; i < 6; i++)
			languageButtons[i] = Button(RM.languageButtons, languageNames[i], i % 2 == 0 ? -2.5f : 2.5f, -(i / 2) * 2f, languages[i]).transform;
		// The last four languages.
		RM.moreLanguageButtons = languageButtons.Skip(2).ToArray();
		// Slot 3 of homeLabels, after the three level lists' slots 0 to 2.
		homeLabels[3] = Text(Button(settings, "Home", 0, -8.5f, BM.ShowHome).transform, "HomeLabel");
		LcM.UI_Settings = new[] { Text(settingsButton.transform, "SettingsLabel"), Text(settings, "SettingsTitle", 0, 8.5f) };

		// Info.
		tk2dUIScrollableArea infoArea = Add<tk2dUIScrollableArea>(info, "InfoArea", -5, 6.7f, -0.1f);
		RM.infoScrollableArea = infoArea.transform;
		LcM.UI_InfoText = Text(infoArea.transform, "InfoText", 5, -3);
		TextMeshPro infoHome = Text(Button(info, "Home", 0, -8.5f, BM.ShowHome).transform, "HomeLabel");

		// The game: its UI, background, and the board inside the scaled game parent.
		UIM.gameUI = Obj("GameUI");
		UIM.gameBackground = Add<tk2dSprite>(null, "GameBackground", 0, 0, 5).gameObject;
		RM.gameArea = Obj("GameArea").transform;
		GameObject gameParent = Obj("Game");
		GFM.gameParent = gameParent;
		RM.gameParent = gameParent.transform;
		SzM.GameParent = Obj("BoardHolder", gameParent.transform).transform;
		// -3.075 is 1.5 cell widths of 2.05.
		Transform board = Obj("Board", SzM.GameParent, -3.075f, -3.2f).transform;
		LLM.tileSpawner = board.gameObject;
		Transform ui = UIM.gameUI.transform;
		UIM.topPanels = new[] { Obj("ClassicPanel", ui, 0, 8.5f), Obj("YummyPanel", ui, 0, 8.5f), Obj("MovingPanel", ui, 0, 8.5f) };
		UIM.topMrkvas = Enumerable.Range(0, 3).Select(i => Add<tk2dSprite>(ui, "TopCarrot" + (i + 1), 3 + i, 8.5f).gameObject).ToArray();
		LcM.UI_Level = Text(ui, "LevelLabel", -5, 8.5f);
		UIM.levelNumText = Text(ui, "LevelNumber", -4, 8.5f);
		LcM.UI_Move = Text(ui, "MovesLabel", -5, 7.3f);
		UIM.movesCountText = Text(ui, "MovesCount", -3.5f, 7.3f);
		LcM.UI_Target = Text(ui, "TargetLabel", -1.5f, 7.3f);
		UIM.targetMovesText = Text(ui, "TargetMoves", 0, 7.3f);
		LcM.UI_Best = Text(ui, "BestLabel", 2, 7.3f);
		UIM.bestMovesText = Text(ui, "BestMoves", 3.5f, 7.3f);
		HM.timeToHint = Text(ui, "TimeToHint", 4.5f, -6.2f);
		GameObject restartButton = Button(ui, "RestartButton", -4.5f, -7.5f, BM.GameRestart);
		GameObject hintButton = Button(ui, "HintButton", 4.5f, -7.5f, BM.GameHint);
		// The click does nothing. The button works through its down and up events.
		GameObject fasterButton = Button(ui, "FasterButton", 1.5f, -7.5f, () => { });
		fasterButton.GetComponent<tk2dUIItem>().OnDown += BM.GameFasterDown;
		fasterButton.GetComponent<tk2dUIItem>().OnUp += BM.GameFasterUp;
		GameObject stepBackButton = Button(ui, "StepBackButton", -1.5f, -7.5f, BM.GameUndo);
		Button(ui, "PauseButton", 4.5f, 9.2f, BM.GamePause, -0.5f, 1.5f, 1.2f);
		LcM.UI_Back = Text(Button(ui, "BackButton", -4.5f, 9.2f, BM.GameBack, -0.5f, 1.5f, 1.2f).transform, "BackLabel");
		UIM.restartGameBtn = restartButton.GetComponent<BoxCollider>(); UIM.restartGameSpr = restartButton.GetComponent<tk2dSprite>();
		UIM.hintsGameBtn = hintButton.GetComponent<BoxCollider>(); UIM.hintsGameSpr = hintButton.GetComponent<tk2dSprite>();
		UIM.fasterBtn = fasterButton.GetComponent<BoxCollider>(); UIM.fasterSpr = fasterButton.GetComponent<tk2dSprite>();
		UIM.stepBackBtn = stepBackButton.GetComponent<BoxCollider>(); UIM.stepBackSpr = stepBackButton.GetComponent<tk2dSprite>();
		UIM.hintsGameText = Text(hintButton.transform, "HintCount", 0, -0.9f);
		LcM.UI_Restart = Text(restartButton.transform, "RestartLabel");
		LcM.UI_Faster = Text(fasterButton.transform, "FasterLabel");
		LcM.UI_Undo = Text(stepBackButton.transform, "UndoLabel");
		UIM.startPlayingText = Obj("StartPlayingText", ui).transform;
		LcM.UI_StartPlaying = UIM.startPlayingText.gameObject.AddComponent<TextMeshPro>();
		UIM.pathCompleteText = Obj("PathCompleteText", ui).transform;
		LcM.UI_PathComplete = UIM.pathCompleteText.gameObject.AddComponent<TextMeshPro>();

		// Won / lost panel.
		UIM.gameWonBackground = Panel(ui, "WonBackground", -5);
		UIM.gameWon = Obj("WonPanel", ui, 0, 0, -6).transform;
		Transform won = UIM.gameWon;
		UIM.wonPanelHeader = Text(won, "WonHeader", 0, 4);
		LcM.UI_HeaderWonLost = UIM.wonPanelHeader;
		UIM.solvedInText = Text(won, "SolvedIn", 0, 3);
		LcM.UI_SolvedInMoves = UIM.solvedInText;
		UIM.targetBestText = Text(won, "TargetBest", 0, 2);
		LcM.UI_TargetBestHint = UIM.targetBestText;
		UIM.wonMrkvas = Enumerable.Range(0, 3).Select(i =>
		{
			CompleteMrkva c = Add<CompleteMrkva>(won, "WonCarrot" + (i + 1), -2 + 2 * i, 0.5f);
			c.ps = c.gameObject.AddComponent<ParticleSystem>();
			return c;
		}).ToArray();
		GameObject levels = Button(won, "WonLevels", -2, -2, BM.WinLevels, -6);
		GameObject homeButton = Button(won, "WonHome", 2, -2, BM.WinHome, -6);
		GameObject replay = Button(won, "WonRestart", -2, -3.5f, BM.GameRestart, -6);
		GameObject next = Button(won, "WonNext", 2, -3.5f, BM.WinNext, -6);
		// Shares the (2, -2) spot with WonHome.
		GameObject wonHint = Button(won, "WonHint", 2, -2, BM.GameHint, -6);
		UIM.levels = levels.GetComponent<BoxCollider>(); UIM.levelsSpr = levels.GetComponent<tk2dSprite>();
		UIM.home = homeButton.GetComponent<BoxCollider>(); UIM.homeSpr = homeButton.GetComponent<tk2dSprite>();
		UIM.restart = replay.GetComponent<BoxCollider>(); UIM.restartSpr = replay.GetComponent<tk2dSprite>();
		UIM.next = next.GetComponent<BoxCollider>(); UIM.nextSpr = next.GetComponent<tk2dSprite>();
		UIM.hintsWonPanel = wonHint.GetComponent<BoxCollider>();
		UIM.hintsTextWonPanel = Text(wonHint.transform, "WonHintCount");
		LcM.UI_Next = Text(next.transform, "NextLabel");
		LcM.UI_Replay = Text(replay.transform, "ReplayLabel");
		TextMeshPro levelsLabel = Text(levels.transform, "LevelsLabel");

		// Pause panel.
		UIM.pauseGameBackground = Panel(ui, "PauseBackground", -7);
		UIM.pauseGame = Obj("PausePanel", ui, 0, 0, -7.5f).transform;
		LcM.UI_GamePaused = Text(UIM.pauseGame, "PausedText", 0, 3);
		LcM.UI_Resume = Text(Button(UIM.pauseGame, "Resume", 0, 1, BM.PauseUnpause, -8).transform, "ResumeLabel");
		TextMeshPro pauseLevels = Text(Button(UIM.pauseGame, "PauseLevels", 0, -0.5f, BM.WinLevels, -8).transform, "LevelsLabel");
		TextMeshPro pauseHome = Text(Button(UIM.pauseGame, "PauseHome", 0, -2, BM.WinHome, -8).transform, "HomeLabel");
		LcM.UI_PausedTexts = new[] { LcM.UI_Resume, pauseLevels, pauseHome };
		LcM.UI_Levels = new[] { levelsLabel, pauseLevels };
		LcM.UI_HomeBtn = homeLabels.Concat(new[] { infoHome, pauseHome, Text(homeButton.transform, "HomeLabel") }).ToArray();
		LcM.UI_Hint = new[] { Text(hintButton.transform, "HintLabel") };

		// Overlay, cursor and blockers.
		UIM.overlayImage = Blocker("Overlay", -10).GetComponent<BoxCollider>();
		UIM.cursor = Add<tk2dSprite>(null, "Cursor", 0, 0, -11).gameObject;
		UIM.buttonsBlocker = Blocker("ButtonsBlocker", -9);
		GM.panelBlockingButtons = Blocker("PanelBlockingButtons", -9);
		// It starts hidden, unlike the other blockers.
		GM.panelBlockingButtons.SetActive(false);

		BuildBoard(GFM, GM, board, spline);
	}

	static LockUnlocking Lock(Transform parent, string name)
	{
		LockUnlocking lockUnlocking = Obj(name, parent, -3, 0, -0.2f).AddComponent<LockUnlocking>();
		lockUnlocking.locked = Obj(name + "Locked", lockUnlocking.transform);
		lockUnlocking.lockedLock = Obj(name + "Padlock", lockUnlocking.locked.transform);
		lockUnlocking.lockedLockSprite = lockUnlocking.lockedLock.AddComponent<tk2dSprite>();
		lockUnlocking.lockedText = Text(lockUnlocking.locked.transform, name + "Text");
		lockUnlocking.unlocked = Obj(name + "Unlocked", lockUnlocking.transform);
		// Only the locked state shows at first.
		lockUnlocking.unlocked.SetActive(false);
		return lockUnlocking;
	}

	/// <summary>A scrollable list of 60 rows of four level buttons, each joined to LevelsLoadLevel.</summary>
	static tk2dUIScrollableArea LevelList(Transform menu, string mode, int modeId, ButtonsManager BM, out Row[] rows)
	{
		tk2dUIScrollableArea area = Add<tk2dUIScrollableArea>(menu, mode + "Levels", -5, 6.7f, -0.1f);
		// Relative to the area's origin at (-5, 6.7), this box spans x -5 to 5 and y about 6.45
		// down to -6.05. Its z of 0.01 puts it just behind the level buttons at -0.5.
		BoxCollider areaBox = Box(area.gameObject, 10, 12.5f);
		areaBox.center = new Vector3(5, -6.5f, 0.01f);
		area.contentContainer = Obj(mode + "Content", area.transform).transform;
		// 60 rows at 2.5 units each make 150 units of content.
		area.ContentLength = 60 * 2.5f;
		rows = new Row[60];
		for (int r = 0; r < 60; r++)
		{
			// Rows step down 2.5 units from -1.5, so row 1 is at -1.5 and row 60 is at -149.
			Row row = Add<Row>(area.contentContainer, mode + "Row" + (r + 1), 0, -1.5f - r * 2.5f);
			row.fourButtonsInRow = new LevelSelectionButton[4];
			for (int b = 0; b < 4; b++)
			{
				// Levels are numbered across rows: row index 2, slot 3 is level 12. Slots 1.25 + b
				// × 2.5 centre the four buttons in the area's 10-unit width.
				GameObject go = Obj(mode + "Level" + (r * 4 + b + 1), row.transform, 1.25f + b * 2.5f, 0, -0.5f);
				LevelSelectionButton button = go.AddComponent<LevelSelectionButton>();
				button.mode = modeId;
				button.buttonSprite = go.AddComponent<tk2dSprite>();
				button.levelName = go.AddComponent<TextMeshPro>();
				button.col = Box(go, 2.2f, 2.2f);
				go.AddComponent<tk2dUIItem>().OnClickUIItem += BM.LevelsLoadLevel;
				button.mrkvas = Obj("Carrots", go.transform, 0, -0.8f);
				// All three carrot sprites are on the one Carrots object.
				button.eachMrkva = new[] { button.mrkvas.AddComponent<tk2dSprite>(), button.mrkvas.AddComponent<tk2dSprite>(), button.mrkvas.AddComponent<tk2dSprite>() };
				button.lockSprite = Obj("Lock", go.transform);
				button.lockedFont = new Material { name = "locked" };
				button.unlockedFont = new Material { name = "unlocked" };
				row.fourButtonsInRow[b] = button;
			}
			rows[r] = row;
		}
		return area;
	}

	/// <summary>A board tile with its collider, four spline points and, on pooled tiles, a carrot.</summary>
	static Tiles Tile(Transform board, string name, string tag, int id, bool carrot)
	{
		GameObject go = Obj(name, board);
		go.tag = tag;
		go.AddComponent<tk2dSprite>();
		// The collider matches the 2.05 by 1.85 cell spacing, so neighbouring tiles touch without
		// overlapping.
		go.AddComponent<BoxCollider2D>().size = new Vector2(2.05f, 1.85f);
		Tiles tile = go.AddComponent<Tiles>();
		tile.id = id;
		for (int i = 0; i < 4; i++)
			tile.forSpline[i] = Obj("Point" + i, go.transform).transform;
		if (carrot)
		{
			GameObject c = Obj("Carrot", go.transform, 0, 0, -0.2f);
			c.tag = "mrkva";
			CircleCollider2D circle = c.AddComponent<CircleCollider2D>();
			circle.isTrigger = true;
			circle.radius = 0.3f;
			Mrkva m = c.AddComponent<Mrkva>();
			m.mrkva = Add<tk2dSprite>(c.transform, "CarrotSprite").transform;
			m.mrkvaShadow = Add<tk2dSprite>(c.transform, "CarrotShadow").transform;
			tile.mrkvaObject = c;
		}
		return tile;
	}

	/// <summary>
	/// Each kind gets 14 tiles, all with a carrot, named after the tag with 1 to 14 appended.
	/// </summary>
	static List<GameObject> Pool(Transform board, string tag, int id) =>
		Enumerable.Range(1, 14).Select(i => Tile(board, tag + i, tag, id, true).gameObject).ToList();

	static void BuildBoard(GameFlowManager GFM, GameManager GM, Transform board, BezierSpline spline)
	{
		// Start and end carry no carrot. Their ids 2 and 3 match the S and E of the board
		// printout, as the pools' 1, 4 and 5 match block, straight and corner.
		GM.start = Tile(board, "Start", "start", 2, false).gameObject;
		GM.end = Tile(board, "End", "end", 3, false).gameObject;
		GM.target = Add<TargetScript>(GM.end.transform, "Target", 0, 0, -0.3f);
		GM.target.mainSprite = Add<tk2dSprite>(GM.target.transform, "TargetSprite").transform;
		GM.target.shadow = Add<tk2dSprite>(GM.target.transform, "TargetShadow").transform;
		CircleCollider2D targetCollider = GM.target.gameObject.AddComponent<CircleCollider2D>();
		targetCollider.isTrigger = true;
		targetCollider.radius = 0.3f;

		GM.empty = Add<Emptys>(board, "Emptys");
		GM.empty.dispenserParent = board.gameObject;
		GM.empty.emptyTiles = Pool(board, "empty", 1);
		GM.straight = Add<Straights>(board, "Straights");
		GM.straight.dispenserParent = board.gameObject;
		GM.straight.straightTiles = Pool(board, "straight", 4);
		GM.corner = Add<Corners>(board, "Corners");
		GM.corner.dispenserParent = board.gameObject;
		GM.corner.cornerTiles = Pool(board, "corner", 5);
		GM.leknos = Add<Waterlily>(board, "Lilies");
		// 15 lilies at z 0.5, behind the tiles.
		GM.leknos.leknos = Enumerable.Range(1, 15).Select(i => Add<tk2dSprite>(board, "Lily" + i, 0, 0, 0.5f).gameObject).ToArray();
		// The selector is at -0.1 and the hand at -1, both in front of the tiles.
		GM.selector = Add<tk2dSprite>(board, "Selector", 0, 0, -0.1f).gameObject;
		GM.hand = Add<tk2dSprite>(board, "Hand", 0, 0, -1).gameObject;

		// The rabbit: a small trigger circle for the path, and the carrot eater's box.
		GameObject rabbit = Obj("Rabbit", board, 0, 0, -0.5f);
		GM.bunny = rabbit;
		Bunny bunny = rabbit.AddComponent<Bunny>();
		GM.bunnyScript = bunny;
		bunny.GFM = GFM;
		bunny.spline = spline;
		bunny.touchingTiles = new List<Tiles>();
		rabbit.AddComponent<tk2dSprite>();
		bunny.bunnySprite = rabbit.AddComponent<tk2dSpriteAnimator>();
		foreach (string clip in new[] { "BunnyUp", "BunnyDown", "BunnySide" })
		{
			bunny.bunnySprite.library.Add(new tk2dSpriteAnimationClip { name = clip, frames = 4, fps = 8, loop = true });
			bunny.bunnySprite.library.Add(new tk2dSpriteAnimationClip { name = clip + "Eat", frames = 4, fps = 12 });
		}
		bunny.bunnySprite.library.Add(new tk2dSpriteAnimationClip { name = "BunnyExplode", frames = 6, fps = 15 });
		CircleCollider2D body = rabbit.AddComponent<CircleCollider2D>();
		body.isTrigger = true;
		// The radius of 0.2 is small beside a 2.05 by 1.85 cell, so the rabbit touches little
		// beyond the tile under its centre.
		body.radius = 0.2f;
		bunny.bunnyShadow = Add<tk2dSprite>(rabbit.transform, "RabbitShadow");
		bunny.timeText = Text(rabbit.transform, "Countdown", 0, 1);
		bunny.bunnyText = Text(rabbit.transform, "Speech", 1, 1.5f).transform;
		MrkvaEater eater = Add<MrkvaEater>(rabbit.transform, "CarrotEater");
		eater.zajko = bunny;
		BoxCollider2D mouth = eater.gameObject.AddComponent<BoxCollider2D>();
		mouth.isTrigger = true;
		mouth.size = new Vector2(0.5f, 0.5f);
	}
}
