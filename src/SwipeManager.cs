/*
 * Lets the player drag one movable tile with a single finger into an empty neighbouring cell of
 * GM.gameTiles. A touch that begins on a corner, straight or empty tile records that tile and its
 * grid cell. While the finger moves, CheckDragging fixes one direction and DragWithFinger slides
 * the tile along that axis. Passing a distance threshold during the drag or on release starts
 * ExecMove, which finishes the slide, updates the grid, records the move and checks for a win or a
 * hint match. Swipe state lives in fields shared by these steps and is cleared by
 * ResetSwipeVariables.
 */
using UnityEngine;
using System.Collections;

public class SwipeManager : MonoBehaviour
{

    #region VARIABLES

    public GameManager GM;

    /// <summary>
    /// True from the moment a valid tile is touched until the swipe ends or is cancelled; dragging
    /// only runs while it is set.
    /// </summary>
    private bool check = false;
    private Vector2 firstPress;
    private Tiles tileScript;
    private GameObject swipedTile;
    /// <summary>
    /// Current touch, refreshed each frame before the other methods read it.
    /// </summary>
    private Touch t;

    private Transform tileTransform;
    private Vector2 oldPosition;

    private Vector2 actualTouchPosition;
    /// <summary>
    /// Distance between the finger and the tile along the drag axis, measured on the first drag
    /// frame so the tile keeps its grab point; 0 means not yet measured.
    /// </summary>
    private float offset;

    /// <summary>
    /// Grid cell of the swiped tile, derived from its local position; ExecMove moves these to the
    /// new cell.
    /// </summary>
    private int oldPosX;
    private int oldPosY;

    //1=>up, 2=>right, 3=>bottom, 4=>left, 9=>nothing
    private uint direction;

    /// <summary>
    /// Set once the direction is fixed, so later finger movement cannot change it within one swipe.
    /// </summary>
    private bool dirCheck;
    /// <summary>
    /// True while a move started during the drag is running, so the release does not start a second
    /// move.
    /// </summary>
    private bool moving = false;

    #endregion

