using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Coordinates startup loading, save updates after a level, restarts, hints and Escape handling
/// across all managers.
/// </summary>
public class GameFlowManager : MonoBehaviour {

	[Header ("Basic managers")]
	public LevelManager LM;
	public HintsManager HM;
	public UIManager UIM;
	public GameManager GM;
	public LocalizationManager LcM;
	public ResolutionManager RM;
	public AudioManager AM;
	public SwipeManager SM;

	[Header ("Level managers")]
	public LoadedLevelManager LLM;
	public ClassicLevelManager CLM;
	public YummyLevelManager YLM;
	public MovingLevelManager MLM;
	public ClassicScrollScript CSS;
	public YummyScrollScript YSS;
	public MovingScrollScript MSS;

	public GameObject splashScreen;
	public GameObject gameParent;

	//Mechanism für Star- und Movingmoduslevelfreischaltung:
	//Hinweis: Wenn das Level geschafft wird steigt das Totalstarscount auf den neuen Stand an, im nachhinein wird dann das Star
	//bzw. Movinglevel freigeschaltet. --- In der LM.CheckLocksAndBadges-Methode wird geprüft ob das Level genug Sterne bekommen hat
	//danach wird die eigne Leveln. CheckLockandBadge-Methode ausgeführt, die selbst entscheidet ob es nach dem die GFMLockandBadge-
	//Methode fertig ist ausgeführt wird oder direkt
	public int starsForClassicMode;
	public int starsForMovingMode;
	public int totalStars;

	public bool completedClassicLevels;
	public bool completedStarLevels;
	public bool completedMovingLevels;
	public bool unlockClassicMode;
	public bool unlockMovingMode;

	public bool revertMoveInMovingMode;

	public bool gameStarted;

	int version;

	[Header ("Other stuff")]
	public bool allSounds = true;
	public bool music = true;
	public bool sounds = true;

	string allSoundsKey = "allSounds";
	string musicKey = "music";
	string soundsKey = "sounds";
	string languageKey = "language";
	string firstRunKey = "firstRun";

	void Start () {
		Application.targetFrameRate = 60;
		
		//Splash and gameParent activation and loading the game
		splashScreen.SetActive (true);
		gameStarted = false;
		gameParent.SetActive (true);
		// Both coroutines run side by side. The splash fade waits until Initialization sets
		// gameStarted.
		StartCoroutine (Initialization ());
		StartCoroutine (SplashHideAfterGameLoading ());
	}

	public void LoadLevel (LevelSelectionButton btn) {
		UIM.HideMenus ();
		UIM.TriggerGame ();
		GM.InitiateLevel (btn.mode, btn.id);
		StartCoroutine (UIM.AnimGoOrComplCoroutine (true));
	}

