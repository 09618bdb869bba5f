/*
 * Routes UI button presses to the managers that act on them. Each public handler first plays the
 * button sound through AM, then makes one call into UIM, GFM, the game state under GFM.GM, or the
 * localisation object GFM.LcM. Handlers keep no state of their own, so UIM, GFM and AM must be
 * assigned before any button fires.
 */
using UnityEngine;

public class ButtonsManager : MonoBehaviour {

	// yeah, everything is public, I don't care :)))))
	public UIManager UIM;
	public GameFlowManager GFM;
	public AudioManager AM;

	/// <summary>
	/// The integer given to UIM.ShowMenu is all that tells these handlers apart: across this class,
	/// 0 goes with home, 1 with classic, 2 with yummy, 3 with moving, 4 with settings and 5 with
	/// info.
	/// </summary>
	public void ShowYummyLevels () {
		AM.PlayButtonSound ();
		UIM.ShowMenu (2);
	}
	public void ShowClassicLevels () {
		AM.PlayButtonSound ();
		UIM.ShowMenu (1);
	}
	public void ShowMovingLevels () {
		AM.PlayButtonSound ();
		UIM.ShowMenu (3);
	}
	public void ShowSettings () {
		AM.PlayButtonSound ();
		UIM.ShowMenu (4);
	}
	public void ShowInfo () {
		AM.PlayButtonSound ();
		UIM.ShowMenu (5);
	}
	public void ShowHome () {
		AM.PlayButtonSound ();
		UIM.ShowMenu (0);
	}
	/// <summary>
	/// ShowQuit and HideQuit share GFM.QuitButton and differ only in the flag passed, true or
	/// false.
	/// </summary>
	public void ShowQuit () {
		AM.PlayButtonSound ();
		GFM.QuitButton (true);
	}
	public void HideQuit () {
		AM.PlayButtonSound ();
		GFM.QuitButton (false);
	}
	public void QuitQuit () {
		AM.PlayButtonSound ();
		GFM.ExitApplication ();
	}
	public void MusicTrigger () {
		AM.PlayButtonSound ();
		UIM.MusicTrigger ();
	}
	public void SoundsTrigger () {
		AM.PlayButtonSound ();
		UIM.SoundsTrigger ();
	}
	public void GameBack () {
		AM.PlayButtonSound ();
		GFM.ShowLevelsMenu ();
	}
	public void GameRestart () {
		AM.PlayButtonSound ();
		GFM.Restart ();
	}
	public void GameHint () {
		AM.PlayButtonSound ();
		GFM.ShowHint ();
	}
	/// <summary>
	/// GameFasterDown and GameFasterUp form a press and release pair. The Bunny component is looked
	/// up on GFM.GM.bunny on every call, so that object must carry one.
	/// </summary>
	public void GameFasterDown () {
		AM.PlayButtonSound ();
		GFM.GM.bunny.GetComponent<Bunny> ().FasterPressed();
	}
	public void GameFasterUp () {
		AM.PlayButtonSound ();
		GFM.GM.bunny.GetComponent<Bunny> ().FasterReleased();
	}
	public void GameUndo () {
		AM.PlayButtonSound ();
		GFM.GM.BackupFromMove();
	}
	public void GamePause () {
		AM.PlayButtonSound ();
		GFM.PauseGame (true);
	}
	public void GameAllSounds () {
		AM.PlayButtonSound ();
		UIM.AllSoundsTrigger ();
	}
	public void PauseUnpause () {
		AM.PlayButtonSound ();
		GFM.PauseGame (false);
	}
	public void WinLevels () {
		AM.PlayButtonSound ();
		GFM.ShowLevelsMenu ();
	}
	public void WinNext () {
		AM.PlayButtonSound ();
		GFM.LoadNextLevel ();
	}
	public void WinHome () {
		AM.PlayButtonSound ();
		UIM.HideGameShowMenu ();
	}
	/// <summary>
	/// The pressed tk2d item's GameObject must also hold a LevelSelectionButton, because that
	/// component is what GFM.LoadLevel receives.
	/// </summary>
	public void LevelsLoadLevel (tk2dUIItem btn) {
		AM.PlayButtonSound ();
		GFM.LoadLevel (btn.gameObject.GetComponent<LevelSelectionButton> ());
	}
	/// <summary>
	/// Each language handler passes a fixed code from 1 to 6 to ChangeLanguageTo.
	/// </summary>
	public void ChangeLanguageEn () {
		AM.PlayButtonSound ();
		GFM.LcM.ChangeLanguageTo (1);
	}
	public void ChangeLanguageDe () {
		AM.PlayButtonSound ();
		GFM.LcM.ChangeLanguageTo (2);
	}
	public void ChangeLanguageEs () {
		AM.PlayButtonSound ();
		GFM.LcM.ChangeLanguageTo (3);
	}
	public void ChangeLanguageFr () {
		AM.PlayButtonSound ();
		GFM.LcM.ChangeLanguageTo (4);
	}
	public void ChangeLanguageIt () {
		AM.PlayButtonSound ();
		GFM.LcM.ChangeLanguageTo (5);
	}
	public void ChangeLanguageBrPt () {
		AM.PlayButtonSound ();
		GFM.LcM.ChangeLanguageTo (6);
	}
}
