/*
 * Turns stored level data into a playable board. A Load method picks one level from the static
 * lists in LevelManager by a one-based id. It sizes the board through SM, copies the tile list,
 * start timer and move targets into fields, and reads the best saved result. The matching Create
 * method must run afterwards, because it lays exactly those stored tiles into GM.gameTiles and
 * then asks GM.leknos to build its part for the same size. DestroyLevel undoes a board by handing
 * each tile back to its creator and clearing the grid.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LoadedLevelManager : MonoBehaviour {

    /// <summary>
    /// Velkost hracieho pola s ktorou pracujeme
    /// </summary>
    public int sizeOfGame;

    /// <summary>
    /// Move limit for the top rating; the classic and moving loaders set it, while the yummy loader
    /// leaves whatever value an earlier level left here.
    /// </summary>
    public int movesForThreeStars;
    /// <summary>
    /// Always three moves more than movesForThreeStars, e.g. 10 gives 13.
    /// </summary>
    public int movesForTwoStars;

    /// <summary>
    /// Best result read from the save file for the loaded level; bestMoves below is filled the same
    /// way.
    /// </summary>
    public int bestStars;
    public int bestMoves;

    /// <summary>
    /// Copied from the level data for classic and yummy levels and fixed at 6 for moving levels;
    /// CreateMovingLevel reloads the level when it is 0.
    /// </summary>
    public int timeToStart;
    public GameObject tileSpawner;
    public GameManager GM;
    public SizeManager SM;

    /// <summary>
    /// Tile lists in row order, filled by the Load methods; each Create method throws if its list
    /// is null or empty, so the matching Load must run first. Moving levels reuse the classic tile
    /// type.
    /// </summary>
    public List<ClassicLevelTile> loadedClassicTiles;
    public List<YummyLevelTile> loadedYummyTiles;
    public List<ClassicLevelTile> loadedMovingTiles;

    #region LOADING LEVELS
    /// <summary>
    /// Funkcia, ktora nacita klasicky level a ulozi ho do premennych
    /// </summary>
    /// <param name="id">ID levelu, ktory chceme nacitat</param>
    public void LoadClassicLevel( int id)
    {

        // Ids come in one-based; from here on id is the zero-based index into the level list and
        // the save arrays, and that index is what GM.thisLevelID stores.
        id--;
        //TRY TO LOAD LEVEL
        if (LevelManager.classicLevelsList == null || id == (LevelManager.classicLevelsList.Count) || LevelManager.classicLevelsList[id] == null)
        {
            // The message shows the zero-based index, so a request for level 5 reports 4.
            throw new Exception("LEVEL WITH ID " + id + ". DOESN'T EXIST!");
        }
        OneClassicLevel lastLevel = LevelManager.classicLevelsList[id];

        sizeOfGame = lastLevel.size;
        //FIRST OF ALL SET SIZE 
        SM.SetSize(sizeOfGame);
        //SET VARIABLES
        movesForThreeStars = lastLevel.movesForThreeMrkvas;
        movesForTwoStars = lastLevel.movesForThreeMrkvas + 3;

        //take all level tiles
        loadedClassicTiles = lastLevel.tiles;

        this.timeToStart = lastLevel.timeToStart;
        GM.thisLevelID = id;

        // The save arrays are indexed with the same zero-based id as the level list.
        Save s = SaveManager.ReturnSaveFile();
        bestStars = s.classicLevelsSave[id].mrkvas;
        bestMoves = s.classicLevelsSave[id].moves;
    }


    public void LoadYummyLevel(int id)
    {
        // Same flow as LoadClassicLevel, except that no move targets are set.
        id--;
        //TRY TO LOAD LEVEL
        if (LevelManager.yummyLevelsList == null || id == (LevelManager.yummyLevelsList.Count) || LevelManager.yummyLevelsList[id] == null)
        {
            throw new Exception("LEVEL WITH ID " + id + ". DOESN'T EXIST!");
        }
        OneYummyLevel lastLevel = LevelManager.yummyLevelsList[id];

        sizeOfGame = lastLevel.size;
        //FIRST OF ALL SET SIZE 
        SM.SetSize(sizeOfGame);
        //SET VARIABLES
        
        //LOAD ALL TILES
        loadedYummyTiles = lastLevel.tiles;
        this.timeToStart = lastLevel.timeToStart;
        GM.thisLevelID = id;

        Save s = SaveManager.ReturnSaveFile();
        bestStars = s.yummyLevelsSave[id].mrkvas;
        bestMoves = s.yummyLevelsSave[id].moves;
    }

    public void LoadMovingLevel(int id)
    {
        //LEVEL MOVING ARE LOADED AS ORDINARY CLASSIC LEVELS
        id--;

        //TRY TO LOAD LEVEL
        if (LevelManager.movingLevelsList == null || id == (LevelManager.movingLevelsList.Count) || LevelManager.movingLevelsList[id] == null)
        {
            throw new Exception("LEVEL WITH ID " + id + ". DOESN'T EXIST!");
        }
        OneMovingLevel lastLevel = LevelManager.movingLevelsList[id];

        sizeOfGame = lastLevel.size;
        //FIRST OF ALL SET SIZE 
        SM.SetSize(sizeOfGame);
        //SET VARIABLES
        movesForThreeStars = lastLevel.movesForThreeMrkvas;
        movesForTwoStars = lastLevel.movesForThreeMrkvas + 3;

        //take all level tiles
        loadedMovingTiles = lastLevel.tiles;

        // Moving levels do not read a start time from their data; 6 is always used.
        this.timeToStart = 6;
        GM.thisLevelID = id;

        Save s = SaveManager.ReturnSaveFile();
        bestStars = s.movingLevelsSave[id].mrkvas;
        bestMoves = s.movingLevelsSave[id].moves;
    }
    #endregion

    #region CREATING OF LEVEL
    /// <summary>
    /// Funcia, ktora vytvori klasicky level z momentalne nacitanych premennych
    /// </summary>
    public void CreateClassicLevel()
    {

        //IF LEVEL WAS NOT LOADED
        if (loadedClassicTiles == null || loadedClassicTiles.Count == 0)
        {
            throw new Exception("CLASSIC LEVEL WAS NOT LOADED!");
        }
        else
        {

            //gametiles have dimensions of unity
            //variables to indexate in array of tiles
            int x = 0, y = sizeOfGame - 1;

            // Tiles are placed row by row from the top: x runs from 0 to sizeOfGame-1, then y
            // drops by one. For size 3, item 0 lands at (0,2), item 3 at (0,1) and item 8 at
            // (2,0); more than sizeOfGame squared entries would push y below zero.
            foreach (var item in loadedClassicTiles)
            {
                // GM.tileID grows before every entry, empty slots of id 0 included, and the new
                // value becomes the tile's gameId, which SwipeManager writes into the move
                // history.
                GM.tileID++;
                CreateSpecificTile(item, x, y);

                x++;
                if (x == sizeOfGame)
                {
                    x = 0;
                    y--;
                }
            }

            // Runs only after all tiles are placed, with the same board size.
            GM.leknos.CreateLeknos(sizeOfGame);
        }
    }

    /// <summary>
    /// Funcia, ktora vytvori hviezdny level z momentalne nacitanych premennych
    /// </summary>
    public void CreateYummyLevel()
    {
        //IF LEVEL WAS NOT LOADED
        if (loadedYummyTiles == null || loadedYummyTiles.Count == 0)
        {
            throw new Exception("STAR LEVEL WAS NOT LOADED!");
        }
        else
        {
            //gametiles have dimensions of unity
            //variables to indexate in array of tiles
            int x = 0, y = sizeOfGame - 1;

            foreach (var item in loadedYummyTiles)
            {
                GM.tileID++;
                // Resolves to the YummyLevelTile overload, which takes the mrkva flag from each
                // tile's data.
                CreateSpecificTile(item, x, y);

                x++;
                if (x == sizeOfGame)
                {
                    x = 0;
                    y--;
                }
            }

            GM.leknos.CreateLeknos(sizeOfGame);
        }
    }

    public void CreateMovingLevel()
    {
        //IF LEVEL WAS NOT LOADED
        if (loadedMovingTiles == null || loadedMovingTiles.Count == 0)
        {
            throw new Exception("MOVING LEVEL WAS NOT LOADED!");
        }
        else
        {
            // With a start time of 0 and hints off, the level is reloaded first; thisLevelID + 1
            // turns the stored zero-based index back into the one-based id LoadMovingLevel
            // expects, and the reload sets timeToStart back to 6.
            if (timeToStart == 0 && !GM.enabledHint)
            {
                LoadMovingLevel(GM.thisLevelID + 1);
            }

            //gametiles have dimensions of unity
            //variables to indexate in array of tiles
            int x = 0, y = sizeOfGame - 1;

            foreach (var item in loadedMovingTiles)
            {
                GM.tileID++;
                // Moving tiles are ClassicLevelTile, so the classic overload builds them.
                CreateSpecificTile(item, x, y);

                x++;
                if (x == sizeOfGame)
                {
                    x = 0;
                    y--;
                }
            }

            GM.leknos.CreateLeknos(sizeOfGame);

        }
    }
    #endregion

    #region HELPER INIT FUNCTIONS

    private void CreateSpecificTile(ClassicLevelTile tile, int x, int y)
    {
        // tile.id selects what is built: 0 and unknown ids leave the cell null as free space, 1 is
        // empty, 2 start, 3 end, 4 straight and 5 corner. Start and end go through
        // GM.CreateStartEnd, with true for start.
        switch (tile.id)
        {
            case 0:
                break;
            case 1:
                // The created tile is stored in its grid cell and placed under tileSpawner in the
                // hierarchy.
                GM.gameTiles[x, y] = GM.empty.CreateTile(x, y, tile.rotation, tile.movable);
                GM.gameTiles[x, y].transform.parent = tileSpawner.transform;

                Tiles ts = GM.gameTiles[x, y].GetComponent<Tiles>();
                ts.gameId = GM.tileID;
                ts.mrkva = false;
                // CheckEverything runs after gameId and mrkva are set; only then is the tile
                // marked playing, which SwipeManager requires before it lets the tile be dragged.
                ts.CheckEverything();
                ts.playing = true;
                break;
            case 2:
                GM.CreateStartEnd(true, x, y, tile.rotation, tile.movable);
                break;
            case 3:
                GM.CreateStartEnd(false, x, y, tile.rotation, tile.movable);
                break;
            case 4:
                GM.gameTiles[x, y] = GM.straight.CreateTile(x, y, tile.rotation, tile.movable);
                GM.gameTiles[x, y].transform.parent = tileSpawner.transform;
                Tiles t = GM.gameTiles[x, y].GetComponent<Tiles>();
                t.gameId = GM.tileID;
                t.mrkva = false;
                t.CheckEverything();
                t.playing = true;
                break;
            case 5:
                GM.gameTiles[x, y] = GM.corner.CreateTile(x, y, tile.rotation, tile.movable);
                GM.gameTiles[x, y].transform.parent = tileSpawner.transform;
                Tiles tss = GM.gameTiles[x, y].GetComponent<Tiles>();
                tss.gameId = GM.tileID;
                tss.mrkva = false;
                tss.CheckEverything();
                tss.playing = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Same mapping as the classic overload, except that mrkva comes from the level data and the
    /// tiles are not placed under tileSpawner.
    /// </summary>
    private void CreateSpecificTile(YummyLevelTile tile, int x, int y)
    {
        switch (tile.id)
        {
            case 0:
                break;
            case 1:
                GM.gameTiles[x, y] = GM.empty.CreateTile(x, y, tile.rotation, tile.movable);

               Tiles ts = GM.gameTiles[x, y].GetComponent<Tiles>();
               ts.gameId = GM.tileID;
               ts.mrkva = tile.mrkva;
               ts.CheckEverything();
               ts.playing = true;
                break;
            case 2:
                GM.CreateStartEnd(true, x, y, tile.rotation, tile.movable);
                break;
            case 3:
                GM.CreateStartEnd(false, x, y, tile.rotation, tile.movable);
                break;
            case 4:
                GM.gameTiles[x, y] = GM.straight.CreateTile(x, y, tile.rotation, tile.movable);

                Tiles t = GM.gameTiles[x, y].GetComponent<Tiles>();
                t.gameId = GM.tileID;
                t.mrkva = tile.mrkva;
                t.CheckEverything();
                t.playing = true;
                break;
            case 5:
                GM.gameTiles[x, y] = GM.corner.CreateTile(x, y, tile.rotation, tile.movable);

                Tiles tss = GM.gameTiles[x, y].GetComponent<Tiles>();
                tss.gameId = GM.tileID;
                tss.mrkva = tile.mrkva;
                tss.CheckEverything();
                tss.playing = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// funkcia, ktora vsetky prvky hracej plochy vymaze -> deaktivuje
    /// </summary>
    public void DestroyLevel()
    {
        // Nothing to clear before a board has been created.
        if (GM.gameTiles == null)
            return;

        foreach (var item in GM.gameTiles)
        {
            if (item != null)
            {
                // Uses the same id numbering as the level data; start and end are single objects
                // on GM and are only deactivated, while other tiles go back through ResetTile.
                switch (item.GetComponent<Tiles>().id)
                {
                    case 1:
                        GM.empty.ResetTile(item);
                        break;
                    case 2:
                        GM.start.SetActive(false);
                        break;
                    case 3:
                        GM.end.SetActive(false);
                        break;
                    case 4:
                        GM.straight.ResetTile(item);
                        break;
                    case 5:
                        GM.corner.ResetTile(item);
                        break;
                    default:
                        break;
                }

                // Turns the local position back into grid indices using the tile spacing of 2.05
                // by 1.85, e.g. (4.1, 3.7) gives [2, 2]. Writing into the array during foreach is
                // allowed because an array enumerator does not check for changes.
                GM.gameTiles[Mathf.RoundToInt(item.transform.localPosition.x / 2.05f), Mathf.RoundToInt(item.transform.localPosition.y / 1.85f)] = null;

            }
        }
        // Empties every cell afterwards, so no grid entry remains even where a tile's position
        // does not round to its own cell.
        Array.Clear(GM.gameTiles, 0, GM.gameTiles.Length);

        // Pairs with CreateLeknos in the Create methods and runs once the grid is empty.
        GM.leknos.ResetLeknos();
    }

    #endregion
}
