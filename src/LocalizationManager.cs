/*
 * Loads translated text from the SmartLocalization LanguageManager into public string fields, then
 * copies it into TextMeshPro labels and sets per-language font sizes. Init must run first because
 * it caches the LanguageManager instance. FirstStart picks a language from the system language,
 * while ChangeLanguageTo is the settings path. ChangeLanguageTo also reloads the text and then
 * asks GFM.UIM to reload sound states. The same language IDs are used throughout: 1 en, 2 de, 3
 * es, 4 fr, 5 it, 6 pt-BR. GFM.SaveOnlyLanguage stores the chosen ID.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.SceneManagement;
using TMPro;

public class LocalizationManager : MonoBehaviour 
{
	/// <summary>
	/// Used to save the language ID and, after a settings change, to reach UIM for
	/// ReloadSoundStates.
	/// </summary>
	[Header("Manager")]
	public GameFlowManager GFM;

	//localization keys
	[Header("Common key strings")]
	public string YummyModeKey;
	/// <summary>
	/// Each field ending in Key holds a key passed to LangM.GetTextValue. ReloadAllStrings stores
	/// the result in the field of the same name without Key, so ClassicModeKey fills ClassicMode.
	/// </summary>
	public string ClassicModeKey;
	public string MovingModeKey;
	public string HomeBtnKey;
	public string NextKey;
	public string OnKey;
	public string OffKey;
	public string BackKey;

	//main menu
	[Header("Main menu key strings")]
	public string SettingsKey;
	public string InfoKey;
	public string QuitKey;
	public string InfoTextKey;
	public string MusicKey;
	public string SoundsKey;

	//ingame
	[Header("In-game key strings")]
	public string MoveKey;
	public string TargetKey;
	public string BestKey;
	public string LevelKey;
	public string RestartKey;
	public string HintKey;
	public string FasterKey;
	public string UndoKey;
	public string StartPlayingKey;
	public string PathCompleteKey;

	//game won
	[Header("Game won key strings")]
	public string LevelCompleteKey;
	public string SolvedInMovesKey;
	public string LevelsKey;
	public string ReplayKey;
	public string CollectedStarsKey;
	public string _completedKey;
	public string _movesKey;

	//game lost
	[Header("Game lost key strings")]
	public string GameLostKey;
	public string TryAgainKey;
	public string OrUseHintKey;

	//quit game & pause game
	[Header("Quit game & pause game key strings")]
	public string ReallyQuitKey;
	public string GamePausedKey;
	public string ResumeKey;

	//localized strings
	[Header("Common strings")]
	public string YummyMode;
	/// <summary>
	/// These values are overwritten on every ReloadAllStrings call, so anything typed here in the
	/// inspector is replaced once a language loads.
	/// </summary>
	public string ClassicMode;
	public string MovingMode;
	public string HomeBtn;
	public string Next;
	public string On;
	public string Off;
	public string Back;

	//main menu
	[Header("Main menu strings")]
	public string Settings;
	public string Info;
	public string Quit;
	public string InfoText;
	public string Music;
	public string Sounds;

	//ingame
	[Header("In-game strings")]
	public string Move;
	public string Target;
	public string Best;
	public string Level;
	public string Restart;
	public string Hint;
	public string Faster;
	public string Undo;
	public string StartPlaying;
	public string PathComplete;

	//game won
	[Header("Game won strings")]
	public string LevelComplete;
	public string SolvedInMoves;
	public string Levels;
	public string Replay;
	public string CollectedStars;
	public string _completed;
	public string _moves;

	//game lost
	[Header("Game lost strings")]
	public string GameLost;
	public string TryAgain;
	public string OrUseHint;

	//quit game & pause game
	[Header("Quit game & pause game strings")]
	public string ReallyQuit;
	public string GamePaused;
	public string Resume;

	/// <summary>
	/// Assigned only in Init, so Init must run before FirstStart or ChangeLanguageTo.
	/// </summary>
	private LanguageManager LangM;

	//ui elements
	[Header("UI elemetns")]
	[Header("Common UI")]
	public TextMeshPro UI_YummyMode;
	public TextMeshPro UI_ClassicMode;
	public TextMeshPro UI_MovingMode;
	/// <summary>
	/// Array fields let one string fill several labels. An empty array just skips its loop, but a
	/// null array or a null element throws in ReloadAllStrings.
	/// </summary>
	public TextMeshPro[] UI_YummyModeSmall;
	public TextMeshPro[] UI_ClassicModeSmall;
	public TextMeshPro[] UI_MovingModeSmall;
	public TextMeshPro[] UI_HomeBtn;
	public TextMeshPro UI_Next;
	/// <summary>
	/// ReloadAllStrings sets every element to the On text. In ChangeLanguageTo,
	/// GFM.UIM.ReloadSoundStates is called after that reload.
	/// </summary>
	public TextMeshPro[] UI_MusicSoundOnOff;
	public TextMeshPro UI_Back;

	//main menu
	[Header("Main menu UI")]
	public TextMeshPro[] UI_Settings;
	public TextMeshPro UI_Info;
	public TextMeshPro UI_Quit;
	public TextMeshPro UI_InfoText;
	public TextMeshPro UI_Music;
	public TextMeshPro UI_Sounds;

	//ingame
	[Header("In-game UI")]
	public TextMeshPro UI_Move;
	public TextMeshPro UI_Target;
	public TextMeshPro UI_Best;
	public TextMeshPro UI_Level;
	public TextMeshPro UI_Restart;
	public TextMeshPro[] UI_Hint;
	public TextMeshPro UI_Faster;
	public TextMeshPro UI_Undo;
	public TextMeshPro UI_StartPlaying;
	public TextMeshPro UI_PathComplete;

	//game won / lost
	[Header("Game won / lost UI")]
	public TextMeshPro UI_HeaderWonLost;
	public TextMeshPro UI_SolvedInMoves;
	public TextMeshPro UI_TargetBestHint;
	public TextMeshPro[] UI_Levels;
	public TextMeshPro UI_Replay;

	//quit game & pause game
	[Header("Quit game & pause game UI")]
	public TextMeshPro UI_ReallyQuit;
	public TextMeshPro UI_GamePaused;
	/// <summary>
	/// ChangeSizesOfTextFields reads indexes 0 to 2 here, so this array needs at least three
	/// elements. The three *ModeSmall arrays need at least two.
	/// </summary>
	public TextMeshPro[] UI_PausedTexts;
	public TextMeshPro UI_Resume;

	public void Init()
	{
		//get manager
		LangM = LanguageManager.Instance;
	}

	/// <summary>
	/// The language must be switched before ReloadAllStrings, because GetTextValue reads from the
	/// currently loaded culture. If the system language is "Unknown", nothing is switched, saved or
	/// resized, and the strings come from whatever culture LangM already holds.
	/// </summary>
	public void FirstStart() 
	{
		//set language
		SetLanguageOnStart();

		//reload strings
		ReloadAllStrings();
	}

	public void SetLanguageOnStart() //load in start of game
	{
		// The returned English name is matched literally against the case labels below, so
		// "German" selects de and ID 2.
		string systemLanguage = LangM.GetSystemLanguageEnglishName();

		Debug.Log("Detected language of system: " + systemLanguage);

		// The default branch leaves this at 0. That 0 is saved, and ChangeSizesOfTextFields has no
		// case for it, so the font sizes stay as they already are.
		int langID = 0;
		if (systemLanguage != "Unknown") {
			switch (systemLanguage) { //here you set supported sys languages
			case "English":
				LangM.ChangeLanguage("en");
				langID = 1;
				break;
			case "French":
				LangM.ChangeLanguage("fr");
				langID = 4;
				break;
			case "German":
				LangM.ChangeLanguage("de");
				langID = 2;
				break;
			case "Italian":
				LangM.ChangeLanguage("it");
				langID = 5;
				break;
			// Both the plain and the Brazilian Portuguese names map to pt-BR with ID 6.
			case "Portuguese":
				LangM.ChangeLanguage("pt-BR");
				langID = 6;
				break;
			case "Portuguese (Brazil)":
				LangM.ChangeLanguage("pt-BR");
				langID = 6;
				break;
			case "Spanish":
				LangM.ChangeLanguage("es");
				langID = 3;
				break;
			default:
				LangM.ChangeLanguage(LangM.defaultLanguage);
				break;
			}
			Debug.Log("Language set to " + LangM.CurrentlyLoadedCulture.englishName);

			// Saving and resizing happen only inside the branch for a known system language.
			GFM.SaveOnlyLanguage(langID);
			ChangeSizesOfTextFields(langID);
		}
	}

	/// <summary>
	/// For an ID outside 1 to 6, no language is changed and no size is set. The ID is still saved,
	/// and the strings are reloaded from the culture that is already loaded.
	/// </summary>
	public void ChangeLanguageTo(int langID) //load in settings only!
	{
		switch (langID) { //here sets locks for game languages
		case 1:
			LangM.ChangeLanguage("en");
			break;
		case 2:
			LangM.ChangeLanguage("de");
			break;
		case 3:
			LangM.ChangeLanguage("es");
			break;
		case 4:
			LangM.ChangeLanguage("fr");
			break;
		case 5:
			LangM.ChangeLanguage("it");
			break;
		case 6:
			LangM.ChangeLanguage("pt-BR");
			break;
		}
		GFM.SaveOnlyLanguage(langID);
		// CurrentlyLoadedCulture is read after the switch, so this logs the new language.
		Debug.Log("[*] Language set to " + LangM.CurrentlyLoadedCulture.englishName);

		ReloadAllStrings();

		// Resizing runs after the reload, so the new sizes apply to the newly written text.
		ChangeSizesOfTextFields(langID);
		GFM.UIM.ReloadSoundStates();
	}

	/// <summary>
	/// Works in two passes: first every key is looked up into its string field, then the label
	/// fields are filled from those strings. There are no null checks, so every single label field
	/// must be assigned in the scene.
	/// </summary>
	private void ReloadAllStrings()
	{
		//1. Reload key strings
		YummyMode = LangM.GetTextValue(YummyModeKey);
		ClassicMode = LangM.GetTextValue(ClassicModeKey);
		MovingMode = LangM.GetTextValue(MovingModeKey);
		HomeBtn = LangM.GetTextValue(HomeBtnKey);
		Next = LangM.GetTextValue(NextKey);
		On = LangM.GetTextValue(OnKey);
		Off = LangM.GetTextValue(OffKey);
		Back = LangM.GetTextValue(BackKey);

		Settings = LangM.GetTextValue(SettingsKey);
		Info = LangM.GetTextValue(InfoKey);
		Quit = LangM.GetTextValue(QuitKey);
		InfoText = LangM.GetTextValue(InfoTextKey);
		Music = LangM.GetTextValue(MusicKey);
		Sounds = LangM.GetTextValue(SoundsKey);

		Move = LangM.GetTextValue(MoveKey);
		Target = LangM.GetTextValue(TargetKey);
		Best = LangM.GetTextValue(BestKey);
		Level = LangM.GetTextValue(LevelKey);
		Restart = LangM.GetTextValue(RestartKey);
		Hint = LangM.GetTextValue(HintKey);
		Faster = LangM.GetTextValue(FasterKey);
		Undo = LangM.GetTextValue(UndoKey);
		StartPlaying = LangM.GetTextValue(StartPlayingKey);
		PathComplete = LangM.GetTextValue(PathCompleteKey);
		LevelComplete = LangM.GetTextValue(LevelCompleteKey);
		SolvedInMoves = LangM.GetTextValue(SolvedInMovesKey);
		Levels = LangM.GetTextValue(LevelsKey);
		Replay = LangM.GetTextValue(ReplayKey);
		CollectedStars = LangM.GetTextValue(CollectedStarsKey);
		_completed = LangM.GetTextValue(_completedKey);
		_moves = LangM.GetTextValue(_movesKey);
		GameLost = LangM.GetTextValue(GameLostKey);
		TryAgain = LangM.GetTextValue(TryAgainKey);
		OrUseHint = LangM.GetTextValue(OrUseHintKey);
		ReallyQuit = LangM.GetTextValue(ReallyQuitKey);
		GamePaused = LangM.GetTextValue(GamePausedKey);
		Resume = LangM.GetTextValue(ResumeKey);

		//2. Reload text strings
		Debug.Log("....");
		// Each mode name goes to one large label and to every label in the matching *Small array.
		UI_YummyMode.text = YummyMode;
		UI_ClassicMode.text = ClassicMode;
		UI_MovingMode.text = MovingMode;

		for (int i=0; i<UI_YummyModeSmall.Length; i++) {
			UI_YummyModeSmall[i].text = YummyMode;
		}
		for (int i=0; i<UI_ClassicModeSmall.Length; i++) {
			UI_ClassicModeSmall[i].text = ClassicMode;
		}
		for (int i=0; i<UI_MovingModeSmall.Length; i++) {
			UI_MovingModeSmall[i].text = MovingMode;
		}
		for (int i=0; i<UI_HomeBtn.Length; i++) {
			UI_HomeBtn[i].text = HomeBtn;
		}

		UI_Next.text = Next;

		for (int i=0; i<UI_MusicSoundOnOff.Length; i++) {
			UI_MusicSoundOnOff[i].text = On;
		}

		UI_Back.text = Back;

		//main menu 
		for (int i=0; i<UI_Settings.Length; i++) {
			UI_Settings[i].text = Settings;
		}
		UI_Info.text = Info;
		UI_Quit.text = Quit;
		UI_InfoText.text = InfoText;
		// The colon after Music and Sounds is added here, not taken from the translation.
		UI_Music.text = Music + ":";
		UI_Sounds.text = Sounds + ":";

		//ingame
		UI_Move.text = Move;
		UI_Target.text = Target;
		UI_Best.text = Best;
		UI_Level.text = Level;
		UI_Restart.text = Restart;

		for (int i=0; i<UI_Hint.Length; i++) {
			UI_Hint[i].text = Hint;
		}

		UI_Faster.text = Faster;
		UI_Undo.text = Undo;
		UI_StartPlaying.text = StartPlaying;
		UI_PathComplete.text = PathComplete;
		// Only LevelComplete is written to this header on reload.
		UI_HeaderWonLost.text = LevelComplete;
		UI_SolvedInMoves.text = SolvedInMoves;

		for (int i=0; i < UI_Levels.Length; i++) {
			UI_Levels[i].text = Levels;
		}

		UI_Replay.text = Replay;
		UI_ReallyQuit.text = ReallyQuit;
		UI_GamePaused.text = GamePaused;
		UI_Resume.text = Resume;

		Debug.Log("Text fields reloaded.");
	}

	/// <summary>
	/// Font sizes are tuned per language so longer translations fit. For example, German shrinks
	/// ClassicModeSmall from the English 6.0 to 4.9.
	/// </summary>
	private void ChangeSizesOfTextFields(int langID)
	{
		switch (langID) { //set array which contains every textfield and change the size for different languages
		// Every case sets the same twelve fields, so switching between known languages fully
		// replaces the earlier sizes. Any other ID leaves the earlier language's sizes in place.
		case 1: //en
			UI_MovingModeSmall[0].fontSize = 6.0f;
			UI_MovingModeSmall[1].fontSize = 6.0f;
			UI_ClassicModeSmall[0].fontSize = 6.0f;
			UI_ClassicModeSmall[1].fontSize = 6.0f;
			UI_YummyModeSmall[0].fontSize = 6.0f;
			UI_YummyModeSmall[1].fontSize = 6.0f;
			UI_Move.fontSize = 8.0f;
			UI_HeaderWonLost.fontSize = 5.0f;
			UI_GamePaused.fontSize = 9.0f;
			UI_PausedTexts[0].fontSize = 7f;
			UI_PausedTexts[1].fontSize = 7f;
			UI_PausedTexts[2].fontSize = 7f;
			break;
		case 2: //de
			UI_MovingModeSmall[0].fontSize = 5.3f;
			UI_MovingModeSmall[1].fontSize = 5.3f;
			UI_ClassicModeSmall[0].fontSize = 4.9f;
			UI_ClassicModeSmall[1].fontSize = 4.9f;
			UI_YummyModeSmall[0].fontSize = 6.0f;
			UI_YummyModeSmall[1].fontSize = 6.0f;
			UI_Move.fontSize = 8.0f;
			UI_HeaderWonLost.fontSize = 4.6f;
			UI_GamePaused.fontSize = 8f;
			UI_PausedTexts[0].fontSize = 5.7f;
			UI_PausedTexts[1].fontSize = 5.7f;
			UI_PausedTexts[2].fontSize = 5.7f;
			break;
		case 3: //es
			UI_MovingModeSmall[0].fontSize = 4.4f;
			UI_MovingModeSmall[1].fontSize = 4.4f;
			UI_ClassicModeSmall[0].fontSize = 6.0f;
			UI_ClassicModeSmall[1].fontSize = 6.0f;
			UI_YummyModeSmall[0].fontSize = 6.0f;
			UI_YummyModeSmall[1].fontSize = 6.0f;
			// Spanish and pt-BR set UI_Move to 4.0 instead of the 8.0 used by the other languages.
			UI_Move.fontSize = 4.0f;
			UI_HeaderWonLost.fontSize = 5.0f;
			UI_GamePaused.fontSize = 8.0f;
			UI_PausedTexts[0].fontSize = 5f;
			UI_PausedTexts[1].fontSize = 5f;
			UI_PausedTexts[2].fontSize = 5f;
			break;
		case 4: //fr
			UI_MovingModeSmall[0].fontSize = 5.0f;
			UI_MovingModeSmall[1].fontSize = 5.0f;
			UI_ClassicModeSmall[0].fontSize = 6.0f;
			UI_ClassicModeSmall[1].fontSize = 6.0f;
			UI_YummyModeSmall[0].fontSize = 6.0f;
			UI_YummyModeSmall[1].fontSize = 6.0f;
			UI_Move.fontSize = 8.0f;
			UI_HeaderWonLost.fontSize = 5.0f;
			UI_GamePaused.fontSize = 7.8f;
			UI_PausedTexts[0].fontSize = 5.4f;
			UI_PausedTexts[1].fontSize = 5.4f;
			UI_PausedTexts[2].fontSize = 5.4f;
			break;
		case 5: //it
			UI_MovingModeSmall[0].fontSize = 4.4f;
			UI_MovingModeSmall[1].fontSize = 4.4f;
			UI_ClassicModeSmall[0].fontSize = 5.0f;
			UI_ClassicModeSmall[1].fontSize = 5.0f;
			UI_YummyModeSmall[0].fontSize = 5.0f;
			UI_YummyModeSmall[1].fontSize = 5.0f;
			UI_Move.fontSize = 8.0f;
			UI_HeaderWonLost.fontSize = 5.0f;
			UI_GamePaused.fontSize = 9f;
			UI_PausedTexts[0].fontSize = 5.4f;
			UI_PausedTexts[1].fontSize = 5.4f;
			UI_PausedTexts[2].fontSize = 5.4f;
			break;
		case 6: //pt-BR
			UI_MovingModeSmall[0].fontSize = 4.4f;
			UI_MovingModeSmall[1].fontSize = 4.4f;
			UI_ClassicModeSmall[0].fontSize = 6.0f;
			UI_ClassicModeSmall[1].fontSize = 6.0f;
			UI_YummyModeSmall[0].fontSize = 6.0f;
			UI_YummyModeSmall[1].fontSize = 6.0f;
			UI_Move.fontSize = 4.0f;
			UI_HeaderWonLost.fontSize = 5.0f;
			UI_GamePaused.fontSize = 9f;
			UI_PausedTexts[0].fontSize = 6.5f;
			UI_PausedTexts[1].fontSize = 6.5f;
			UI_PausedTexts[2].fontSize = 6.5f;
			break;
		}
	}
}