    // Update is called once per frame
    void Update()
    {
        // Only single-finger input is handled; two or more touches are ignored.
        if (Input.touchCount > 0 && Input.touchCount <= 1)
        {
            t = Input.GetTouch(0);

            //CHOOSE TILE FOR SWIPE
            if (t.phase == TouchPhase.Began)
            {
                // Raycast from the touch point in world space; start and end tiles carry other
                // tags, so they cannot be picked.
                RaycastHit2D h = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(t.position), -Vector2.up);

                if (h.collider != null && (
                    h.collider.tag == "corner" 
                    || h.collider.tag == "straight" 
                    || h.collider.tag == "empty"))
                {
                    firstPress = t.position;

                    swipedTile = h.collider.gameObject;
                    tileTransform = swipedTile.transform;
                    tileScript = swipedTile.GetComponent<Tiles>();

                    oldPosition = tileTransform.localPosition;
                    // The spacing is 2.05 horizontally and 1.85 vertically, so a local position of
                    // (2.05, 3.7) gives cell (1, 2).
                    oldPosX = Mathf.RoundToInt(oldPosition.x / 2.05f);
                    oldPosY = Mathf.RoundToInt(oldPosition.y / 1.85f);
                    check = true;
                }
            }

            //WHEN CHOSED
            if (check && tileScript.playing)
            {
                CheckDragging();

                DragWithFinger();

                if (t.phase == TouchPhase.Ended)
                {
                    if (!moving && tileScript.playing)
                    {
                        // Released before the 0.5 trigger in DragWithFinger, a drag over 0.25
                        // still completes the move, while a shorter one slides the tile back.
                        // ExecMove reads direction before its first yield, so the reset below does
                        // not change the move.
                        if (Vector2.Distance(oldPosition, tileTransform.localPosition) > 0.25f)
                        {
                            StartCoroutine(ExecMove());
                        }
                        else
                        {
                            StartCoroutine(tileScript.MoveTowardsTarget(oldPosition, GM));
                        }
                    }
                    moving = false;

                    //RESET VARIABLES
                    ResetSwipeVariables();
                }
            }

            // A revert request raised elsewhere cancels the swipe, sends the tile back to where
            // the touch began and clears the request; it is only checked while a touch is present.
            if (GM.GFM.revertMoveInMovingMode)
            {
                moving = false;

                //RESET VARIABLES
                ResetSwipeVariables();

                StartCoroutine(tileScript.MoveTowardsTarget(oldPosition, GM));

                GM.GFM.revertMoveInMovingMode = false;
            }
        }
    }

    /// <summary>
    /// Cast FROM TOUCH POSITION to WORLD POSITION and compare with FIRST TOUCH POSITION
    /// </summary>
    void CheckDragging()
    {
        // The 0.3 threshold is in world units, but the direction comes from the screen-space
        // delta, where the larger axis wins and ties count as vertical. E.g. a delta of (30, -10)
        // gives right (2).
        if (!dirCheck && Vector2.Distance(Camera.main.ScreenToWorldPoint(t.position), Camera.main.ScreenToWorldPoint(firstPress)) > 0.3f)
        {
            dirCheck = true;

            Vector2 diference = t.position - firstPress;

            //SWIPE IN HORIZONTAL DIRECTION
            if (Mathf.Abs(diference.x) > Mathf.Abs(diference.y))
            {
                //right
                if (diference.x > 0)
                {
                    direction = 2;
                }
                //left
                else
                {
                    direction = 4;
                }
            }
            else //vertical direction
            {
                //top
                if (diference.y > 0)
                {
                    direction = 1;
                }
                //bottom
                else
                {
                    direction = 3;
                }
            }
        }
    }

    void DragWithFinger()
    {
        switch (direction)
        {
            #region TOP
            // Up is allowed only below the top row, into an empty cell and for a movable tile. The
            // tile follows the finger's y minus the grab offset with x held fixed; if it is
            // dragged below its start row it snaps back and the swipe ends.
            case 1:
                //move only to top && actual place in array is empty && only movable tiles can move
                if (oldPosY < GM.LLM.sizeOfGame - 1 && GM.gameTiles[oldPosX, oldPosY + 1] == null && tileScript.movable)
                {
                    //cast into world position
                    actualTouchPosition = Camera.main.ScreenToWorldPoint(t.position);
                    actualTouchPosition.x = tileTransform.position.x;

                    //for smooth drug and drop
                    if (offset == 0)
                    {
                        offset = actualTouchPosition.y - tileTransform.position.y;
                    }
                    actualTouchPosition.y -= offset;
                    tileTransform.position = actualTouchPosition;

                    if (Mathf.RoundToInt(tileTransform.localPosition.y / 1.85f) < oldPosY)
                    {
                        tileTransform.localPosition = oldPosition;

                        //RESET VARIABLES
                        ResetSwipeVariables();
                    }
                }
                break;
            #endregion

            #region RIGHT
            // Right works like up along x: it needs a free cell to the right and snaps back if the
            // tile is dragged left of its start column.
            case 2:
                //move only to right && actual place in array is empty && only movable tiles can move
                if (oldPosX < GM.LLM.sizeOfGame - 1 && GM.gameTiles[oldPosX + 1, oldPosY] == null && tileScript.movable)
                {
                    //cast into world position
                    actualTouchPosition = Camera.main.ScreenToWorldPoint(t.position); 
                    actualTouchPosition.y = tileTransform.position.y;

                    //for smooth drug and drop 
                    if (offset == 0)
                    { 
                        offset = actualTouchPosition.x - tileTransform.position.x;
                    }
                    actualTouchPosition.x -= offset;
                    tileTransform.position = actualTouchPosition;

                    if (Mathf.RoundToInt(tileTransform.localPosition.x / 2.05f) < oldPosX)
                    {
                        tileTransform.localPosition = oldPosition;

                        //RESET VARIABLES
                        ResetSwipeVariables();

                    }
                }
                break;
            #endregion
            #region BOTTOM
            // Down mirrors up: it needs a row below and snaps back if the tile is dragged above
            // its start row.
            case 3:
                //move only to bottom && actual place in array is empty && only movable tiles can move
                if (oldPosY > 0 && GM.gameTiles[oldPosX, oldPosY - 1]==null && tileScript.movable)
                {
                    //cast into world position
                    actualTouchPosition = Camera.main.ScreenToWorldPoint(t.position);
                    actualTouchPosition.x = tileTransform.position.x;

                    //for smooth drug and drop
                    if (offset == 0)
                    {
                        offset = actualTouchPosition.y - tileTransform.position.y;
                    }
                    actualTouchPosition.y -= offset;
                    tileTransform.position = actualTouchPosition;

                    if (Mathf.RoundToInt(tileTransform.localPosition.y / 1.85f) > oldPosY)
                    {
                        tileTransform.localPosition = oldPosition;

                        //RESET VARIABLES
                        ResetSwipeVariables();
                    }
                }
                break;
            #endregion
            #region LEFT
            // Left mirrors right: it needs a column to the left and snaps back if the tile is
            // dragged right of its start column.
            case 4:
                //move to left 
                if (oldPosX > 0 && GM.gameTiles[oldPosX - 1, oldPosY] == null && tileScript.movable)
                {
                    //cast into world position
                    actualTouchPosition = Camera.main.ScreenToWorldPoint(t.position);
                    actualTouchPosition.y = tileTransform.position.y;

                    //for smooth drug and drop
                    if (offset == 0)
                    {
                        offset = actualTouchPosition.x - tileTransform.position.x;
                    }
                    actualTouchPosition.x -= offset;
                    tileTransform.position = actualTouchPosition;

                    if (Mathf.RoundToInt(tileTransform.localPosition.x / 2.05f) > oldPosX)
                    {
                        tileTransform.localPosition = oldPosition;

                        //RESET VARIABLES
                        ResetSwipeVariables();
                    }
                }
                break;
            #endregion
            default:
                break;
        }

        // Once the tile is more than 0.5 local units from its start, the move is committed while
        // the finger is still down. moving blocks a second ExecMove on release, and clearing check
        // stops further dragging.
        if (Vector2.Distance(oldPosition, tileTransform.localPosition) > 0.5 && !moving)
        {
            if (tileScript.playing)
            {
                StartCoroutine(ExecMove());
            }
            moving = true;

            //RESET VARIABLES
            check = false;
            dirCheck = false;
            offset = 0;
        }
    }

    IEnumerator ExecMove()
    {
        Vector2 placeToGo = Vector2.zero;
        // Directions 1 to 4 become 0 to 3 (up, right, down, left) for the move history.
        int executedMove = (int)direction - 1;

        bool foundPath = false;
        bool removingMove = false;

        GM.GFM.AM.PlayTileSwipeSound();

        switch (direction)
        {
            case 1:
                placeToGo = Vector2.up * 1.85f;
                break;
            case 2:
                placeToGo = Vector2.right * 2.05f;
                break;
            case 3:
                placeToGo = Vector2.down * 1.85f;
                break;
            case 4:
                placeToGo = Vector2.left * 2.05f;
                break;
            default:
                placeToGo = Vector2.zero;
                break;
        }

        // Waits until the tile reaches its new position before the grid is changed.
        yield return StartCoroutine(tileScript.MoveTowardsTarget(oldPosition + placeToGo, GM));

        GM.gameTiles[oldPosX, oldPosY] = null;

        // Converts the position offset back into a cell step, e.g. right gives 2.05 / 2.05 = 1, so
        // oldPosX grows by one.
        oldPosX += Mathf.RoundToInt(placeToGo.x / 2.05f);
        oldPosY += Mathf.RoundToInt(placeToGo.y / 1.85f);

        GM.gameTiles[oldPosX, oldPosY] = swipedTile;

        //KONTROLA PRIPADNE PROHLADANIE CESTY
        if (!removingMove && GM.playing)
        {
            // Moves are recorded only while the game is playing, and the path check is skipped in
            // hint mode.
            GM.movesHistory.Add(new MovesHistory(tileScript.gameId, executedMove));

            if (!GM.enabledHint)
            {
                foundPath = GM.PathFinder();
            }
        }

        //nastavenie vsetkych prvkov na povodnu cestu
        if (GM.enabledHint && !removingMove)
        {
            //1 == classic levels
            if (GM.typeOfThisLevel != 2)
            {
                // In hint mode the last recorded move is compared with the expected hint move,
                // which is GM.move for level types other than 2 and GM.movingMove for type 2. A
                // different move is undone with BackupFromMove; a matching one hides the hand and
                // sets hintMove.
                if (GM.movesHistory[GM.movesHistory.Count - 1].id != GM.move.id || GM.movesHistory[GM.movesHistory.Count - 1].move != GM.move.move)
                {
                    GM.BackupFromMove();
                }
                else
                {
                    GM.hand.SetActive(false);
                    GM.hintMove = true;
                }
            }
            //2 == moving levels
            else
            {
                if (GM.movesHistory[GM.movesHistory.Count - 1].id != GM.movingMove.id || GM.movesHistory[GM.movesHistory.Count - 1].move != GM.movingMove.move)
                {
                    GM.BackupFromMove();
                }
                else
                {
                    GM.hand.SetActive(false);
                    GM.hintMove = true;
                }
            }
        }

        if (GM.typeOfThisLevel != 1)
        {
            // The moves counter is refreshed for every level type except 1.
            GM.UIM.RefreshMovesCount();
        }

        // A found path wins only while the game is still playing; foundPath stays false in hint
        // mode.
        if (foundPath && GM.playing)
        {
            GM.LevelWon();
        }

        // Ends the move so a new swipe can start; 9 is the no-direction value.
        moving = false;
        direction = 9;

        yield return null;
    }

    /// <summary>
    /// Cancels the current swipe without touching moving or the tile's position.
    /// </summary>
    void ResetSwipeVariables()
    {
        check = false;
        dirCheck = false;
        offset = 0;
        direction = 9;
    }
}
