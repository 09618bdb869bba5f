using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// In this class, there are references to almost all the UI elements in the game,
/// which are further manipulated from here in the code.
/// This class initiates ALL that happens all that happens on the background -
/// animations, opening/closing, showing, hiding, switching states off of UI elements.
/// </summary>
public class UIManager : MonoBehaviour
{
    #region Main menu objects

    [HideInInspector]
    public Vector3 logoPos = new Vector3(0, 5.75f, 0);
    public Transform logo;   //logo popup

    Vector3 firstBpos = new Vector3(0, 1f, 0);
    public Transform firstModeButton;        //button for the first mode showing
    Vector3 secondBpos = new Vector3(0, -1.75f, 0);
    public Transform secondModeButton;       //button for second mode showing
    Vector3 thirdBpos = new Vector3(0, -4.5f, 0);
    public Transform thirdModeButton;   //button for the third mode showing

    Vector3 winPos = new Vector3(0, 21f, 0);
    public Transform quitScreenBackground; //for quit game and won stuff animations
    public Transform quitScreen;

    public LockUnlocking classicLock;   //lock of the classic mode
    public LockUnlocking movingLock;   //lock of the moving mode
    #endregion

    #region Music settings panel
    [Header("SPRITES for changing")]
    public int[] musicOnOffSprites;

    [Header("BUTTONS for changing sprites, or other stuff")]
    public tk2dSprite[] musicButtons;     //array containind buttons for changing sprites of ON-OFF

    public TextMeshPro[] musicTextOnOff;    //array of texts because music and sound

    #endregion

    #region All things in fight moves

    [Header("GAME related objects")]
    public GameObject gameUI;            //whole UI object for fight scene stuff

    public GameObject gameBackground;    //whole background only for fight UI scene

    public GameObject[] topMrkvas;     //array holding movements done

    public GameObject[] topPanels;      //UI tinting to show what type is this game

    Vector3 pausePos = new Vector3(0, -21f, 0);
    public Transform gameWonBackground;     //won background for the win showing
    public Transform gameWon;               //win popup showing
    public Transform pauseGameBackground;     //pause stuff
    public Transform pauseGame;

    public Transform startPlayingText;  //start the game
    public Transform pathCompleteText;  //animate the complete text


    //buttons for restart, solution, faster or back - all in fight moves UI stuff
    public BoxCollider restartGameBtn;
    public BoxCollider hintsGameBtn;
    public BoxCollider fasterBtn;
    public BoxCollider stepBackBtn;

    //all buttons sprites
    public tk2dSprite restartGameSpr;
    public tk2dSprite hintsGameSpr;
    public tk2dSprite fasterSpr;
    public tk2dSprite stepBackSpr;

    //texts changing on those buttons
    public TextMeshPro hintsGameText;

    //image used for overlaying when we are in preview or other game state
    public BoxCollider overlayImage;
    #endregion

    #region Game WON or LOST objects manipulation

    [Header("GAME Won / Lost objects")]
    public TextMeshPro wonPanelHeader;           //text for "level complete"
    public TextMeshPro solvedInText;             //text saying how many moves you needed
    public TextMeshPro targetBestText;          //game best and target stats

    Vector3 quitPos = new Vector3(-12f, 0, 0);
    public CompleteMrkva[] wonMrkvas;         //array holding all 3 carrots have to be shown

    //buttons for game won
    public BoxCollider levels;           //button for main menu/mode menu
    public BoxCollider home;             //button for main menu
    public BoxCollider restart;          //button for restart
    public BoxCollider next;             //button for next level

    //all game won buttons
    public tk2dSprite levelsSpr;
    public tk2dSprite homeSpr;
    public tk2dSprite restartSpr;
    public tk2dSprite nextSpr;

    public BoxCollider hintsWonPanel;
    public TextMeshPro hintsTextWonPanel;


    //the cursor to trick player to go to the menu BUTTON - cause new mode was unlocked
    public GameObject cursor;
    //object to block pressing buttons when game is won
    public GameObject buttonsBlocker;