	//The main initalization of the game where everything is loaded
	IEnumerator Initialization () {
		// This runs before anything else is loaded, because it rewrites the key at once. Only this
		// call sees true for a given version.
		bool firstRun = CheckFirstRun ();

		//Resolution check, destroys the stretched out camera setting the original pixel-perfect resolution in processing time
		yield return StartCoroutine (RM.CheckResolution ());
		LcM.Init ();					//1) check how much languages are avaliable, add them to the list and empty the localization strings

		CheckIfSoundExists (); //Check if sound file is correct, if not add 1 (on) to all sounds settings
		if (!CheckIfLanguageExists ()) { //Check if the language is saved, if not create it and show the language menu
			LcM.FirstStart ();
		} else {
			LoadLanguage (); //Load the localization (skip if it's a first run) and set it up into the current language
							//2) imports the localization csv with all the translations for the current language into the
							//appropriate strings (static strings 1st, dynamic 2nd)
		} //Check if the language is set, create a standard (english = 1) one if it's the first run

		// On a first run the level and hint files are copied into persistent storage before being
		// read. LoadLevels throws if the file is absent.
		if (firstRun) { //Loading serialized binary strings from a text file (it's only serialized to save space) - contains all the levels in the game at first run
			yield return StartCoroutine (LM.FirstStart ());		   //3) copy levels string file
			LM.LoadLevels (); //4) After copying the file, this initializes everything into the appropriate lists
			yield return StartCoroutine (HM.FirstStart ());		   //copy hints and credits text file
			HM.LoadHints ();
		} else {
			LM.LoadLevels (); //4) After copying the file, this initializes everything into the appropriate lists
			HM.LoadHints ();
		}

		//Save file creation and loading and all the changes to the Classic, Star and Moving levels' menu (also languages)
		yield return StartCoroutine (SaveManager.CreateSaveFile ());//5) Check if save file exists, if not create one from the created lists
		// On a first run, loading also recomputes the star totals from the per-level entries.
		yield return StartCoroutine (SaveManager.LoadSaveFile (firstRun)); //6) If it exists load it into the variables

		Save temp = SaveManager.ReturnSaveFile (); //7) if it's first run set all classic to be unlocked, star to have just first unlocked and moving to be unlocked

		HM.currentHintCount = temp.numberOfHints;
		HM.timeFromStart = temp.hintsTimer;

		LoadSoundStates (); //Load the sound states (Music, Soundfx)
		// Not yielded, so the hints timer keeps running for the rest of the session.
		StartCoroutine (HM.HintsTimer ());

		//8) Recalculate everything and refresh the menu
		yield return StartCoroutine (ReloadLevelMenus ());

		yield return StartCoroutine (AM.InitializeSoundsAndMusic ());

		// Set last, so the splash only fades once menus and audio are ready.
		gameStarted = true;

		Debug.Log ("Game fully loaded, time from start: " + Time.realtimeSinceStartup);
	}

	bool CheckFirstRun () {
		// PlayerPrefs persists between sessions, so this is true only once per stored version.
		if (!PlayerPrefs.HasKey (firstRunKey)) {
			PlayerPrefs.SetInt (firstRunKey, version);
			return true;
		} else if (PlayerPrefs.GetInt (firstRunKey) < version) {
			PlayerPrefs.SetInt (firstRunKey, version);
			return true;
		} else
			return false;
	}

	IEnumerator SplashHideAfterGameLoading () {
		while (!gameStarted)
			yield return null;
		float t = 0;
		// Alpha drops by twice the frame time, so the sprite is clear after about 0.5 s. The loop
		// itself runs for 1 s.
		while (t < 1) {
			float delta = Time.deltaTime;
			splashScreen.GetComponent<tk2dSprite> ().color -= new Color (0f, 0f, 0f, delta * 2.0f);
			t += delta;
			yield return null;
		}
		splashScreen.SetActive (false);
		yield return StartCoroutine (UIM.ShowLogoAndButtonsInMainMenu ());
	}

	public IEnumerator ReloadLevelMenus () {
		Save tempSave = SaveManager.ReturnSaveFile ();
		//Load checks for all levels obtained from saved datafile
		LoadAndCheckYummyLevels (tempSave);
		LoadAndCheckClassicLevels (tempSave);
		LoadAndCheckMovingLevels (tempSave);

		SaveOnlySound ();

		HM.currentHintCount = tempSave.numberOfHints;
		// The hint count flows from the save into HM, while the timer flows from HM into the save.
		tempSave.hintsTimer = HM.timeFromStart;

		// Locks are checked a frame later, after the menus above have been refreshed.
		yield return new WaitForEndOfFrame ();
		CheckLocksAndBadges (); //Only work with two variables, the locks and badges
		yield return null;

		SaveManager.SaveSaveFile (tempSave);
	}

	void LoadSoundStates () {
		if (PlayerPrefs.GetInt (allSoundsKey) == 1) {
			allSounds = true;
		} else {
			allSounds = false;
		}
		if (PlayerPrefs.GetInt (musicKey) == 1) {
			music = true;
		} else {
			music = false;
		}
		if (PlayerPrefs.GetInt (soundsKey) == 1) {
			sounds = true;
		} else {
			sounds = false;
		}
		UIM.ReloadSoundStates ();
	}

