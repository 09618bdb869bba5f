/*
 * Drives the bunny that walks along a spline of tiles: it scales the bunny in at the path's start,
 * idles until a walk begins, then crosses tiles one by one while picking a facing sprite, eating
 * carrots and reacting to the tiles it overlaps. The Init coroutine must run before Move, because
 * ShowBunny halves desiredScale and ShowFullSizedBunny doubles it back. progress (position within
 * one tile) and tileProgress (index into spline.tilesCreatingSpline) are shared by every movement
 * coroutine and by the trigger handlers, which add tiles to the spline or remove them while a walk
 * runs. Init(float) with a positive time starts a countdown, after which the bunny walks by
 * itself. For level type 2 the end of the walk decides whether the level fails.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bunny : MonoBehaviour
{
    /// <summary>
    /// Supplies positions through GetPoint(t, tileIndex) and holds the ordered tile list the bunny
    /// walks; the trigger handlers below grow and shrink that list during a walk.
    /// </summary>
    public BezierSpline spline;                             //For getting tile positions .spline
    public GameFlowManager GFM;
    /// <summary>
    /// Each frame progress gains Time.deltaTime / duration, so 0.25 crosses a tile in a quarter
    /// second and the value 2 set by FasterReleased takes two seconds.
    /// </summary>
    public float duration = 0.25f;                          //Time for bunny to move on tile
    /// <summary>
    /// Kept up to date by OnTriggerEnter2D and OnTriggerExit2D; the start tile is added by hand
    /// before an auto-start walk, and WhenMovingCheckIfComplete reads its count.
    /// </summary>
    public List<Tiles> touchingTiles;
    
    /// <summary>
    /// Can overshoot 1 on the last frame of a tile; the movement coroutines treat such a value as a
    /// finished tile and reset it.
    /// </summary>
    private float progress;                                 // from 0 to 1...normal weird stuff
    /// <summary>
    /// Tile and carrot triggers are ignored while this is false, and StartBunny won't start a
    /// second walk while it is true.
    /// </summary>
    public bool moving = false;                             //bool if we are playing
    /// <summary>
    /// Incremented after each crossed tile and lowered by one in OnTriggerEnter2D when an
    /// overlapped tile already on the path is moved to its end.
    /// </summary>
    public int tileProgress = 0;                            //int for getting current spline tile

    public tk2dSpriteAnimator bunnySprite;
    public tk2dSprite bunnyShadow;

    public TMPro.TextMeshPro timeText;                        //time before start text
    public Transform bunnyText;

    /// <summary>
    /// True from the start of the auto-start countdown until Timer ends; FasterPressed uses it to
    /// tell a countdown press from a speed-up press.
    /// </summary>
    private bool runningCor = false;
    /// <summary>
    /// Set by FasterPressed so that Timer leaves its loop on its next tick; Timer clears it again.
    /// </summary>
    private bool breakCoroutine = false;                    //for moving mode

    //stupid variables
    private Transform tr;
    private Vector3 tempVector;
    /// <summary>
    /// The x sign mirrors the side sprite for facing 3. ShowBunny halves this value and
    /// ShowFullSizedBunny doubles it, e.g. (-1,1) becomes (-0.5,0.5) and then (-1,1) again.
    /// </summary>
    private Vector3 desiredScale;

    /// <summary>
    /// Keeps WaitingOnStart looping; ShowBunny sets it and Move clears it when the walk begins.
    /// </summary>
    private bool waiting = false;

    //bunny direction ->                                    //  0=up,1=left,2=down,3=right
    private int directionOfBunny = 0;

    //tags and strings                                      //Tags for use...
    private string mrkvaTag = "mrkva";                      // as tags
    private string endTag = "end";
    private string hintTag = "hint";

    private string bunnyUp = "BunnyUp";                      //0
    private string bunnyDown = "BunnyDown";                  //2
    private string bunnySide = "BunnySide";                  //1 or 3
    private string bunnyUpEat = "BunnyUpEat";                      //0
    private string bunnyDownEat = "BunnyDownEat";                  //2
    private string bunnySideEat = "BunnySideEat";                  //1 or 3
    private string bunnyExplode = "BunnyExplode";                  //exploding;

    private void Awake()
    {
        // Cached because the movement coroutines read and write the transform every frame.
        tr = transform;
        tempVector = Vector3.zero;
    }
    

    private void Start()
    {
        moving = false;                                     // get bunny ready for init
        // Starts invisible; ShowBunny grows it later.
        tr.localScale = Vector2.zero;
    }


    /// <summary>
    /// Leaves the bunny half-sized and idling on the path's start point with progress and
    /// tileProgress at 0, and chooses its facing from a point 0.2 into the current tile.
    /// </summary>
    public IEnumerator Init()
    {
        moving = false;
        bunnyText.localScale = Vector3.zero;
        bunnySprite.StopAndResetFrame();

        progress = 0f;

        tr.localScale = new Vector3(0f, 0f);                // set bunny at first tile and position.z to default
        tr.position = spline.GetPoint(progress, 0);
        // The facing is chosen by comparing the bunny with this point. Horizontal offsets beyond
        // 0.1 are tested before vertical ones, and if both offsets lie within 0.1 the previous
        // facing is kept.
        tempVector = spline.GetPoint(0.2f, tileProgress);

        //get direction for sprite
        if (tr.position.x - tempVector.x < -0.1f)
        {
            // Reached when the point lies more than 0.1 to the right: bunny x 0 and point x 1 give
            // 0 - 1 = -1, which is below -0.1.
            directionOfBunny = 1;
        }
        else if (tr.position.x - tempVector.x > 0.1f)
        {
            // Reached when the point lies more than 0.1 to the left; facing 3 mirrors the side
            // sprite through a negative x scale.
            directionOfBunny = 3;
        }
        else if (tr.position.y - tempVector.y < -0.1f)
        {
            // Reached when the point lies more than 0.1 above the bunny.
            directionOfBunny = 0;
        }
        else if (tr.position.y - tempVector.y > 0.1f)
        {
            // Reached when the point lies more than 0.1 below the bunny.
            directionOfBunny = 2;
        }
        // Writes desiredScale and a still first frame instead of the transform, which stays at
        // zero scale until ShowBunny grows it.
        RotateBunnyOnStart();

        yield return new WaitForEndOfFrame();               // wait for end of frame...there was grid error on some phones without this (zoom was too small cuz of bad frame drop on some phones)

        // Awaited, so the reset below happens only once the bunny is visible; the idle wait
        // started inside keeps running afterwards.
        yield return StartCoroutine(ShowBunny());           //scale up bunny

        // Resets the walk state so that Move starts from the first tile, whatever tileProgress
        // held before.
        progress = 0f;
        tileProgress = 0;
        tr.position = spline.GetPoint(progress, 0);         //wait for user to press Play
    }


    /// <summary>
    /// Grows the bunny from zero to half of desiredScale, then starts WaitingOnStart without
    /// awaiting it.
    /// </summary>
    private IEnumerator ShowBunny()                         //Scale up bunny
    {
        timeText.text = string.Empty;
        desiredScale = desiredScale / 2f;

        while (Mathf.Abs(tr.localScale.x) < 0.45f)
        {
            // Each frame adds a fixed step of desiredScale times fixedDeltaTime times 10, not
            // scaled by frame time. With a fixedDeltaTime of 0.02 and a halved x of 0.5, that is
            // 0.1 per frame, so the loop ends after 5 frames. Abs keeps the test working when
            // desiredScale.x is negative.
            tr.localScale += new Vector3(desiredScale.x * Time.fixedDeltaTime * 10f, desiredScale.y * Time.fixedDeltaTime * 10f);
            yield return null;
        }

        // Snaps to the exact half scale, because the loop stops at the first value of 0.45 or
        // more, which need not equal the target.
        tr.localScale = desiredScale;

        waiting = true;
        StartCoroutine(WaitingOnStart());
    }


    /// <summary>
    /// Loops once per frame while waiting is true, bouncing the bunny and periodically popping
    /// bunnyText in and out.
    /// </summary>
    private IEnumerator WaitingOnStart()
    {
        float time = 0f;

        bool textCanChange = true;

        // Kept in a variable so the same bounce can be stopped once waiting ends.
        IEnumerator bouncing = Tween.BounceLocalScale(tr, 0.02f, 0.25f);
        StartCoroutine(bouncing);

        while (waiting)
        {
            // time advances only in this loop, so it pauses while the awaited text tweens below
            // run.
            time += Time.deltaTime;

            // Level type 2 uses shorter timings: the text appears after 3 s and hides after 6 s,
            // against 15 s and 23 s otherwise. Each hide resets time, so the cycle repeats.
            if (GFM.GM.typeOfThisLevel != 2)
            {
                // textCanChange alternates, so each show and each hide fires once per cycle.
                if (time > 15f && textCanChange)
                {
                    textCanChange = false;
                    yield return StartCoroutine(Tween.ScaleToLocalScaleWithOvershoot(bunnyText, Vector3.one, 7f, 3f));
                }
                if (time > 23f && !textCanChange)
                {
                    textCanChange = true;
                    time = 0f;
                    yield return StartCoroutine(Tween.ScaleToLocalScale(bunnyText, Vector3.zero, 0.25f));
                }
            }
            else
            {
                if (time > 3f && textCanChange)
                {
                    textCanChange = false;
                    yield return StartCoroutine(Tween.ScaleToLocalScaleWithOvershoot(bunnyText, Vector3.one, 7f, 3f));
                }
                if (time > 6f && !textCanChange)
                {
                    textCanChange = true;
                    time = 0f;
                    yield return StartCoroutine(Tween.ScaleToLocalScale(bunnyText, Vector3.zero, 0.25f));
                }
            }

            yield return new WaitForEndOfFrame();
        }

        // Stopping the bounce leaves the scale wherever it was; ShowFullSizedBunny later snaps it
        // to an exact value.
        StopCoroutine(bouncing);
        StartCoroutine(Tween.ScaleToLocalScale(bunnyText, Vector3.zero, 0.05f));
    }


    /// <summary>
    /// Doubles desiredScale back to full size, grows the bunny from about half scale until |x|
    /// reaches 0.95 at half the rate used by ShowBunny, then snaps to the exact value.
    /// </summary>
    private IEnumerator ShowFullSizedBunny()
    {
        desiredScale = desiredScale * 2f;

        while (Mathf.Abs(tr.localScale.x) < 0.95f)
        {
            tr.localScale += new Vector3(desiredScale.x * Time.fixedDeltaTime * 5, desiredScale.y * Time.fixedDeltaTime * 5);
            yield return null;
        }

        tr.localScale = desiredScale;
    }


    /// <summary>
    /// A zero or negative timeToStart leaves the bunny waiting for a manual start; a positive value
    /// runs the countdown.
    /// </summary>
    public void Init(float timeToStart)                     // wait X seconds and start playing
    {
        moving = false;                                     //reset variables...all needed variables are already set in their IEmumerators (see above)

        if (timeToStart <= 0f)
        {
            return;
        }

        progress = 0;
        // Puts the bunny back on the start point before the countdown.
        tr.position = spline.GetPoint(progress, 0);
        
        StartCoroutine(MovingBunnyMovement(timeToStart));   //all good...this should work magic
    }
    

    /// <summary>
    /// Runs one full walk: it ends the idle wait, grows the bunny to full size and crosses tiles
    /// until tileProgress reaches the tile count. Then it stops the animation and the sound and
    /// checks the outcome.
    /// </summary>
    private IEnumerator Move()                              //Move bunny through all tiles
    {
        // Ends the WaitingOnStart loop, which stops the idle bounce and hides the text.
        waiting = false;
        yield return new WaitForEndOfFrame();

        yield return StartCoroutine(ShowFullSizedBunny());

        bool speed;
        // Only durations below 0.18 s per tile pick the fast sound. None of the values this class
        // sets (0.25, 0.28 and 2) is below that, so those pass false.
        if (duration < 0.18f)
        {
            speed = true;
        }
        else
        {
            speed = false;
        }

        GFM.AM.PlayBunnySound(speed);

        // The count is read on each pass, so tiles that OnTriggerEnter2D appends during the walk
        // extend it, and removals shorten it.
        while (tileProgress < spline.tilesCreatingSpline.Count)
        {
            yield return StartCoroutine(MoveBunny());

            // Hides the target once the bunny is within two of pathCount, but only when GM.playing
            // is false, the target is still shown and the level has no hint; e.g. pathCount 8
            // hides it from tileProgress 6 on. The hide is started, not awaited.
            if (!GFM.GM.playing && GFM.GM.target.gameObject.activeInHierarchy && tileProgress >= GFM.GM.pathCount - 2 && !GFM.GM.containsHint)
            {
                StartCoroutine(GFM.GM.target.HideTarget());
            }
        }

        //when bunny completes reset to last tile 
        moving = false;

        // Stops the animator until it reports that it is not playing, then shows frame 1 as the
        // resting pose.
        while (bunnySprite.Playing == true)
        {
            bunnySprite.Stop();
            yield return null;
        }

        bunnySprite.SetFrame(1);

        GFM.AM.StopBunnySound();

        // Not awaited; the outcome check acts only for level type 2.
        StartCoroutine(WhenMovingCheckIfComplete());
    }


    /// <summary>
    /// Crosses one tile: it picks a facing from a point 0.2 into the tile, moves progress from 0 to
    /// 1 with frame time, picks the facing again halfway for tiles that turn, and then advances
    /// tileProgress.
    /// </summary>
    private IEnumerator MoveBunny()                         //move through the current spline tile
    {
        // A previous tile leaves progress at or above 1; resetting it here starts this tile at its
        // beginning.
        if (progress >= 1f)
        {
            progress = 0f;
        }

        // Uses the same facing rule as Init: horizontal offsets over 0.1 decide first, then
        // vertical ones, and otherwise the facing stays unchanged.
        tempVector = spline.GetPoint(0.2f,tileProgress);

        if (tr.position.x - tempVector.x < - 0.1f)
        {
            directionOfBunny = 1;
        }
        else if (tr.position.x - tempVector.x > 0.1f)
        {
            directionOfBunny = 3;
        }
        else if (tr.position.y - tempVector.y < -0.1f)
        {
            directionOfBunny = 0;
        }
        else if (tr.position.y - tempVector.y > 0.1f)
        {
            directionOfBunny = 2;
        }

        // Not awaited: it may wait for an eating clip to end before it switches to the walk clip,
        // while the bunny keeps moving.
        StartCoroutine(RotateBunny());

        while (progress < 1f)
        {
            // Example: a duration of 0.25 at 60 fps adds about 0.067 per frame, so a tile takes
            // about 15 frames. The last step can push progress past 1, and that point is still
            // applied below.
            progress += Time.deltaTime / duration;

            // While progress is between 0.5 and 0.7 the facing is sampled again from the point at
            // 0.9, so a curved tile turns the sprite toward its far end. RotateBunny is started
            // again on every frame inside this window.
            if(progress >= 0.5f && progress < 0.7f)
            {
                tempVector = spline.GetPoint(0.9f, tileProgress);

                if (tr.position.x - tempVector.x < -0.1f)
                {
                    directionOfBunny = 1;
                }
                else if (tr.position.x - tempVector.x > 0.1f)
                {
                    directionOfBunny = 3;
                }
                else if (tr.position.y - tempVector.y < -0.1f)
                {
                    directionOfBunny = 0;
                }
                else if (tr.position.y - tempVector.y > 0.1f)
                {
                    directionOfBunny = 2;
                }

                StartCoroutine(RotateBunny());
            }
            tr.position = spline.GetPoint(progress, tileProgress);
            yield return null;
        }

        // Advances only after the tile is fully crossed; progress stays at 1 or more for the reset
        // at the top of the next call.
        tileProgress++;
    }
    
    /// <summary>
    /// Sets the facing on desiredScale rather than on the transform and shows the clip's first
    /// frame as a still pose. A facing outside 0 to 3 leaves both unchanged.
    /// </summary>
    private void RotateBunnyOnStart ()
    {
        switch (directionOfBunny)
        {
            case 0:
                desiredScale = new Vector2(1f, 1f);
                bunnySprite.Play(bunnyUp);
                break;
            case 1:
                desiredScale = new Vector2(1f, 1f);
                bunnySprite.Play(bunnySide);
                break;
            case 2:
                desiredScale = new Vector2(1f, 1f);
                bunnySprite.Play(bunnyDown);
                break;
            case 3:
                desiredScale = new Vector2(-1f, 1f);
                bunnySprite.Play(bunnySide);
                break;
        }
        bunnySprite.Stop();
        bunnySprite.SetFrame(1);
    }


    /// <summary>
    /// Applies directionOfBunny to the transform scale and the walk clip. It first waits while an
    /// eating clip plays, so eating isn't cut short. It sets the scale to exactly ±1 in x and 1 in
    /// y, overriding any other scale.
    /// </summary>
    private IEnumerator RotateBunny()
    {
        if (bunnySprite.IsPlaying(bunnyUpEat) || bunnySprite.IsPlaying(bunnyDownEat) || bunnySprite.IsPlaying(bunnySideEat))
        {
            while(bunnySprite.Playing == true)
            {
                yield return null;
            }
        }


        switch (directionOfBunny)
        {
            case 0:
                tr.localScale = new Vector2(1f, 1f);
                bunnySprite.Play(bunnyUp);
                break;
            case 1:
                tr.localScale = new Vector2(1f, 1f);
                bunnySprite.Play(bunnySide);
                break;
            case 2:
                tr.localScale = new Vector2(1f, 1f);
                bunnySprite.Play(bunnyDown);
                break;
            case 3:
                tr.localScale = new Vector2(-1f, 1f);
                bunnySprite.Play(bunnySide);
                break;
        }

        yield return null;
    }


	/// <summary>
	/// Plays the eating clip for the current facing; CheckingAnimation switches back to walking
	/// once the clip ends.
	/// </summary>
	private void OpenMouthAnim()
	{
        switch (directionOfBunny)
        {
            case 0:
                bunnySprite.Play(bunnyUpEat);
                break;
            case 1:
                bunnySprite.Play(bunnySideEat);
                break;
            case 2:
                bunnySprite.Play(bunnyDownEat);
                break;
            case 3:
                bunnySprite.Play(bunnySideEat);
                break;
        }

        StartCoroutine(CheckingAnimation());
    }


    /// <summary>
    /// Polls the animator every frame until the clip stops, then restores the walk clip for the
    /// current facing.
    /// </summary>
    private IEnumerator CheckingAnimation()
    {
        while (true)
        {
            if (bunnySprite.Playing == false)
            {
                break;
            }
            yield return null;
        }
        StartCoroutine(RotateBunny());
        yield return null;
    }


    /// <summary>
    /// Moves the bunny one step in moving mode: from wherever progress lies on the current tile to
    /// that tile's end, then on to the middle of the next tile if one exists.
    /// </summary>
    private IEnumerator MoveMovingBunny()                         //move through the current spline tile
    {
        // Progress of 0.9 or more counts as a finished tile, so the walk restarts at 0. A value of
        // about 0.5, left by the previous call, continues from the middle of the tile.
        if (progress >= 0.9f)
        {
            progress = 0f;
        }


        while (progress < 1f)
        {
            progress += Time.deltaTime/ duration;
            tr.position = spline.GetPoint(progress, tileProgress);

            yield return null;
        }

        // Example: tileProgress 2 with 5 tiles walks tile 2 to its end and tile 3 to 0.5. The
        // caller then raises tileProgress to 3, and the next call resumes at 0.5 on tile 3. On the
        // last tile no next segment is walked.
        if ( spline.tilesCreatingSpline.Count > (tileProgress + 1) )
        {
            progress = 0f;

            while (progress < 0.5f)
            {
                progress += Time.deltaTime / duration;
                tr.position = spline.GetPoint(progress, (tileProgress + 1));

                yield return null;

            }

        }

    }


    /// <summary>
    /// Calls GM.PathFinder after each step, before tileProgress advances to the tile just entered;
    /// moving stays true for the whole run.
    /// </summary>
    public IEnumerator MoveBunnySomeTiles(int numberOfTiles)                          //Move bunny around while in "moving mode" -> since we dont have time for complete spline for some reason =(
    {
        moving = true;

        for (int a = 0; a < numberOfTiles; a++)
        {
            yield return StartCoroutine(MoveMovingBunny());

            GFM.GM.PathFinder();

            tileProgress++;
        }

        moving = false;
    }


    private IEnumerator MovingBunnyMovement(float time)     //After Init is done timer starts and bunny moves without pressed play...everytime a move is completed we use [MoveBunnySomeTiles] and it retraces its steps
    {
        // Marks the countdown as running so that FasterPressed can end it early.
        runningCor = true;
        yield return StartCoroutine(Timer(time));

        // Triggers are ignored while moving is false, so the start tile the bunny already overlaps
        // would otherwise be missing from touchingTiles.
        touchingTiles.Add(GFM.GM.start.GetComponent<Tiles>());

        // Returns at once if a walk is already running.
        yield return StartCoroutine(StartBunny());

        yield return null;
    }


    /// <summary>
    /// During the countdown a press only ends the countdown. Otherwise it sets the tile duration to
    /// 0.28 s and the fast sound, and stops the sound at once if the bunny isn't walking.
    /// </summary>
    public void FasterPressed()                             //Bunny speedup button
    {
        if (runningCor == true)
        {
            breakCoroutine = true;
            runningCor = false;
        }
        else
        {
            duration=0.28f;
            GFM.AM.PlayBunnySound(true);
            if(moving == false)
            {
                GFM.AM.StopBunnySound();
            }
        }
    }


    /// <summary>
    /// Like FasterPressed, it stops the sound again if the bunny isn't walking.
    /// </summary>
    public void FasterReleased()                            // Bunny speedup return to normal
    {
        duration=2f;
        GFM.AM.PlayBunnySound(false);
        if (moving == false)
        {
            GFM.AM.StopBunnySound();
        }
    }


    /// <summary>
    /// Ends early when FasterPressed sets breakCoroutine or when a walk has already started.
    /// </summary>
    private IEnumerator Timer(float time)                   //Update Time and wait x seconds
    {
        float i = 0;

        // Whatever value is passed, the countdown runs 6 seconds.
        if (time != 6)
        {
            time = 6;
        }

        // The sign of the text's x scale follows the bunny's, which is negative for facing 3.
        if (tr.localScale.x < 0)
        {
            timeText.transform.localScale = new Vector2(-1f,1f);
        }
        else
        {
            timeText.transform.localScale = Vector2.one;
        }

        while (i < time)
        {
            if (breakCoroutine == true)
            {
                breakCoroutine = false;
                break;
            }
            if (moving == true)
            {
                break;
            }

            // Ticks every 0.1 s: at i 0 it shows 6 and at i 0.6 it shows 5 (5.4 rounded), so about
            // 60 ticks cover the 6 s.
            timeText.text = (time - i).ToString("F0");
            i+=0.1f;
            yield return new WaitForSeconds(0.1f);
        }

        timeText.text = string.Empty;

        // Once this is cleared, later FasterPressed calls act as speed-up presses.
        runningCor = false;

        yield return null;
    }


    /// <summary>
    /// When a walk is already running, it only clears the countdown text.
    /// </summary>
    public IEnumerator StartBunny()                         //After Timer is done Bunny starts moving
    {
        if (moving == true)
        {
            timeText.text = string.Empty;
            yield break;
        }

        moving = true;
        timeText.text = string.Empty;

        // Awaited, so this coroutine ends only after the walk has finished and its outcome check
        // has started.
        yield return StartCoroutine(Move());
    }


	/// <summary>
	/// While walking, it registers each newly overlapped tile. When the bunny is at one of that
	/// tile's ends, it moves the tile to the end of the spline so the walk continues onto it.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D col)
    {        
		// Carrots and hints are handled by TriggerEnteredFromBox. Tiles already listed are
		// skipped, so each overlap registers a tile once.
		if((col.tag != mrkvaTag && col.tag != hintTag && !touchingTiles.Contains(col.GetComponent<Tiles>())) && moving == true)
        {
            // The last direction entry selects which end point of the last path tile is checked:
            // forSpline[0] when true, forSpline[3] otherwise. A bunny within 0.1 of that point
            // ignores the new tile. Both spline lists must be non-empty here.
            if(spline.direction[spline.direction.Count-1] == true)
            {
                if (Vector2.Distance(tr.position, spline.tilesCreatingSpline[spline.tilesCreatingSpline.Count-1].forSpline[0].transform.position) < 0.1f)
                {
                    return;
                }
            }
            else
            {
                if (spline.direction[spline.direction.Count-1] == false && Vector2.Distance(tr.position, spline.tilesCreatingSpline[spline.tilesCreatingSpline.Count-1].forSpline[3].transform.position) < 0.1f)
                {
                    return;
                }
            }

		    touchingTiles.Add(col.gameObject.GetComponent<Tiles>());

			// Only a tile with one end within 0.3 of the bunny joins the path. A tile already on
			// the path is removed first and tileProgress is lowered by one to offset that removal,
			// then the tile is appended.
			if(CheckIfExitIsNear(col.gameObject.GetComponent<Tiles>()) == true)
    		{
                if (spline.tilesCreatingSpline.Contains(col.gameObject.GetComponent<Tiles>()) == true)
                {
                    spline.RemoveTileAndDirection(col.gameObject.GetComponent<Tiles>());
                    tileProgress -= 1;
                }
                spline.AddToCurve(col.gameObject.GetComponent<Tiles>());
            }
        }
    }


    /// <summary>
    /// Reached through MrkvaEater's trigger. A carrot counts only while walking: it is destroyed,
    /// adds one to collectedStars, plays audio clip index 2 and starts the eating animation. A hint
    /// is taken whether or not the bunny is walking.
    /// </summary>
    public void TriggerEnteredFromBox(Collider2D col)
    {   
        if(col.tag == mrkvaTag && moving == true)
        {
            col.gameObject.GetComponent<Mrkva>().DestroyThisGameObject();
			GFM.GM.collectedStars++;
			GFM.AM.PlayAudioClip(2);
			OpenMouthAnim();
        }
        else if (col.tag == hintTag)
        {
            StartCoroutine(col.gameObject.GetComponent<TargetScript>().HideTarget());
            // Clears the end tile's hint flag once the hint target has been picked up.
            GFM.GM.end.GetComponent<Tiles>().hint = false;
            GFM.HM.AddHintIfTenthLevel();
        }
    }


	/// <summary>
	/// Unregisters a tile the bunny leaves and drops it from the path only if it lies ahead of the
	/// current tile; e.g. with tileProgress 2, a tile at index 4 is removed while one at index 1
	/// stays.
	/// </summary>
	private void OnTriggerExit2D(Collider2D col)            // When against try to exit bunny
	{   
        if(col.tag != mrkvaTag && col.tag != hintTag)
        {
		    touchingTiles.Remove(col.gameObject.GetComponent<Tiles>());

		    if(spline.tilesCreatingSpline.Contains(col.gameObject.GetComponent<Tiles>()) == true)
		    {
                if (spline.tilesCreatingSpline.IndexOf(col.gameObject.GetComponent<Tiles>())>tileProgress)
                {
                    spline.RemoveTileAndDirection(col.gameObject.GetComponent<Tiles>());
                }
			}
        }
    }


    /// <summary>
    /// True when the tile exists, isn't tagged empty, and the bunny is within 0.3 of its
    /// forSpline[0] or forSpline[3] point.
    /// </summary>
    private bool CheckIfExitIsNear(Tiles t)
    {
        if(t == null || t.gameObject.tag == "empty")
        {
            return false;
        }
        if(Vector2.Distance(tr.position, t.forSpline[0].transform.position) < 0.3f || Vector2.Distance(tr.position, t.forSpline[3].transform.position) < 0.3f)
		{
		  return true;
        }
        return false;
    }


    /// <summary>
    /// Acts only for level type 2. Each failure case reverts the move, stops play, freezes the
    /// tiles, plays the explosion and reports LevelFailed. A walk that matches none of the cases
    /// does nothing here.
    /// </summary>
    private IEnumerator WhenMovingCheckIfComplete()
    {
        if (GFM.GM.typeOfThisLevel != 2)
        {
            yield break;
        }

        // The bounds come from the grid size plus a 0.3 margin: for sizeOfGame 4, x must stay
        // within -0.3 to 6.45 (3 × 2.05 + 0.3) and y within -0.3 to 5.85 (3 × 1.85 + 0.3).
        if(tr.localPosition.x < -0.3f || tr.localPosition.x > ((GFM.LLM.sizeOfGame - 1) * 2.05f)+0.3f || tr.localPosition.y < -0.3f || tr.localPosition.y > ((GFM.LLM.sizeOfGame - 1) * 1.85f)+0.3f)
        {
            GFM.revertMoveInMovingMode = true;
            GFM.GM.playing = false;
            GFM.GM.ImobilizeEveryTile();
            yield return StartCoroutine(ExplosionOfTheBunny(false));
            GFM.GM.LevelFailed();
        }
        else if(spline.tilesCreatingSpline.Count>0 && touchingTiles.Count==2 && touchingTiles[1] != null && touchingTiles[1].gameObject.tag != endTag)      //Touching 2 tile because 3rd tile back in history is this tile and 2nd back is start tile
        {
            GFM.revertMoveInMovingMode = true;
            GFM.GM.playing = false;
            GFM.GM.ImobilizeEveryTile();
            yield return StartCoroutine(ExplosionOfTheBunny(false));
            GFM.GM.LevelFailed();
        }
        else if(spline.tilesCreatingSpline.Count>0 && spline.tilesCreatingSpline[spline.tilesCreatingSpline.Count-1].gameObject.tag != endTag)
        {
            GFM.revertMoveInMovingMode = true;
            GFM.GM.playing = false;
            GFM.GM.ImobilizeEveryTile();
            yield return StartCoroutine(ExplosionOfTheBunny(true));
            GFM.GM.LevelFailed();
        }
    }


    /// <summary>
    /// Stops the walk sound, plays the fail sound chosen by the flag, plays the explosion clip,
    /// then fades the sprite and the shadow after 0.4 s.
    /// </summary>
    private IEnumerator ExplosionOfTheBunny(bool waterOrTile)
    {
        GFM.AM.StopBunnySound();
        GFM.AM.PlayFailSound(waterOrTile);

        moving = false;

        bunnySprite.Play(bunnyExplode);

        yield return new WaitForSeconds(0.4f);

        float t = 0;
        while(t<0.32f)
        {
            // Alpha falls by deltaTime/0.32 per frame while t sums the same deltaTime, so over
            // 0.32 s it drops by about 1, from full to nearly clear.
            bunnySprite.Sprite.color -= new Color(0f,0f,0f,Time.deltaTime/0.32f);
            bunnyShadow.color -= new Color(0f, 0f, 0f, Time.deltaTime / 0.32f);

            t += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        yield return null;
    }


    /// <summary>
    /// Snaps the bunny to the middle of its current tile.
    /// </summary>
    public void RefreshPositionOnTile()
    {
        tr.position = spline.GetPoint(0.5f, tileProgress);
    }
}