    #endregion

    #region Texts showed

    [Header("GAME texts")]
    public TextMeshPro movesCountText;       //texts move count
    public TextMeshPro targetMovesText;      //i dont share stuff in move count so that i can upgrade the game easily with other/new stuff
    public TextMeshPro bestMovesText;
    public TextMeshPro levelNumText;
    #endregion

    #region Reference to managers

    [Header("Managers")]
    public GameFlowManager GFM;
    /// <summary>
    /// Indexes 0 to 3 are dash, open bracket, close bracket and slash, used for empty counters and
    /// the hint text.
    /// </summary>
    string[] stringsUsedInUI = { "-", "(", ")", "/" };
    #endregion

    [Header("MENU objects")]
    public List<GameObject> menuObjects = new List<GameObject>();       //add menu stuff here - for changing out of menu

    private void Start()
    {
        // These offscreen starting positions are where ShowLogoAndButtonsInMainMenu slides the
        // logo and buttons in from. Buttons come alternately from the left and right.
        logo.localPosition = new Vector3(0, 15);
        firstModeButton.localPosition = new Vector3(-12, 1);
        secondModeButton.localPosition = new Vector3(12, -1.75f);
        thirdModeButton.localPosition = new Vector3(-12, -4.5f);
        HideMovingTexts();

        // Menu 0 is shown at startup and all others are hidden. The list must contain at least one
        // entry.
        menuObjects[0].SetActive(true);
        for (int i = 1; i < menuObjects.Count; i++)
        {
            menuObjects[i].SetActive(false);
        }
        gameUI.SetActive(true);
        TriggerGame();

        // They are deactivated before being moved and then reactivated, following the same order
        // the slide coroutines use.
        gameWonBackground.gameObject.SetActive(false);
        gameWon.gameObject.SetActive(false);                   //gameWon
        quitScreenBackground.gameObject.SetActive(false);
        quitScreen.gameObject.SetActive(false);             //quitScreen
        pauseGameBackground.gameObject.SetActive(false);
        pauseGame.gameObject.SetActive(false);          //pauseGame

        //hide on default
        gameWonBackground.localPosition = winPos;   //gameWon
        gameWonBackground.gameObject.SetActive(true);
        gameWon.localPosition = -winPos;
        gameWon.gameObject.SetActive(true);

        buttonsBlocker.SetActive(false);

        quitScreenBackground.localPosition = new Vector2(0, -21f); //quitScreen
        quitScreenBackground.gameObject.SetActive(true);
        quitScreen.localPosition = new Vector2(0, 21);
        quitScreen.gameObject.SetActive(true);

        pauseGameBackground.localPosition = pausePos;
        pauseGameBackground.gameObject.SetActive(true);
        pauseGame.localPosition = -pausePos;
        pauseGame.gameObject.SetActive(true);

        overlayImage.gameObject.SetActive(false);
    }


    /// <summary>
    /// /////////////////////////////////////////////////////////////////////////////MAIN MENU UI stuff
    /// </summary>
    public IEnumerator ShowLogoAndButtonsInMainMenu()
    {
        // Each element starts its overshoot tween 0.2 s after the previous one, so the logo and
        // buttons arrive one after another. The coroutine ends once the last tween has started.
        StartCoroutine(Tween.MoveToLocalPositionWithOvershoot(logo, logoPos, 50f, 1f));
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(Tween.MoveToLocalPositionWithOvershoot(firstModeButton, firstBpos, 50f, 1f));
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(Tween.MoveToLocalPositionWithOvershoot(secondModeButton, secondBpos, 50f, 1f));
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(Tween.MoveToLocalPositionWithOvershoot(thirdModeButton, thirdBpos, 50f, 1f));

    }


    private void HideMovingTexts()
    {
        startPlayingText.gameObject.SetActive(false);
        pathCompleteText.gameObject.SetActive(false);
        startPlayingText.localPosition = new Vector3(-12, 0);
        pathCompleteText.localPosition = new Vector2(-12, 0);
    }



