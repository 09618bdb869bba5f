/*
 * Runs one level of a tile-moving puzzle in three level types (0, 1, 2): InitiateLevel has LLM
 * build the level into gameTiles, the tiles are revealed one by one, and the bunny is placed at
 * the start tile. PathFinder walks tile exits from the start, or from the bunny's first touching
 * tile, and reports whether they connect to the end tile, counting tiles in pathCount. Hints
 * replay recorded moves by pointing a hand at each tile and waiting for hintMove.
 * LevelWonCoroutine clears unused tiles, grades stars, saves and reopens the menus.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameManager : MonoBehaviour
{
	
	[Header("Managers")]
	public GameFlowManager GFM;
	public UIManager UIM;
	public LoadedLevelManager LLM;
	public BezierSpline SplineM;
	
	[Header("Objects and their parents")]
	public GameObject[,] gameTiles;
	public GameObject start;
	public GameObject end;
	public GameObject bunny;
	public Bunny bunnyScript;
	public Emptys empty;
	public Straights straight;
	public Corners corner;
	public Waterlily leknos;
	public TargetScript target;
	
	[Header("Game stuff")]
	public int tileID;
	public int thisLevelID;
	public int typeOfThisLevel;
	public int collectedStars;
	public GameObject panelBlockingButtons;
	public List<int> path = new List<int>();
	public bool containsHint;
	public bool levelLoaded;
	
	[Header("Tutorial and hints stuff")]
	public GameObject selector;
	public GameObject hand;
	public bool playing = false;
	public bool hintMove = false;
	public bool enabledHint = false;
	public MovesHistory move;
	public MovingMovesHistory movingMove;
	public GameObject currentRef;
	public Tiles firstRef;
	public Tiles nextRef;
	/// <summary>
	/// Number of tiles on the last walked path, counting the first; LevelWonCoroutine uses it to
	/// pace the bunny.
	/// </summary>
	public int pathCount = 0;	
	/// <summary>
	/// The side (0 up, 1 right, 2 down, 3 left) through which the path entered currentRef, so
	/// CheckExit skips it; -2 means no entry yet (the start tile), -1 a broken path and 9 the end
	/// tile.
	/// </summary>
	public int nextExit;
	public List<MovesHistory> movesHistory = new List<MovesHistory>();
	
	[Header("Tag strings")]
	public string endTag = "end";
	public string startTag = "start";
	public string emptyTag = "empty";
	
	void Start()
	{
		HideAll();
	}
	
	void HideAll()
	{
		start.SetActive(false);
		end.SetActive(false);
		bunny.SetActive(false);
		selector.SetActive(false);
		hand.SetActive(false);
	}
	
	
	#region Level won/failed
	/// <summary>
	/// The overlay and the immobilised tiles block further input before the win sequence starts.
	/// </summary>
	public void LevelWon()
    {
		playing = false;
		enabledHint = false;
		UIM.EnableDisablingOverlay(true);
		ImobilizeEveryTile();
		StartCoroutine(LevelWonCoroutine());
	}
	
	public void LevelFailed()
	{
		playing = false;
		enabledHint = false;
		GFM.revertMoveInMovingMode = false;
		ImobilizeEveryTile();
		StartCoroutine(UIM.ShowGameLost());
	}
	
	IEnumerator LevelWonCoroutine()
	{
		HideHint();
		panelBlockingButtons.SetActive(true);
		StartCoroutine(UIM.AnimGoOrComplCoroutine(false));		
		float time = 1.0f;
		bunnyScript.duration = 0.28f;	
		// Non-moving levels scale duration to the path length: a pathCount of 6 gives 3.0 / 6 =
		// 0.5, so longer paths get a shorter duration; moving levels keep 0.28.
		if (typeOfThisLevel != 2)
		{
			time = pathCount;
			bunnyScript.duration = 3.0f / time;
		}
		
		yield return StartCoroutine(bunnyScript.StartBunny());
		
		yield return new WaitForEndOfFrame();
		
		// Moving levels also wait here, frame by frame, until the bunny's moving flag clears.
		if (typeOfThisLevel == 2)
		{
			while(bunnyScript.moving)
			{
				yield return null;
			}
		}
		
		// A type 1 level that ends with no collected stars counts as a loss; the overlay is lifted
		// first because LevelFailed does not change it.
		if (typeOfThisLevel == 1 && collectedStars == 0)
		{
			UIM.EnableDisablingOverlay(false);
			LevelFailed();
			yield break;
		}
		
		// Removes every tile that is not part of the spline, 0.05 s apart. Empty-tagged tiles are
		// always removed; the start and end tag test sits inside the spline loop, so it runs only
		// when tilesCreatingSpline has entries.
		foreach (GameObject go in gameTiles)
		{
			if (go != null)
			{
				bool can = true;
				if (go.tag != emptyTag)
				{
					for (int i = 0; i < SplineM.tilesCreatingSpline.Count; i ++)
					{
						if (go.GetComponent<Tiles>() == SplineM.tilesCreatingSpline[i] || go.tag == startTag || go.tag == endTag)
						{
							can = false;
							break;
						}
					}
				}
				if (can)
				{
					go.GetComponent<Tiles>().DestroyTile();
					yield return new WaitForSeconds(0.05f);
				}
			}
		}
		// The clamp matters only for type 1, where stars are counted by collection; the other
		// types overwrite the value just below.
		if (collectedStars > 3)
		{
			collectedStars = 3;
		}
		
		// Other types grade by move count: with movesForThreeStars 5 and movesForTwoStars 8, 5
		// moves give 3 stars, 7 give 2 and 9 give 1.
		if (typeOfThisLevel != 1)
		{
			if (movesHistory.Count() <= LLM.movesForThreeStars)
			{
				collectedStars = 3;
			}
			
			else if (movesHistory.Count() <= LLM.movesForTwoStars)
			{
				collectedStars = 2;
			}
			
			else
			{
				collectedStars = 1;
			}
			
			yield return new WaitForEndOfFrame();
			
			
			if (typeOfThisLevel == 0)
			{
				yield return StartCoroutine(GFM.SaveClassic());	
			}		
			else if (typeOfThisLevel == 2)
			{
				yield return StartCoroutine(GFM.SaveMoving());	
			}
		}
		
		else
		{
			yield return StartCoroutine(GFM.SaveStar());
		}
		
		yield return new WaitForSeconds(0.15f);
		
		DestroyReferences();
		
		UIM.EnableDisablingOverlay(false);
		
		yield return StartCoroutine(GFM.ReloadLevelMenus());
		StartCoroutine(UIM.ShowGameWon());
	}
	#endregion
	
	
	#region Tile creating and showing
	/// <summary>
	/// Each branch stores the type, resets tileID, has LLM load level id, sizes a square grid from
	/// LLM.sizeOfGame after that load, and only then calls the create step. An unknown type keeps
	/// the previous grid and type but still starts playing.
	/// </summary>
	public void InitiateLevel(int type, int id)
	{
		UIM.EnableDisablingOverlay(true);
		movesHistory.Clear();
		collectedStars = 0;
		switch (type)
		{
			case 0:
				typeOfThisLevel = 0;
				tileID = -1;
				LLM.LoadClassicLevel(id);
				gameTiles = new GameObject[LLM.sizeOfGame, LLM.sizeOfGame];
				LLM.CreateClassicLevel();
				break;
			
			case 1:
				typeOfThisLevel = 1;
				tileID = -1;
				LLM.LoadYummyLevel(id);
				gameTiles = new GameObject[LLM.sizeOfGame, LLM.sizeOfGame];
				LLM.CreateYummyLevel();
				break;
			
			case 2:
				typeOfThisLevel = 2;
				tileID = -1;
				LLM.LoadMovingLevel(id);
				gameTiles = new GameObject[LLM.sizeOfGame, LLM.sizeOfGame];
				LLM.CreateMovingLevel();
				break;
			
			default:
				break;
		}		
		playing = true;
		UIM.SetAllLevelTexts();
		StartCoroutine(InitiateTilesAndBunny());		
	}
	
	/// <summary>
	/// Reuses the existing grid and level type; only history, stars and the hint are reset before
	/// the tiles are shown again.
	/// </summary>
	public void RestartLevel()
	{
		UIM.EnableDisablingOverlay(true);
		HideHint();
		movesHistory.Clear();
		collectedStars = 0;
		
		playing = true;
		UIM.SetAllLevelTexts();
		StartCoroutine(InitiateTilesAndBunny());		
	}
	
	public void StopPlaying()
	{
		HideAll();
		LLM.DestroyLevel();
		playing = false;
		tileID = -1;
	}

	/// <summary>
	/// startend true places the start tile and false the end tile at cell (x, y), using the grid
	/// spacing, and registers it in gameTiles with the current tileID.
	/// </summary>
	public void CreateStartEnd(bool startend, int x, int y, int rotation, bool movable)
	{
		if (startend)
		{
			start.SetActive(true);
			start.transform.localPosition = new Vector3(x * 2.05f, y * 1.85f);
			start.GetComponent<Tiles>().movable = movable;
			start.GetComponent<Tiles>().rotation = rotation;
			gameTiles[x, y] = start;
		}
		else
		{
			end.SetActive(true);
			end.transform.localPosition = new Vector3(x * 2.05f, y * 1.85f);
			end.GetComponent<Tiles>().hint = false;
            if ((thisLevelID + 1) % 10 == 0) // every tenth level
            {
                // The end tile carries a hint only while this tenth level's milestone is
                // uncollected: level id 19 is milestone 2, so it shows a hint while fewer than 2
                // hints of that type are collected.
                switch (typeOfThisLevel) 
                {
                    case 0: // level ids start at 0, hence the +1
						if ((thisLevelID + 1) / 10 > SaveManager.ReturnSaveFile().classicHintsCollected)
						{
							end.GetComponent<Tiles>().hint = true;
						}
						else
						{
							end.GetComponent<Tiles>().hint = false;
						}
                        break;
                    case 1:
						if ((thisLevelID + 1) / 10 > SaveManager.ReturnSaveFile().yummyHintsCollected)
						{
							end.GetComponent<Tiles>().hint = true;
						}
						else
						{
							end.GetComponent<Tiles>().hint = false;
						}
                        break;
                    case 2:
						if ((thisLevelID + 1) / 10 > SaveManager.ReturnSaveFile().movingHintsCollected)
						{
							end.GetComponent<Tiles>().hint = true;
						}
						else
						{
							end.GetComponent<Tiles>().hint = false;
						}
                        break;
                    default:
                        end.GetComponent<Tiles>().hint = false;
                        break;
                }
            }
            else
            {
                end.GetComponent<Tiles>().hint = false;
            }
			end.GetComponent<Tiles>().movable = movable;
			end.GetComponent<Tiles>().rotation = rotation;
			gameTiles[x, y] = end;
		}
		gameTiles[x, y].GetComponent<Tiles>().gameId = tileID;
		gameTiles[x, y].GetComponent<Tiles>().CheckEverything();
	}
	
	/// <summary>
	/// Zero scale hides the bunny while tiles appear; the spline is built from the start tile only
	/// after all tiles are shown, then the bunny is reset and initialised. Level id 0 opens the
	/// hint automatically, and a non-zero LLM.timeToStart re-initialises the bunny with that value
	/// before PathFinder runs once.
	/// </summary>
	IEnumerator InitiateTilesAndBunny()
	{
		bunny.transform.localScale = Vector3.zero;
		yield return new WaitForEndOfFrame();
		yield return StartCoroutine(ShowTiles());
		yield return new WaitForEndOfFrame();
		
		SplineM.InitCurve(start.GetComponent<Tiles>());
		bunnyScript.bunnySprite.Sprite.color = Color.white;
		bunnyScript.bunnyShadow.color = Color.white;
		bunny.SetActive(true);
		yield return new WaitForEndOfFrame();
		bunnyScript.duration = 2.0f;
		bunnyScript.tileProgress = 0;
		bunnyScript.touchingTiles.Clear();
		
		yield return StartCoroutine(bunnyScript.Init());
		DestroyReferences();
		
		
		if (thisLevelID == 0)
		{
			GFM.ShowHint();
		}
		
		yield return new WaitForEndOfFrame();
		if (LLM.timeToStart != 0)
		{
			bunnyScript.touchingTiles.Clear();
			bunnyScript.Init(LLM.timeToStart);
			yield return new WaitForEndOfFrame();
			
			PathFinder();
		}
		UIM.EnableDisablingOverlay(false);
	}
	
	IEnumerator ShowTiles()
	{
		// A two-dimensional array enumerates with y changing fastest, so tiles appear column by
		// column, each 0.025 s after the last with a sound.
		foreach (GameObject go in gameTiles)
		{
			if (go != null)
			{
				go.GetComponent<Tiles>().ShowTile();
				GFM.AM.PlayTileCreationSound();
				yield return new WaitForSeconds(0.025f);
			}
		}
		
		// The target is told whether the end tile carries a hint.
		if (end.GetComponent<Tiles>().hint)
		{			
			containsHint = true;
		}
		else
		{
			containsHint = false;
		}
		
		StartCoroutine(target.ShowTarget(containsHint));
		
		yield return new WaitForEndOfFrame();
	}

	#endregion
	
	
	#region Tile and hint handling
	public void ImobilizeEveryTile()
	{
		foreach (GameObject go in gameTiles)
		{
			if (go != null)
			{
				go.GetComponent<Tiles>().playing = false;
			}
		}
	}

	/// <summary>
	/// Linear search returning the first tile in grid order whose gameId matches, or null when none
	/// does.
	/// </summary>
	public GameObject FindGameObjectFromID(int id)
	{
		foreach (GameObject go in gameTiles)
		{			
			if(go != null && id == go.GetComponent<Tiles>().gameId)
			{
				return go;
			}
		}
		return null;
	}
	
	public IEnumerator PositionHintObjects()
	{
		if (typeOfThisLevel != 2)
		{
			yield return StartCoroutine(PositionClassicHint());
		}
		else
		{
			yield return StartCoroutine(PositionMovingHint());
		}
	}
	
	/// <summary>
	/// Type 0 reads the classic list and any other type the yummy list, indexed by thisLevelID.
	/// Each move waits for the player to perform it; HideHint clears enabledHint, which ends the
	/// loop at its next check. After all moves PathFinder sets pathCount for the win animation,
	/// then LevelWon is called directly.
	/// </summary>
	public IEnumerator PositionClassicHint()
	{
		enabledHint = true;
		yield return new WaitForEndOfFrame();
		Hints thisLevelHint;
        if (typeOfThisLevel == 0) // clasic
            thisLevelHint = GFM.HM.classicHintList[thisLevelID];
        else // yummy
            thisLevelHint = GFM.HM.yummyHintList[thisLevelID];
		
		yield return null;			
		for (int i = 0; i < thisLevelHint.moves.Count(); i ++)
		{
			if (!enabledHint)
				yield break;
			move = thisLevelHint.moves[i];
			yield return StartCoroutine(WaitForMove(thisLevelHint.moves[i].id, thisLevelHint.moves[i].move));
		}
		if (!enabledHint)
			yield break;
		
		PathFinder();
		yield return new WaitForEndOfFrame();
		
		LevelWon();
		yield break;
	}
	
	/// <summary>
	/// PathFinder runs before every step. A step with id 42 advances the bunny numberOfMoves tiles
	/// instead of waiting for a tile move, and the last PathFinder result decides win or loss.
	/// </summary>
	public IEnumerator PositionMovingHint()
	{
		enabledHint = true;
		yield return new WaitForEndOfFrame();
		MovingHints thisLevelHint = GFM.HM.movingHintList[thisLevelID];
		
		int i = 0;
		bunnyScript.tileProgress = 0;
		bunnyScript.duration = 0.25f;
		yield return new WaitForEndOfFrame();
		while (i < thisLevelHint.movingMoves.Count())
		{
			if (!enabledHint)
				yield break;
			PathFinder();
			movingMove = thisLevelHint.movingMoves[i];
			if (movingMove.id == 42)
				yield return StartCoroutine(WaitForBunny(movingMove.numberOfMoves));
			else
				yield return StartCoroutine(WaitForMove(thisLevelHint.movingMoves[i].id, thisLevelHint.movingMoves[i].move));
			i++;
		}
		if (!enabledHint)
			yield break;
		DestroyReferences();
		yield return null;	
		if (PathFinder())
			LevelWon();
		else
			LevelFailed();
	}
	
	public void HideHint()
	{
		enabledHint = false;
		hand.SetActive(false);
		selector.SetActive(false);
	}
	
	/// <summary>
	/// Maps move 0 to 3 to one grid step up, right, down or left; move 1 puts the selector 2.05
	/// right of the tile, and any other value leaves the offset zero. The tile bounces and the hand
	/// sweeps until hintMove is set or the hint is disabled; then both coroutines stop and hintMove
	/// is cleared for the next move.
	/// </summary>
	IEnumerator WaitForMove(int id, int move)
	{
		float x = 0;
		float y = 0;
		switch(move)
		{
			case 0: 
				y = 1.85f;
				break;
			case 1: 
				x = 2.05f;
				break;
			case 2: 
				y = -1.85f;
				break;
			case 3: 
				x = -2.05f;
				break;			
		}
		
		Transform tr = FindGameObjectFromID(id).transform;
		Vector3 pos = tr.localPosition;
		
		// The hand starts a third of a tile right of and half a tile below the tile's centre.
		Vector3 handPos = new Vector3(pos.x + 2.05f/3.0f, pos.y - 1.85f/2.0f);

		selector.transform.localPosition = new Vector3(pos.x + x, pos.y + y);
		selector.SetActive(true);
		
		yield return new WaitForEndOfFrame();
		hand.transform.localPosition = handPos;
		yield return new WaitForEndOfFrame();
		
		IEnumerator bounce = Tween.BounceLocalScale(tr, 0.05f, 1.5f);
		StartCoroutine(bounce);
		
		IEnumerator coroutine = MoveWithHand(handPos, new Vector3(handPos.x + x, handPos.y + y));
		hand.SetActive(true);
		StartCoroutine(coroutine);
		while (!hintMove && enabledHint)
		{
			yield return null;
		}
		hand.SetActive(false);
		StopCoroutine(coroutine);
		StopCoroutine(bounce);
		// The bounce can be stopped mid-scale, so scale is restored explicitly.
		tr.localScale = Vector3.one;
		hintMove = false;
		
		yield break;
	}
	
	IEnumerator WaitForBunny(int numberOfTiles)
	{
		GFM.AM.PlayBunnySound(false);
		selector.SetActive(false);
		yield return StartCoroutine(bunnyScript.MoveBunnySomeTiles(numberOfTiles));
		yield return null;
		selector.SetActive(true);
		GFM.AM.StopBunnySound();
	}
	
	/// <summary>
	/// While the hand is active, each pass eases it toward the target by 3 * deltaTime of the
	/// remaining distance per frame and fades its alpha by 2 per second. Within 0.15 of the target
	/// it snaps back to the start and the next pass restores full colour.
	/// </summary>
	IEnumerator MoveWithHand(Vector3 from, Vector3 to)
	{
		while (hand.activeInHierarchy)
		{
			hand.GetComponent<tk2dSprite>().color = Color.white;
			while (Vector3.Distance(hand.transform.localPosition, to) > 0.15f)
			{
				hand.transform.localPosition = Vector3.Lerp(hand.transform.localPosition, to, 3.0f * Time.deltaTime);
				hand.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, hand.GetComponent<tk2dSprite>().color.a - 2.0f * Time.deltaTime);
				yield return null;
			}	
			hand.transform.localPosition = from;
		yield return null;	
		}		
	}
	
	/// <summary>
	/// Undoes the last recorded move by moving the same tile the opposite way (0 up is undone with
	/// down, 1 right with left). The entry is removed before MoveMe is called. Nothing happens when
	/// not playing or with an empty history, and the search keeps the last matching tile in grid
	/// order.
	/// </summary>
	public void BackupFromMove()
	{
		if (!playing)
			return;
		if (movesHistory.Count == 0)
			return;
		GameObject go = null;
		foreach(GameObject gameObj in gameTiles)
		{
			if (gameObj != null && gameObj.GetComponent<Tiles>().gameId == movesHistory.Last().id)
			{
				go = gameObj;
			}
		}
		
		switch(movesHistory.Last().move)
		{
			case 0: //down
				movesHistory.Remove(movesHistory.Last());
				go.GetComponent<Tiles>().MoveMe(Vector2.down, true, this);
				break;
			case 1: //left
				movesHistory.Remove(movesHistory.Last());
				go.GetComponent<Tiles>().MoveMe(Vector2.left, true, this);
				break;
			case 2: //up
				movesHistory.Remove(movesHistory.Last());
				go.GetComponent<Tiles>().MoveMe(Vector2.up, true, this);
				break;
			case 3: //right
			    movesHistory.Remove(movesHistory.Last());
				go.GetComponent<Tiles>().MoveMe(Vector2.right, true, this);
				break;
			default:
				break;
		}
	}
	#endregion
	
	#region pathfinder
	public void DestroyReferences()
	{
		currentRef = null;
		firstRef = null;
		nextRef = null;
	}
	
	/// <summary>
	/// Starts at the start tile, or at the bunny's first touching tile resuming from its usedExit,
	/// and steps through FindNextExit until the path breaks, returns to the first tile or reaches
	/// the end; only reaching the end returns true.
	/// </summary>
	public bool PathFinder()
	{
		nextExit = -2;
		if(bunnyScript.touchingTiles.Count == 0)
		{
			currentRef = start;
		}else
		{
			currentRef = bunnyScript.touchingTiles[0].gameObject;
		}
		firstRef = currentRef.GetComponent<Tiles>();
		nextRef = null;
		pathCount = 1;
		if (currentRef != start)
		{
			nextExit = currentRef.GetComponent<Tiles>().usedExit;
		}
		// Stopping when nextRef comes back to firstRef prevents endless walking around a closed
		// loop.
		while (nextExit != -1 && nextRef != firstRef)
		{
			nextExit = FindNextExit();
			if (nextExit == 9)
				return true;
		}
		return false;
	}
	
	public int FindNextExit() // 0-3 for the entry of the next tile, -1 when the path breaks, 9 at the end tile
	{
		// Leaves currentRef by its first exit other than the entry side and stores that exit as
		// usedExit. The neighbour must have the opposite exit (0 pairs with 2, 1 with 3): leaving
		// cell (2,3) through 1 checks exit 3 of cell (3,3) and returns 3 as its entry side.
		int nextInt = CheckExit(nextExit);
		currentRef.GetComponent<Tiles>().usedExit = nextExit;
	    // Position divided by spacing and rounded gives the cell, e.g. local x 4.1 gives column 2.
	    int posx = Mathf.RoundToInt(currentRef.transform.localPosition.x / 2.05f);
		int posy = Mathf.RoundToInt(currentRef.transform.localPosition.y / 1.85f);
		if (nextInt != -1)
		{
			
			switch (nextInt)
			{
				case 0:
					if (posy < LLM.sizeOfGame - 1 && gameTiles[posx, posy + 1] != null)
					{
						nextRef = gameTiles[posx, posy + 1].GetComponent<Tiles>();
						if (nextRef.exits[nextInt+2])
						{
							currentRef = nextRef.gameObject;
							pathCount ++;
							if  (currentRef.tag == endTag)
							{							
								return 9;
							}
							else 
							{
								nextInt += 2;
								return nextInt;
							}
						}
					}
					break;
				case 1:
					if (posx < LLM.sizeOfGame - 1  && gameTiles[posx + 1, posy] != null)
					{
						nextRef = gameTiles[posx + 1, posy].GetComponent<Tiles>();
						if (nextRef.exits[nextInt+2])
						{
							currentRef = nextRef.gameObject;
							pathCount ++;
							if  (currentRef.tag == endTag)
							{
								return 9;
							}
							else
							{
								nextInt += 2;
								return nextInt;
							}
						}
					}
					break;
				case 2:
					// A positive local y means the tile is above row 0, so a row exists below it.
					if (currentRef.transform.localPosition.y > 0 && gameTiles[posx,posy - 1] != null)
					{
						
						nextRef = gameTiles[posx,posy - 1].GetComponent<Tiles>();
						if (nextRef.exits[nextInt-2])
						{
							currentRef = nextRef.gameObject;
							pathCount ++;
							if  (currentRef.tag == endTag)
							{
								return 9;
							}
							else
							{
								nextInt -= 2;
								return nextInt;
							}
						}
					}
					break;
				case 3:
					if (posx > 0 && gameTiles[posx - 1, posy] != null)
					{
						nextRef = gameTiles[posx - 1,posy].GetComponent<Tiles>();
						if (nextRef.exits[nextInt-2])
						{
							currentRef = nextRef.gameObject;
							pathCount ++;
							if  (currentRef.tag == endTag)
							{
								return 9;
							}
							else
							{
								nextInt -= 2;
								return nextInt;
							}
						}
					}
					break;
				default:
					break;
			}
		}
		
		return -1; //tile is incompatible(no fast disconnects)
	}
	
	/// <summary>
	/// Returns the lowest open exit other than the given one, or -1; with exits up and right and
	/// entry 0 it returns 1. The start tile's -2 excludes nothing.
	/// </summary>
	private int CheckExit(int jumpOverThisExit)
	{
		for (int i = 0; i < 4; i++)
		{
			if (currentRef.GetComponent<Tiles>().exits[i] && i != jumpOverThisExit)
			{
				return i;		
			}
		}
		return -1;
		
	}
	#endregion
}
