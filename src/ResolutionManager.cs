/*
 * Adjusts the menu, level-list, game and settings layouts to the device screen. CheckResolution
 * reads the main camera's pixel size and aspect and starts one of the layout coroutines, or none.
 * Each layout coroutine writes fixed positions, scales and scroll-area sizes to the assigned
 * transforms, then yields once. A started coroutine runs up to its first yield straight away, so
 * the chosen layout is in place before CheckResolution yields. When no branch matches, the scene's
 * own layout stays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResolutionManager : MonoBehaviour {

	[Header ("Because there is some UI shit")]
	public UIManager UIM;

	[Header ("Main Menu stuff")]
	public Transform[] titleLogo;
	public Transform mainMenuButtonsParent;

	[Header ("Levels stuff")]
	public Transform[] scrollableAreas;

	[Header ("Game stuff")]
	public Transform gameArea;
	public Transform gameParent;

	[Header ("Settings stuff")]
	public Transform musicButtons;
	public Transform languageButtons;
	public Transform[] moreLanguageButtons;
	public Transform infoScrollableArea;

	public IEnumerator CheckResolution () {
		int deviceScreenWidth = Camera.main.pixelWidth;
		Debug.Log ("Detected width of device: " + deviceScreenWidth + "px");

		// Branches are tested in order, so width wins over aspect. 300 px wide takes the 240
		// layout, 400 px the 320 layout, 480 x 800 the 480 layout, 768 x 1024 (aspect 0.75) the
		// 3:4 layout and 800 x 1280 (aspect 0.625) the 10:16 layout. 1080 x 1920 (aspect 0.5625)
		// matches none.
		if (deviceScreenWidth < 320)
			StartCoroutine (SetObjectsFor240px());

		else if (deviceScreenWidth < 480)
			StartCoroutine (SetObjectsFor320px());

		else if (deviceScreenWidth == 480 && Camera.main.pixelHeight == 800)
			StartCoroutine (SetObjectsFor480px());

		else if (Camera.main.aspect > 0.7f && Camera.main.aspect < 0.8f)
			StartCoroutine (SetObjectsFor3to4());

		else if (Camera.main.aspect > 0.6f && Camera.main.aspect < 0.7f)
			StartCoroutine (SetObjectsFor10to16());

		// This single yield only lets the method run as a coroutine; the layout change has already
		// happened.
		yield return null;
	}

	/// <summary>
	/// Each layout gives UIM.logoPos the same value it gives titleLogo[0], so the two should change
	/// together.
	/// </summary>
	IEnumerator SetObjectsFor10to16 () {
		UIM.logoPos = new Vector3 (0, 5.5f);

		titleLogo [0].localPosition = new Vector3 (0, 5.5f);
		titleLogo [0].localScale = new Vector3 (0.9f, 0.9f, 1);
		mainMenuButtonsParent.localPosition = new Vector3 (0, 0.25f);
		mainMenuButtonsParent.localScale = new Vector3 (0.9f, 0.9f, 1);

		// scrollableAreas needs at least three entries, each with a BoxCollider and a
		// tk2dUIScrollableArea. Here the collider, centred 5.8 down with height 11.5, spans y from
		// -0.05 to -11.55 under the area's origin, matching the visible length of 11.5.
		for (int i = 0; i < 3; i++) {
			scrollableAreas [i].localPosition = new Vector3 (-5, 6, -0.1f);
			scrollableAreas [i].GetComponent <BoxCollider> ().center = new Vector3 (5, -5.8f, 0.01f);
			scrollableAreas [i].GetComponent <BoxCollider> ().size = new Vector3 (10, 11.5f, 0.02f);
			scrollableAreas [i].GetComponent <tk2dUIScrollableArea> ().VisibleAreaLength = 11.5f;
		}

		gameArea.localPosition = new Vector3 (0, -0.4f);
		gameArea.localScale = new Vector3 (0.9f, 0.9f, 1);
		gameParent.localPosition = new Vector3 (0, -0.4f);
		gameParent.localScale = new Vector3 (0.9f, 0.9f, 1);

		musicButtons.localPosition = new Vector3 (0, 0.7f);
		// This layout scales the language buttons but leaves their position and the info area as
		// the scene set them.
		languageButtons.localScale = new Vector3 (0.9f, 0.9f, 1);

		yield return null;
	}

	/// <summary>
	/// Used for aspects between 0.7 and 0.8. Its values match the 240 px layout, apart from the
	/// extra infoScrollableArea settings.
	/// </summary>
	IEnumerator SetObjectsFor3to4 () {
		UIM.logoPos = new Vector3 (0, 4.5f);

		titleLogo [0].localPosition = new Vector3 (0, 4.5f);
		titleLogo [0].localScale = new Vector3 (0.8f, 0.8f, 1);
		mainMenuButtonsParent.localPosition = new Vector3 (0, 0.3f);
		mainMenuButtonsParent.localScale = new Vector3 (0.7f, 0.7f, 1);

		for (int i = 0; i < 3; i++) {
			scrollableAreas [i].localPosition = new Vector3 (-5, 5.2f, -0.1f);
			scrollableAreas [i].GetComponent <BoxCollider> ().center = new Vector3 (5, -5, 0.01f);
			// Here the collider spans y -0.5 to -9.5, against a visible length of 9.5.
			scrollableAreas [i].GetComponent <BoxCollider> ().size = new Vector3 (10, 9, 0.02f);
			scrollableAreas [i].GetComponent <tk2dUIScrollableArea> ().VisibleAreaLength = 9.5f;
		}

		gameArea.localPosition = new Vector3 (0, -0.4f);
		gameArea.localScale = new Vector3 (0.65f, 0.65f, 1);
		gameParent.localPosition = new Vector3 (0, -0.4f);
		gameParent.localScale = new Vector3 (0.65f, 0.65f, 1);

		musicButtons.localPosition = new Vector3 (0, -0.4f);
		languageButtons.localPosition = new Vector3 (0, 0.3f);
		languageButtons.localScale = new Vector3 (0.8f, 0.8f, 1);
		infoScrollableArea.localPosition = new Vector3 (-5, 6.2f, -0.1f);
		infoScrollableArea.GetComponent <tk2dUIScrollableArea> ().VisibleAreaLength = 10;

		// moreLanguageButtons needs at least four entries, laid out as a two-by-two grid at x ±2.5
		// and y -2 and -4.
		moreLanguageButtons[0].localPosition = new Vector3 (-2.5f, -2);
		moreLanguageButtons[1].localPosition = new Vector3 (2.5f, -2);
		moreLanguageButtons[2].localPosition = new Vector3 (-2.5f, -4);
		moreLanguageButtons[3].localPosition = new Vector3 (2.5f, -4);
		yield return null;
	}

	/// <summary>
	/// Used only for exactly 480 x 800. It sets the logo, menu buttons, scroll areas and game area,
	/// but leaves every settings button as the scene placed it.
	/// </summary>
	IEnumerator SetObjectsFor480px () {
		UIM.logoPos = new Vector3 (0, 5.75f);

		titleLogo [0].localPosition = new Vector3 (0, 5.75f);
		titleLogo [0].localScale = new Vector3 (0.9f, 0.9f, 1);
		mainMenuButtonsParent.localPosition = Vector3.zero;
		mainMenuButtonsParent.localScale = new Vector3 (0.9f, 0.9f, 1);

		for (int i = 0; i < 3; i++) {
			scrollableAreas [i].localPosition = new Vector3 (-5, 6.7f, -0.1f);
			// The collider spans y -0.25 to -12.75, shorter than the visible length of 14.
			scrollableAreas [i].GetComponent <BoxCollider> ().center = new Vector3 (5, -6.5f, 0.01f);
			scrollableAreas [i].GetComponent <BoxCollider> ().size = new Vector3 (10, 12.5f, 0.02f);
			scrollableAreas [i].GetComponent <tk2dUIScrollableArea> ().VisibleAreaLength = 14;
		}

		gameArea.localPosition = new Vector3 (0, -0.2f);
		gameArea.localScale = new Vector3 (0.95f, 0.95f, 1);
		gameParent.localPosition = new Vector3 (0, -0.2f);
		gameParent.localScale = new Vector3 (0.95f, 0.95f, 1);

		yield return null;
	}

	/// <summary>
	/// Layout for widths from 320 up to 479 px.
	/// </summary>
	IEnumerator SetObjectsFor320px () {
		UIM.logoPos = new Vector3 (0, 5.2f);

		titleLogo [0].localPosition = new Vector3 (0, 5.2f);
		titleLogo [0].localScale = new Vector3 (0.85f, 0.85f, 1);
		mainMenuButtonsParent.localPosition = new Vector3 (0, 0.3f);
		mainMenuButtonsParent.localScale = new Vector3 (0.85f, 0.85f, 1);

		for (int i = 0; i < 3; i++) {
			scrollableAreas [i].localPosition = new Vector3 (-5, 6, -0.1f);
			scrollableAreas [i].GetComponent <BoxCollider> ().center = new Vector3 (5, -5.8f, 0.01f);
			// The collider spans y -0.55 to -11.05, against a visible length of 13.
			scrollableAreas [i].GetComponent <BoxCollider> ().size = new Vector3 (10, 10.5f, 0.02f);
			scrollableAreas [i].GetComponent <tk2dUIScrollableArea> ().VisibleAreaLength = 13;
		}

		gameArea.localPosition = new Vector3 (0, -0.4f);
		gameArea.localScale = new Vector3 (0.8f, 0.8f, 1);
		gameParent.localPosition = new Vector3 (0, -0.4f);
		gameParent.localScale = new Vector3 (0.8f, 0.8f, 1);

		musicButtons.localPosition = Vector3.zero;
		languageButtons.localPosition = new Vector3 (0, 0.8f);
		languageButtons.localScale = new Vector3 (0.9f, 0.9f, 1);

		yield return null;
	}

	/// <summary>
	/// Layout for widths under 320 px. It uses the same values as the 3:4 layout, except that
	/// infoScrollableArea is left alone.
	/// </summary>
	IEnumerator SetObjectsFor240px () {
		UIM.logoPos = new Vector3 (0, 4.5f);

		titleLogo [0].localPosition = new Vector3 (0, 4.5f);
		titleLogo [0].localScale = new Vector3 (0.8f, 0.8f, 1);
		mainMenuButtonsParent.localPosition = new Vector3 (0, 0.3f);
		mainMenuButtonsParent.localScale = new Vector3 (0.7f, 0.7f, 1);

		for (int i = 0; i < 3; i++) {
			scrollableAreas [i].localPosition = new Vector3 (-5, 5.2f, -0.1f);
			scrollableAreas [i].GetComponent <BoxCollider> ().center = new Vector3 (5, -5, 0.01f);
			scrollableAreas [i].GetComponent <BoxCollider> ().size = new Vector3 (10, 9, 0.02f);
			scrollableAreas [i].GetComponent <tk2dUIScrollableArea> ().VisibleAreaLength = 9.5f;
		}

		gameArea.localPosition = new Vector3 (0, -0.4f);
		gameArea.localScale = new Vector3 (0.65f, 0.65f, 1);
		gameParent.localPosition = new Vector3 (0, -0.4f);
		gameParent.localScale = new Vector3 (0.65f, 0.65f, 1);

		musicButtons.localPosition = new Vector3 (0, -0.4f);
		languageButtons.localPosition = new Vector3 (0, 0.3f);
		languageButtons.localScale = new Vector3 (0.8f, 0.8f, 1);
		moreLanguageButtons[0].localPosition = new Vector3 (-2.5f, -2);
		moreLanguageButtons[1].localPosition = new Vector3 (2.5f, -2);
		moreLanguageButtons[2].localPosition = new Vector3 (-2.5f, -4);
		moreLanguageButtons[3].localPosition = new Vector3 (2.5f, -4);
		yield return null;
	}
}