    /// <summary>
    /// An id outside the list range hides every menu.
    /// </summary>
    public void ShowMenu(int id)
    {
        for (int i = 0; i < menuObjects.Count; i++)
        {
            if (i == id)
            {
                menuObjects[i].SetActive(true);
                continue;
            }
            menuObjects[i].SetActive(false);
        }
    }
    public void HideMenus()
    {
        foreach (GameObject o in menuObjects)
        {
            o.SetActive(false);
        }
    }

    public void TriggerGame()
    {
        // Acts as a toggle. Start calls it after forcing gameUI active, so the first call always
        // hides the game UI and stops play.
        if (gameUI.activeInHierarchy)
        {
            GFM.GM.StopPlaying();
            gameUI.SetActive(false);
            gameBackground.SetActive(false);
        }
        else
        {
            gameUI.SetActive(true);
            gameBackground.SetActive(true);
            gameWon.gameObject.SetActive(true);
        }

        // A pause panel at (0, 0) means it has slid fully in, so leaving or entering the game
        // while paused also unpauses it.
        if (pauseGame.localPosition.x == 0 && pauseGame.localPosition.y == 0) //triggered while game paused
        {
            GFM.PauseGame(false);
        }
    }


    /// <summary>
    /// musicButtons index 0 is the master button, 1 is music and 2 is sounds. musicTextOnOff index
    /// 0 is music and 1 is sounds. musicOnOffSprites index 0 is on and 1 is off. A master that is
    /// off overrides the sprites and texts shown for music and sounds, while their own flags stay
    /// unchanged.
    /// </summary>
    public void ReloadSoundStates()
    {
        if (GFM.music)
        {
            musicButtons[1].SetSprite(musicOnOffSprites[0]);
            musicTextOnOff[0].text = GFM.LcM.On;
        }
        else
        {
            musicButtons[1].SetSprite(musicOnOffSprites[1]);
            musicTextOnOff[0].text = GFM.LcM.Off;
        }

        if (GFM.sounds)
        {
            musicButtons[2].SetSprite(musicOnOffSprites[0]);
            musicTextOnOff[1].text = GFM.LcM.On;
        }
        else
        {
            musicButtons[2].SetSprite(musicOnOffSprites[1]);
            musicTextOnOff[1].text = GFM.LcM.Off;
        }

        if (GFM.allSounds)
        {
            musicButtons[0].SetSprite(musicOnOffSprites[0]);
        }
        else
        {
            musicButtons[0].SetSprite(musicOnOffSprites[1]);
            musicButtons[1].SetSprite(musicOnOffSprites[1]);
            musicButtons[2].SetSprite(musicOnOffSprites[1]);

            musicTextOnOff[0].text = GFM.LcM.Off;
            musicTextOnOff[1].text = GFM.LcM.Off;
        }
    }

    public void AllSoundsTrigger()
    {
        // Turning the master on also turns on music and sounds output and shows both as on, but
        // does not change GFM.music or GFM.sounds.
        if (GFM.allSounds)
        {
            musicButtons[0].SetSprite(musicOnOffSprites[1]);
            musicButtons[1].SetSprite(musicOnOffSprites[1]);
            musicButtons[2].SetSprite(musicOnOffSprites[1]);

            musicTextOnOff[0].text = GFM.LcM.Off;
            musicTextOnOff[1].text = GFM.LcM.Off;

            GFM.allSounds = false;
            GFM.AM.StartOrStopMusic(false);
            GFM.AM.StartOrStopSounds(false);
        }
        else
        {
            musicButtons[0].SetSprite(musicOnOffSprites[0]);

            GFM.allSounds = true;
            musicButtons[1].SetSprite(musicOnOffSprites[0]);
            musicTextOnOff[0].text = GFM.LcM.On;
            GFM.AM.StartOrStopMusic(true);
            musicButtons[2].SetSprite(musicOnOffSprites[0]);
            musicTextOnOff[1].text = GFM.LcM.On;
            GFM.AM.StartOrStopSounds(true);
        }

        GFM.SaveOnlySound();
    }