	//First time game opening settings
	void CheckIfSoundExists () {
		if (!PlayerPrefs.HasKey (allSoundsKey)) {
			PlayerPrefs.SetInt (allSoundsKey, 1);
		}
		if (!PlayerPrefs.HasKey (musicKey)) {
			PlayerPrefs.SetInt (musicKey, 1);
		}
		if (!PlayerPrefs.HasKey (soundsKey)) {
			PlayerPrefs.SetInt (soundsKey, 1);
		}
	}

	//Save sound settings only whenever it's changed by the user
	public void SaveOnlySound () {
		if (allSounds) {
			PlayerPrefs.SetInt (allSoundsKey, 1);
		} else {
			PlayerPrefs.SetInt (allSoundsKey, 0);
		}
		if (music) {
			PlayerPrefs.SetInt (musicKey, 1);
		} else {
			PlayerPrefs.SetInt (musicKey, 0);
		}
		if (sounds) {
			PlayerPrefs.SetInt (soundsKey, 1);
		} else {
			PlayerPrefs.SetInt (soundsKey, 0);
		}
		PlayerPrefs.Save ();
	}

	void LoadLanguage () { //Saving and loading languages
		LcM.ChangeLanguageTo (PlayerPrefs.GetInt (languageKey));
	}

	public void SaveOnlyLanguage (int language) {
		PlayerPrefs.SetInt (languageKey, language);
	}

	//Load language state -> if it's first run it creates the proper key for language
	bool CheckIfLanguageExists () {
		if (!PlayerPrefs.HasKey (languageKey)) {
			PlayerPrefs.SetInt (languageKey, 1);
			return false;
		}
		return true;
	}

	//Completely only loads determined classic levels in the LevelIndex class with all LevelIndeces
	void LoadAndCheckClassicLevels (Save tempSave) {
		int tempCount = LevelManager.classicLevelsList.Count;
		CLM.totalClassicLevels = tempCount;
		CLM.totalClassicMrkvas = tempSave.totalClassicMrkvas;
		CLM.nextClassicLevel = tempSave.nextClassicLevel;

		CLM.SetLevels (tempSave.classicLevelsSave); //send mrkvas and lock states to the menu
		CLM.Init ();
		CLM.Refresh ();

		// Complete means three stars on every level. For example, 20 levels need 60.
		if (tempCount * 3 == CLM.totalClassicMrkvas) {
			completedClassicLevels = true;
		}

		CSS.SetAreaToLatestUnlockedLevel (CLM.nextClassicLevel);
	}

	void LoadAndCheckYummyLevels (Save tempSave) {
		int tempCount = LevelManager.yummyLevelsList.Count;
		YLM.totalYummyLevels = tempCount;
		YLM.totalYummyMrkvas = tempSave.totalYummyMrkvas;
		YLM.nextYummyLevel = tempSave.nextStarLevel;

		YLM.SetLevels (tempSave.yummyLevelsSave);
		YLM.Init ();
		YLM.Refresh ();

		if (tempCount * 3 == YLM.totalYummyMrkvas) {
			completedStarLevels = true;
		}

		YSS.SetAreaToLatestUnlockedLevel (YLM.nextYummyLevel);
	}

	void LoadAndCheckMovingLevels (Save tempSave) {
		int tempCount = LevelManager.movingLevelsList.Count;
		MLM.totalMovingLevels = tempCount;
		MLM.totalMovingMrkvas = tempSave.totalMovingMrkvas;
		MLM.nextMovingLevel = tempSave.nextMovingLevel;

		MLM.SetLevels (tempSave.movingLevelsSave);
		MLM.Init ();
		MLM.Refresh ();

		if (tempCount * 3 == MLM.totalMovingMrkvas) {
			completedMovingLevels = true;
		}

		MSS.SetAreaToLatestUnlockedLevel (MLM.nextMovingLevel);
	}

