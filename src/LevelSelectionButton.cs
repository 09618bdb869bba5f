using UnityEngine;
using TMPro;

/// <summary>
/// One level tile: shows the id, lock state, and a 0–3 pickup rating, and blocks taps while locked.
/// </summary>
public class LevelSelectionButton : MonoBehaviour 
{
	public int id;
	public int mode;
	public int numberOfMrkvas;
	public bool locked;
	public BoxCollider col;
	public GameObject mrkvas;
	public GameObject lockSprite;
	public TextMeshPro levelName; //tm pro text controller to control id text on level tile
	public tk2dSprite buttonSprite; //to control button sprite (locked / unlocked)
	public tk2dSprite[] eachMrkva;
	public Material unlockedFont;
	public Material lockedFont;

	/// <summary>
	/// Sprite ids in the tk2d sprite collection used by buttonSprite and eachMrkva.
	/// </summary>
	int lockedLevel = 27;
	int unlockedLevel = 26;
	int specialLevel = 61;
	int specialUnlockedLevel = 20;
	int activeMrkva = 17;
	int inactiveMrkva = 28;

	void Start () 
	{
		RefreshButton();
	}

	public void RefreshButton() //if locked = false, than use unlocked, otherwise init locked
	{
		// Clamped because eachMrkva has three slots; a larger value would index out of range.
		if (numberOfMrkvas > 3) 
			numberOfMrkvas = 3;

		// Two-digit format, so level 5 shows as "05".
		levelName.text = id.ToString("00"); //set name of level

		if (locked) {
			buttonSprite.SetSprite(lockedLevel);
			levelName.fontSharedMaterial = lockedFont;
			mrkvas.SetActive (false);
			lockSprite.SetActive(true);
			// Disabling the collider stops a locked tile from receiving taps.
			col.enabled = false;
		} else { //unlocked
			buttonSprite.SetSprite(unlockedLevel); //set spirte unlocked
			levelName.fontSharedMaterial = unlockedFont;
			mrkvas.SetActive(true);
			lockSprite.SetActive(false);
			col.enabled = true;
		}

		// All slots are reset first so a lower rating after an earlier higher one clears the extra
		// slots.
		for (int i=0; i<3; i++) { //mrkvas
			eachMrkva[i].SetSprite(inactiveMrkva);
		}
		for (int i=0; i<numberOfMrkvas; i++) {
			eachMrkva[i].SetSprite(activeMrkva);
		}

		// Must run last, because it overrides the sprite just set for every level id divisible by
		// ten.
		CheckIfSpecial();
	}

	/// <summary>
	/// Only stores the values; nothing is shown until RefreshButton runs.
	/// </summary>
	public void SetParameters(int numberOfMrkvas, int mode, bool locked) //run from GM to set button after loading
	{
		this.numberOfMrkvas = numberOfMrkvas;
		this.mode = mode;
		this.locked = locked;
	}

	void CheckIfSpecial() //to color buttons in levels with tutorials in blue
	{
		if (id % 10 == 0) { //every tenth level is special
			if (locked == false)
				buttonSprite.SetSprite(specialUnlockedLevel);
		else
				buttonSprite.SetSprite(specialLevel);
		}
	}
}