    public void MusicTrigger()
    {
        // While the master is off, tapping music turns the master on with music only. The sounds
        // flag is cleared even if it was set before.
        if (!GFM.allSounds)
        {
            musicButtons[1].SetSprite(musicOnOffSprites[0]);
            musicTextOnOff[0].text = GFM.LcM.On;
            GFM.music = true;
            GFM.AM.StartOrStopMusic(true);
            musicButtons[0].SetSprite(musicOnOffSprites[0]);
            GFM.allSounds = true;
            GFM.sounds = false;
        }
        else if (GFM.music)
        {
            musicButtons[1].SetSprite(musicOnOffSprites[1]);
            musicTextOnOff[0].text = GFM.LcM.Off;
            GFM.music = false;
            GFM.AM.StartOrStopMusic(false);
            // Music is turned off. If sounds is also off, the master goes off too, so it is never
            // on while both are off.
            if (!GFM.sounds)
            {
                musicButtons[0].SetSprite(musicOnOffSprites[1]);
                GFM.allSounds = false;
            }
        }
        else
        {
            musicButtons[1].SetSprite(musicOnOffSprites[0]);
            musicTextOnOff[0].text = GFM.LcM.On;
            GFM.music = true;
            GFM.AM.StartOrStopMusic(true);
        }

        GFM.SaveOnlySound();

    }

    public void SoundsTrigger()
    {
        // Mirrors MusicTrigger: while the master is off, tapping sounds turns it on with sounds
        // only and clears music.
        if (!GFM.allSounds)
        {
            musicButtons[2].SetSprite(musicOnOffSprites[0]);
            musicTextOnOff[1].text = GFM.LcM.On;
            GFM.sounds = true;
            GFM.AM.StartOrStopSounds(true);
            musicButtons[0].SetSprite(musicOnOffSprites[0]);
            GFM.allSounds = true;
            GFM.music = false;
        }
        else if (GFM.sounds)
        {
            musicButtons[2].SetSprite(musicOnOffSprites[1]);
            musicTextOnOff[1].text = GFM.LcM.Off;
            GFM.sounds = false;
            GFM.AM.StartOrStopSounds(false);
            if (!GFM.music)
            {
                musicButtons[0].SetSprite(musicOnOffSprites[1]);
                GFM.allSounds = false;
            }
        }
        else
        {
            musicButtons[2].SetSprite(musicOnOffSprites[0]);
            musicTextOnOff[1].text = GFM.LcM.On;
            GFM.sounds = true;
            GFM.AM.StartOrStopSounds(true);
        }

        GFM.SaveOnlySound();
    }

    public void EnableDisablingOverlay(bool YN)
    {
        overlayImage.gameObject.SetActive(YN);
    }


    /////////////////////////////////////////////////// GAME UI manipulation

    public void RefreshMovesCount()
    {
        movesCountText.text = GFM.GM.movesHistory.Count.ToString();
    }

    public void SetAllLevelTexts()
    {
        restartGameBtn.enabled = true;
        restartGameSpr.color = Color.white;
        RefreshHintsCount();

        int type = GFM.GM.typeOfThisLevel;
        string levelNumber = (GFM.GM.thisLevelID + 1).ToString();

        // Type 1 levels have no move counts, so a dash is shown in all three fields.
        if (type != 1) //NOT YUMMY
        {
            RefreshMovesCount();
            targetMovesText.text = GFM.GM.LLM.movesForThreeStars.ToString();
            bestMovesText.text = GFM.GM.LLM.bestMoves.ToString();
        }
        else //YUMMY has no moves to count
        {
            movesCountText.text = stringsUsedInUI[0];
            targetMovesText.text = stringsUsedInUI[0];
            bestMovesText.text = stringsUsedInUI[0];
        }
        levelNumText.text = levelNumber;

        //faster button only makes sense for moving levels
        bool isMoving = type == 2;
        fasterBtn.enabled = isMoving;
        fasterSpr.color = isMoving ? Color.white : Color.gray;

        //tint the top panel by the type of the level
        if (type >= 0 && type <= 2)
        {
            for (int i = 0; i < 3; i++)
            {
                topPanels[i].SetActive(i == type);
            }
        }

        for (int i = 0; i < 3; i++)
        {
            topMrkvas[i].SetActive(false);
        }
        // Fills the top carrots up to the best star count for this level. The value must be at
        // most 3 to stay within topMrkvas.
        for (int i = 0; i < GFM.LLM.bestStars; i++)
        {
            topMrkvas[i].SetActive(true);
        }
    }