	void CheckLocksAndBadges () { //Badges for each Mode level would override the unlock check of the next Mode
		// Both managers get the same sum over all three modes; only the requirement differs.
		CLM.totalMrkvas = CLM.totalClassicMrkvas + YLM.totalYummyMrkvas + MLM.totalMovingMrkvas;
		CLM.requiredMrkvas = starsForClassicMode; //totalClassicMrkvas before incrasing to totalMrkvas
		CLM.CheckLockAndBadge ();
		MLM.totalMrkvas = CLM.totalClassicMrkvas + YLM.totalYummyMrkvas + MLM.totalMovingMrkvas;
		MLM.requiredMrkvas = starsForMovingMode; //totalMovingMrkvas
		MLM.CheckLockAndBadge ();

		//Small check for the Star modus to always unlock
		YLM.Refresh ();
	}

	public void ShowLevelsMenu () { //Calls the correct menu for clicking on the back (andoird back button implemented)
		// gameWon sitting at the local origin means the win panel is on screen.
		if (UIM.gameWon.localPosition == Vector3.zero) {
			StartCoroutine (UIM.HideGameWon ());
		}
		if (GM.enabledHint) {
			GM.enabledHint = false;
		}
		// The menu index is the mode type plus one. Index 0 is the menu that Escape returns to
		// from the mode menus.
		UIM.ShowMenu (GM.typeOfThisLevel + 1);
		UIM.TriggerGame ();
	}

	public void Restart () {
		StartCoroutine (RestartLevel ());
	}

	public void ShowHint () { //When hint mode is enabled the game is highlighted with red hexes what you can solve
		//and it saves the hints state so you can make modes but don't get penalized
		if (!GM.enabledHint) {
			// Level ID 0 always allows a hint and never consumes one.
			if (HM.currentHintCount > 0 || GM.thisLevelID == 0) {
				LLM.timeToStart = 0;
				GM.enabledHint = true;			//If it's the first tutorial level the game doesn't save 
												//the infinite hints count
				if (GM.thisLevelID != 0) {		//If it's a tutorial level don't save hints nor save the mode
					HM.currentHintCount--;		//decrease the local hint count
					SaveHintsCount ();			//always when going out of the game save the time to save against cheating
					StartCoroutine (Hint ());
				} else {
					StartCoroutine (GM.PositionHintObjects ());
				}
			}
		}
	}

	IEnumerator Hint () {
		UIM.EnableDisablingOverlay (true);
		// The level is rebuilt first, so hint objects are placed on a fresh board. The buttons are
		// greyed only after the restart has finished.
		yield return StartCoroutine (RestartLevel ());
		UIM.hintsGameBtn.enabled = false;
		UIM.hintsGameSpr.color = Color.gray;
		UIM.restartGameBtn.enabled = false;
		UIM.restartGameSpr.color = Color.gray;
		UIM.stepBackBtn.enabled = false;
		UIM.stepBackSpr.color = Color.gray;

		StartCoroutine (GM.PositionHintObjects ());
		UIM.EnableDisablingOverlay (false);
	}


	IEnumerator RestartLevel () {
		// The end-of-frame waits let each step settle before the next: stop, then destroy, then
		// create.
		GM.StopPlaying ();
		yield return new WaitForEndOfFrame ();
		LLM.DestroyLevel ();
		yield return new WaitForEndOfFrame ();
		// Types 0, 1 and 2 are classic, yummy and moving. Any other value rebuilds nothing.
		switch (GM.typeOfThisLevel)
		{
			case 0:
				LLM.CreateClassicLevel ();
				break;
			case 1:
				LLM.CreateYummyLevel ();
				break;
			case 2:
				LLM.CreateMovingLevel ();
				break;
		}
		GM.RestartLevel ();
		yield return new WaitForEndOfFrame ();
		if (UIM.gameWon.localPosition == Vector3.zero) {
			yield return StartCoroutine (UIM.HideGameWon ());
		}
		yield return StartCoroutine (UIM.AnimGoOrComplCoroutine (true));
	}

