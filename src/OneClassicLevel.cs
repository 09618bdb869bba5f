/*
 * Describes a classic level (grid size, two move thresholds, a start time and a flat tile list),
 * either parsed from a digit string or captured from a live grid of tile objects. ClassicLevelTile
 * stores one cell's id, rotation and movable flag, and the empty constructors fill -1 and false.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClassicLevelTile
{
    public int id;
    public int rotation;
    public bool movable;

    public ClassicLevelTile()
    {
        id = -1;
        rotation = -1;
        movable = false;
    }

    /// <summary>
    /// Only 1 makes the tile movable; any other value gives false.
    /// </summary>
    public ClassicLevelTile (int id, int rotation, int movable)
    {
        this.id = id;
        this.rotation = rotation;

        if (movable == 1)
        {
            this.movable = true;
        }
        else
        {
            this.movable = false;
        }
    }

    public ClassicLevelTile(int id, int rotation, bool movable)
    {
        this.id = id;
        this.rotation = rotation;
        this.movable = movable;
    }

}

public class OneClassicLevel
{
    public int size;
    public int movesForThreeMrkvas;
    public int movesForTwoMrkvas;
    public int timeToStart;                                        //1x^ = seconds                    x = seconds
    public List<ClassicLevelTile> tiles = new List<ClassicLevelTile>();           //Id for specific tile -> rotation for that tile -> movable/immovable 

    public OneClassicLevel()
    {
        size = -1;
        movesForThreeMrkvas = -1;
        movesForTwoMrkvas = -1; 
        timeToStart = -1;
    }

    /// <summary>
    /// Each field is one or two decimal digits, and character 0 is not read. Example: characters 1
    /// to 7 of "x4121506" give size 4, movesForThreeMrkvas 12, movesForTwoMrkvas 15 and timeToStart
    /// 6.
    /// </summary>
    public OneClassicLevel(string level)                    //string filled with id,rotation and movability of tile and all tiles
    {
        size = (level[1] - '0');
        movesForThreeMrkvas = ((level[2] - '0') * 10);
        movesForThreeMrkvas += (level[3] - '0');
        movesForTwoMrkvas = ((level[4] - '0') * 10);
        movesForTwoMrkvas += (level[5] - '0');
        timeToStart = (((level[6] - '0') * 10) + (level[7] - '0'));
        // Tiles begin at index 8.
        for (int i = 8; i < level.Length - 2; i += 3)
        {
            // Each tile is three digits (id, rotation, movable), so an id or rotation is limited
            // to a single digit. The loop bound leaves fewer than three spare characters unread.
            tiles.Add(new ClassicLevelTile((level[i] - '0'), (level[i + 1] - '0'), (level[i + 2] - '0')));
        }
    }

    public OneClassicLevel(int size, int movesThree, int movesTwo, int timeToStart, GameObject[,] createdTiles)
    {
        this.size = size;

        this.movesForThreeMrkvas = movesThree;
        this.movesForTwoMrkvas = movesTwo;
        this.timeToStart = timeToStart;

        // Saves the grid top row first; empty cells become tile 0.
        for (int i = this.size - 1; i >= 0; i--)
        {
            for (int j = 0; j < this.size; j++)
            {
                // Cell [j, i] is column j of row i. With size 4, cell [0,3] becomes tiles[0] and
                // cell [3,0] becomes tiles[15].
                if (createdTiles[j, i] == null)
                {
                    this.tiles.Add(new ClassicLevelTile(0, 0, 0));
                    continue;
                }
                // Every non-null cell must carry a Tiles component.
                this.tiles.Add(new ClassicLevelTile(createdTiles[j, i].GetComponent<Tiles>().id, createdTiles[j, i].GetComponent<Tiles>().rotation, createdTiles[j, i].GetComponent<Tiles>().movable));
            }
        }


    }

}