    public void RefreshHintsCount()
    {
        //no hints left, or a hint is already showing
        bool canUseHint = GFM.HM.currentHintCount != 0 && !GFM.GM.enabledHint;
        hintsGameBtn.enabled = canUseHint;
        hintsGameSpr.color = canUseHint ? Color.white : Color.gray;

        //stepping back is not possible in moving levels
        bool canStepBack = GFM.GM.typeOfThisLevel != 2;
        stepBackBtn.enabled = canStepBack;
        stepBackSpr.color = canStepBack ? Color.white : Color.gray;

        string current = GFM.HM.currentHintCount.ToString();
        // Gives "Hint(current/max)" on the game panel and "Hint(current)" on the won panel, using
        // the stringsUsedInUI symbols, for example "Hint(2/5)" and "Hint(2)".
        hintsGameText.text = GFM.LcM.Hint + stringsUsedInUI[1] + current + stringsUsedInUI[3] + GFM.HM.maximumHintCount.ToString() + stringsUsedInUI[2];
        hintsTextWonPanel.text = GFM.LcM.Hint + stringsUsedInUI[1] + current + stringsUsedInUI[2];
    }

    /// <summary>
    /// Slides the text in from x = -12 to 0, holds it for 0.75 s, slides it out to x = 12, then
    /// resets it to -12 and hides it. Total time is about 1.35 s.
    /// </summary>
    public IEnumerator AnimGoOrComplCoroutine(bool go)
    {
        //slide in the start text or the path complete text, hold it and slide it out
        Transform movingText = go ? startPlayingText : pathCompleteText;

        movingText.gameObject.SetActive(true);
        yield return StartCoroutine(Tween.MoveToLocalPosition(movingText, Vector3.zero, 0.3f));
        yield return new WaitForSeconds(0.75f);
        yield return StartCoroutine(Tween.MoveToLocalPosition(movingText, new Vector3(12f, 0), 0.3f));
        HideMovingTexts();
    }

    #region After game won / lost

    /// <summary>
    /// The lost panel shows levels, restart and the hint button in place of next. The blocking
    /// panel is released only after the slide-in and star animations finish.
    /// </summary>
    public IEnumerator ShowGameLost()
    {
        GFM.GM.HideHint();
        //instead of next and level we have restart and back to menu button
        home.gameObject.SetActive(false);
        levels.gameObject.SetActive(true);
        next.gameObject.SetActive(false);
        hintsWonPanel.gameObject.SetActive(true);
        restart.enabled = true;
        restartSpr.color = Color.white;
        wonPanelHeader.text = GFM.LcM.GameLost;
        solvedInText.text = GFM.LcM.TryAgain;
        targetBestText.text = GFM.LcM.OrUseHint;

        yield return StartCoroutine(SlideGameWon(true));
        yield return StartCoroutine(ShowMrkvas());
        GFM.GM.panelBlockingButtons.SetActive(false);
    }