	public IEnumerator SaveClassic () {
		Save temporarySave = SaveManager.ReturnSaveFile ();
		int thisLevelID = GM.thisLevelID;
		int tempMoves = GM.movesHistory.Count;
		// The previous stars are read before any overwrite, so the mode total can be corrected by
		// the difference. For example, 2 before and 3 after adds 1.
		int previousStarsOnThisLevel = temporarySave.classicLevelsSave [GM.thisLevelID].mrkvas;
		// Zero moves means the level was never finished. In this mode, stars are replaced only
		// together with an equal or better move count.
		if (temporarySave.classicLevelsSave [thisLevelID].moves == 0 ||
			temporarySave.classicLevelsSave [thisLevelID].moves >= tempMoves) //these two coroutine are clunky but
		{                                                    //i'll leave them because they are clear
			temporarySave.classicLevelsSave [thisLevelID].moves = tempMoves;
			temporarySave.classicLevelsSave [thisLevelID].mrkvas = GM.collectedStars;
		}
		temporarySave.totalClassicMrkvas -= previousStarsOnThisLevel;
		temporarySave.totalClassicMrkvas += temporarySave.classicLevelsSave [GM.thisLevelID].mrkvas;
		yield return null;
		// The last level only checks for full completion. Any other level unlocks the next index
		// and stores it one-based: finishing ID 4 unlocks index 5 and stores 6.
		if (temporarySave.classicLevelsSave.Count == thisLevelID + 1) {
			if (temporarySave.totalClassicMrkvas == temporarySave.classicLevelsSave.Count * 3) {
				completedClassicLevels = true;
			}
		} else if (temporarySave.classicLevelsSave [thisLevelID + 1].locked == 1) {
			temporarySave.classicLevelsSave [thisLevelID + 1].locked = 0;
			temporarySave.nextClassicLevel = thisLevelID + 2;
		}
		yield return null;
		LLM.bestMoves = temporarySave.classicLevelsSave [thisLevelID].moves;
		temporarySave.numberOfHints = HM.currentHintCount;
		temporarySave.hintsTimer = HM.timeFromStart;
		SaveManager.SaveSaveFile (temporarySave);
	}

	public IEnumerator SaveStar () {
		Save temporarySave = SaveManager.ReturnSaveFile ();
		int thisLevelID = GM.thisLevelID;
		int tempMoves = GM.movesHistory.Count;
		int previousStarsOnThisLevel = temporarySave.yummyLevelsSave [GM.thisLevelID].mrkvas;
		if (temporarySave.yummyLevelsSave [thisLevelID].moves == 0 ||
			temporarySave.yummyLevelsSave [thisLevelID].moves >= tempMoves) {
			temporarySave.yummyLevelsSave [thisLevelID].moves = tempMoves;
		}
		// Here stars are kept at their best value independently of the move count.
		if (temporarySave.yummyLevelsSave [thisLevelID].mrkvas <= GM.collectedStars) {
			temporarySave.yummyLevelsSave [thisLevelID].mrkvas = GM.collectedStars;
		}
		temporarySave.totalYummyMrkvas -= previousStarsOnThisLevel;
		temporarySave.totalYummyMrkvas += temporarySave.yummyLevelsSave [thisLevelID].mrkvas;
		yield return null;
		if (temporarySave.yummyLevelsSave.Count == thisLevelID + 1) {
			if (temporarySave.totalYummyMrkvas == temporarySave.yummyLevelsSave.Count * 3) {
				completedStarLevels = true;
			}
		} else if (temporarySave.yummyLevelsSave [thisLevelID + 1].locked == 1) {
			temporarySave.yummyLevelsSave [thisLevelID + 1].locked = 0;
			temporarySave.nextStarLevel = thisLevelID + 2;
		}
		yield return null;
		LLM.bestMoves = temporarySave.yummyLevelsSave [thisLevelID].moves;
		temporarySave.numberOfHints = HM.currentHintCount;
		temporarySave.hintsTimer = HM.timeFromStart;
		SaveManager.SaveSaveFile (temporarySave);
	}