    public IEnumerator ShowGameWon()
    {
        // Blocks the panel buttons until the slide-in and stars finish, so none can be pressed
        // mid-animation.
        buttonsBlocker.SetActive(true);
        home.gameObject.SetActive(false);
        // Home is reset to the right-hand slot here because ForcePlayerToGoToMenuAndSeeSomeShit
        // moves it to x = -2 during an unlock.
        home.gameObject.transform.localPosition = new Vector3(2, 0);
        levels.gameObject.SetActive(true);
        next.enabled = true;
        nextSpr.color = Color.white;
        next.gameObject.SetActive(true);
        hintsWonPanel.gameObject.SetActive(false);
        restart.enabled = true;
        restartSpr.color = Color.white;

        wonPanelHeader.text = GFM.LcM.LevelComplete;
        if (GFM.GM.typeOfThisLevel != 1) //NOT YUMMY
        {
            solvedInText.text = $"{GFM.LcM.SolvedInMoves} {GFM.GM.movesHistory.Count} {GFM.LcM._moves}";
            targetBestText.text = $"{GFM.LcM.Target}: {GFM.LLM.movesForThreeStars}\t{GFM.LcM.Best}: {GFM.LLM.bestMoves}";
        }
        else //YUMMY is game you get stars, so - win/lost decides
        {
            //just win
            solvedInText.text = $"{GFM.LcM.Level} {GFM.GM.thisLevelID + 1} {GFM.LcM._completed}";
            targetBestText.text = $"{GFM.LcM.CollectedStars}: {GFM.GM.collectedStars}";
        }

        switch (GFM.GM.typeOfThisLevel)
        {
            case 0:
                // On the last level of a list there is no next level, so next is hidden and home
                // is shown in its place at x = 2.
                if (GFM.GM.thisLevelID == LevelManager.classicLevelsList.Count - 1) //if it is last level of classic
                {
                    //next Level will be disabled until new level is ready (new level object created)
                    next.gameObject.SetActive(false);
                    home.gameObject.SetActive(true);
                }
                break;
            case 1:
                if (GFM.GM.thisLevelID == LevelManager.yummyLevelsList.Count - 1)
                {
                    next.gameObject.SetActive(false);
                    home.gameObject.SetActive(true);
                }
                break;
            case 2:
                if (GFM.GM.thisLevelID == LevelManager.movingLevelsList.Count - 1)
                {
                    next.gameObject.SetActive(false);
                    home.gameObject.SetActive(true);
                }
                break;
        }

        // The panel buttons are rearranged before SlideGameWon, so the player never sees the
        // normal layout when a mode is being unlocked. The cursor only starts after the panel and
        // stars are shown.
        if (GFM.unlockClassicMode || GFM.unlockMovingMode)
        {
            //we show menu and make game im menu look like thats it
            StartCoroutine(ForcePlayerToGoToMenuAndSeeSomeShit());
        }

        yield return StartCoroutine(SlideGameWon(true));
        yield return StartCoroutine(ShowMrkvas());
        buttonsBlocker.SetActive(false);
        GFM.GM.panelBlockingButtons.SetActive(false);

        if (GFM.unlockClassicMode || GFM.unlockMovingMode)
        {
            //we move the cursor to click the levelmode button
            yield return StartCoroutine(MoveWithCursor());
        }
    }

    /// <summary>
    /// Runs when a mode is being unlocked: only the home button stays usable, placed at x = -2
    /// instead of +2, while next and restart are greyed out and disabled, so the player is steered
    /// back to the main menu.
    /// </summary>
    IEnumerator ForcePlayerToGoToMenuAndSeeSomeShit()
    {
        //change buttons to show one for the menu an get back to game
        home.gameObject.transform.localPosition = new Vector3(-2, 0);
        home.gameObject.SetActive(true);
        levels.gameObject.SetActive(false);
        hintsWonPanel.gameObject.SetActive(false);
        next.enabled = false;
        nextSpr.color = Color.gray;
        restart.enabled = false;
        restartSpr.color = Color.gray;

        yield return null;
    }

    /// <summary>
    /// Loops until the cursor object is deactivated (HideGameShowMenu does this), bobbing between a
    /// point 0.4 right and 0.4 down from the home button and a point a further 0.4 right and down.
    /// The sorting order is raised to 120 so it draws above the panel, then set to 80 when the loop
    /// ends.
    /// </summary>
    IEnumerator MoveWithCursor()
    {
        Vector3 to = home.transform.position;
        to += new Vector3(0.4f, -0.4f);
        Vector3 from = new Vector3(to.x + 0.4f, to.y - 0.4f);
        //we know, where home button would be
        cursor.transform.position = from;
        cursor.SetActive(true);
        cursor.GetComponent<tk2dSprite>().color = Color.white;
        cursor.GetComponent<tk2dSprite>().SortingOrder = 120;

        while (cursor.activeInHierarchy)
        {
            while (Vector3.Distance(cursor.transform.position, to) > 0.01f)
            {
                // Lerp by 0.07 each frame covers 7% of the remaining distance, so the cursor slows
                // as it nears the target. The 0.01 threshold and the snap below end each leg in
                // finite time.
                cursor.transform.position = Vector3.Lerp(cursor.transform.position, to, 0.07f);
                yield return null;
            }

            cursor.transform.position = to;

            while (Vector3.Distance(cursor.transform.position, from) > 0.01f)
            {
                cursor.transform.position = Vector3.Lerp(cursor.transform.position, from, 0.07f);
                yield return null;
            }
            cursor.transform.position = from;

            yield return null;
        }

        cursor.GetComponent<tk2dSprite>().SortingOrder = 80;
    }

    public void HideGameShowMenu()
    {
        //HIDE WON PANEL and show main menu
        StartCoroutine(HideGameWon());
        cursor.SetActive(false);
        TriggerGame();
        ShowMenu(0);

        if (GFM.unlockClassicMode || GFM.unlockMovingMode)
        {
            StartCoroutine(UnlockModes());
        }

    }

    /// <summary>
    /// Unlocks run one after another, classic first, each awaited. Each flag is cleared only after
    /// its lock animation finishes, so the check in ShowGameWon still sees it while the animation
    /// is playing.
    /// </summary>
    IEnumerator UnlockModes()
    {
        if (GFM.unlockClassicMode)
        {
            yield return StartCoroutine(classicLock.UnlockMe());
            GFM.unlockClassicMode = false;
        }

        if (GFM.unlockMovingMode)
        {
            yield return StartCoroutine(movingLock.UnlockMe());
            GFM.unlockMovingMode = false;
        }
    }


    public IEnumerator HideGameWon()
    {
        //hide hint - so that its not showing up after game won again
        GFM.GM.HideHint();
        yield return StartCoroutine(SlideGameWon(false));
        foreach (CompleteMrkva c in wonMrkvas)
        {
            c.gameObject.SetActive(false);
        }
    }

    private IEnumerator SlideGameWon(bool inOut)
    {
        // An inactive panel means it belongs to a UI that is not shown, so nothing slides. The
        // same rule applies to the quit and pause panels below.
        if (!gameWon.gameObject.activeInHierarchy)
        {
            yield break;
        }

        if (inOut)
        {
            // Toggling the panel off and on around the reset makes it reappear from its start
            // position instead of jumping visibly from wherever the last slide left it.
            gameWonBackground.gameObject.SetActive(false);
            gameWon.gameObject.SetActive(false);

            gameWonBackground.localPosition = winPos;
            gameWon.localPosition = -winPos;

            gameWonBackground.gameObject.SetActive(true);
            gameWon.gameObject.SetActive(true);

            StartCoroutine(Tween.MoveToLocalPosition(gameWonBackground, Vector3.zero, 0.5f));
            StartCoroutine(Tween.MoveToLocalPosition(gameWon, Vector3.zero, 0.5f));
        }
        else
        {
            StartCoroutine(Tween.MoveToLocalPosition(gameWonBackground, new Vector2(12f, 0), 0.5f));
            StartCoroutine(Tween.MoveToLocalPosition(gameWon, new Vector2(-12f, 0), 0.5f));
        }

        // Returns after 0.4 s, before the 0.5 s tweens end, so callers can continue while the
        // panel is still settling.
        yield return new WaitForSeconds(0.4f);
    }