	public IEnumerator SaveMoving () {
		Save temporarySave = SaveManager.ReturnSaveFile ();
		int thisLevelID = GM.thisLevelID;
		int tempMoves = GM.movesHistory.Count;
		int previousStarsOnThisLevel = temporarySave.movingLevelsSave [thisLevelID].mrkvas;
		if (temporarySave.movingLevelsSave [thisLevelID].moves == 0 ||
			temporarySave.movingLevelsSave [thisLevelID].moves >= tempMoves) {
			temporarySave.movingLevelsSave [thisLevelID].moves = tempMoves;
			temporarySave.movingLevelsSave [thisLevelID].mrkvas = GM.collectedStars;
		}
		temporarySave.totalMovingMrkvas -= previousStarsOnThisLevel;
		temporarySave.totalMovingMrkvas += temporarySave.movingLevelsSave [thisLevelID].mrkvas;
		yield return null;
		if (temporarySave.movingLevelsSave.Count == thisLevelID + 1) {
			if (temporarySave.totalMovingMrkvas == temporarySave.movingLevelsSave.Count * 3) {
				completedMovingLevels = true;
			}
		} else if (temporarySave.movingLevelsSave [thisLevelID + 1].locked == 1) {
			temporarySave.movingLevelsSave [thisLevelID + 1].locked = 0;
			temporarySave.nextMovingLevel = thisLevelID + 2;
		}
		yield return null;
		LLM.bestMoves = temporarySave.movingLevelsSave [thisLevelID].moves;
		temporarySave.numberOfHints = HM.currentHintCount;
		temporarySave.hintsTimer = HM.timeFromStart;
		SaveManager.SaveSaveFile (temporarySave);
	}

	public void SaveHintsCount () {
		Save temporarySave = SaveManager.ReturnSaveFile ();
		temporarySave.numberOfHints = HM.currentHintCount;
		temporarySave.hintsTimer = HM.timeFromStart;
		SaveManager.SaveSaveFile (temporarySave);
	}

	public void LoadNextLevel () {
		StartCoroutine (LoadNext ());
	}

	IEnumerator LoadNext () {
		GM.StopPlaying ();
		yield return new WaitForEndOfFrame ();
		LLM.DestroyLevel ();
		yield return new WaitForEndOfFrame ();
		yield return StartCoroutine (UIM.HideGameWon ());
		// This is the same one-based value that the save routines store as the next level.
		GM.InitiateLevel (GM.typeOfThisLevel, GM.thisLevelID + 2);
		yield return new WaitForEndOfFrame ();
		yield return StartCoroutine (UIM.AnimGoOrComplCoroutine (true));
	}

	public void PauseGame (bool pauseUnpause) {
		StartCoroutine (Pause (pauseUnpause));
		if (pauseUnpause) {
			Time.timeScale = 0.0f;
		} else {
			Time.timeScale = 1.0f;
		}
	}

	IEnumerator Pause (bool pauseUnpause) {
		yield return StartCoroutine (UIM.ShowHidePauseGame (pauseUnpause));
	}

	public void QuitButton (bool showHide) {
		StartCoroutine (UIM.ShowHideQuitGame (showHide));
	}

	public void ExitApplication () {
		// Only the hints timer is written on exit. Level progress is saved when a level ends.
		Save tempSave = SaveManager.ReturnSaveFile ();
		tempSave.hintsTimer = HM.timeFromStart;
		SaveManager.SaveSaveFile (tempSave);
		Application.Quit ();
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// A pause panel at the origin is showing, so Escape resumes.
			if (UIM.pauseGame.localPosition.x == 0 && UIM.pauseGame.localPosition.y == 0) {
				PauseGame (false);
			} else if (UIM.gameUI.activeInHierarchy && !UIM.overlayImage.gameObject.activeInHierarchy) {
				ShowLevelsMenu ();
			} else if (UIM.menuObjects [1].activeInHierarchy || UIM.menuObjects [2].activeInHierarchy ||
					   UIM.menuObjects [3].activeInHierarchy || UIM.menuObjects [4].activeInHierarchy ||
					   UIM.menuObjects [5].activeInHierarchy) {
				UIM.ShowMenu (0);
			} else if (!(UIM.quitScreen.localPosition.x == 0 && UIM.quitScreen.localPosition.y == 0)) {
				if (UIM.menuObjects [0].activeInHierarchy && UIM.quitScreen.localPosition.y == 21) {
					QuitButton (true);
				}
			} else

				QuitButton (false);
		}
	}
}