    IEnumerator ShowMrkvas()
    {
        //sound
        GFM.AM.PlayAudioClip(GFM.GM.collectedStars + 9);

        //show all star mrkvas
        for (int i = 0; i < GFM.GM.collectedStars; i++)
        {
            wonMrkvas[i].gameObject.SetActive(true);
            wonMrkvas[i].ShowMrkva();
            yield return new WaitForSeconds(0.15f);
            topMrkvas[i].SetActive(true);
            yield return new WaitForSeconds(0.4f);
        }
    }

    public IEnumerator ShowHideQuitGame(bool showHide)
    {
        //if it is not the screen u are touching right now
        if (!quitScreen.gameObject.activeInHierarchy)
        {
            yield break;
        }

        if (showHide)
        {
            quitScreenBackground.gameObject.SetActive(false);
            quitScreen.gameObject.SetActive(false);

            quitScreenBackground.localPosition = quitPos;
            quitScreen.localPosition = -quitPos;

            quitScreenBackground.gameObject.SetActive(true);
            quitScreen.gameObject.SetActive(true);

            StartCoroutine(Tween.MoveToLocalPosition(quitScreenBackground, Vector3.zero, 0.5f));
            StartCoroutine(Tween.MoveToLocalPosition(quitScreen, Vector3.zero, 0.5f));
        }
        else
        {
            StartCoroutine(Tween.MoveToLocalPosition(quitScreenBackground, new Vector2(0, -21f), 0.5f));
            StartCoroutine(Tween.MoveToLocalPosition(quitScreen, new Vector2(0, 21), 0.5f));
        }
    }

    public IEnumerator ShowHidePauseGame(bool showHide)
    {
        //if it is not the screen u are touching right now
        if (!pauseGame.gameObject.activeInHierarchy)
        {
            yield break;
        }

        if (showHide)
        {
            pauseGameBackground.gameObject.SetActive(false);
            pauseGame.gameObject.SetActive(false);

            pauseGameBackground.localPosition = pausePos;
            pauseGame.localPosition = -pausePos;

            pauseGameBackground.gameObject.SetActive(true);
            pauseGame.gameObject.SetActive(true);

            // Waits one frame after reactivation before the tweens start moving the pause panel.
            yield return new WaitForEndOfFrame();
            StartCoroutine(Tween.MoveToLocalPosition(pauseGameBackground, Vector3.zero, 0.5f));
            StartCoroutine(Tween.MoveToLocalPosition(pauseGame, Vector3.zero, 0.5f));
        }
        else
        {
            StartCoroutine(Tween.MoveToLocalPosition(pauseGameBackground, new Vector2(-12f, 0), 0.5f));
            StartCoroutine(Tween.MoveToLocalPosition(pauseGame, new Vector2(12f, 0), 0.5f));
        }

        yield return new WaitForSeconds(0.4f);
    }

    #endregion

    void OnApplicationFocus(bool hasFocus)
    {
        //Called when the application gains or losses focus, meaning that the player switches between your app and third party apps or tools.
        if (!GFM.gameStarted)
        {
            return;
        }

        // Audio pauses on focus loss and resumes on focus gain, but only for channels enabled
        // under the master, so disabled channels are never started. Nothing runs before the game
        // has started.
        if (!hasFocus)
        {
            if (GFM.allSounds)
            {
                if (GFM.sounds)
                {
                    GFM.AM.StartOrStopSounds(false);
                }

                if (GFM.music)
                {
                    GFM.AM.StartOrStopMusic(false);
                }
            }
        }
        else
        {
            if (GFM.allSounds)
            {
                if (GFM.sounds)
                {
                    GFM.AM.StartOrStopSounds(true);
                }

                if (GFM.music)
                {
                    GFM.AM.StartOrStopMusic(true);
                }
            }
        }
    }

}
