/*
 * Describes a yummy level (grid size, start time and tiles that may carry a carrot), parsed from a
 * digit string or captured from a grid of tile objects. The string names three carrot positions by
 * tile index, and the parser marks those tiles while it reads tiles in triples.
 */
using UnityEngine;
using System.Collections.Generic;

public class YummyLevelTile
{
    public int id;
    public int rotation;
    public bool movable;
    public bool mrkva;

    public YummyLevelTile()
    {
        id = -1;
        rotation = -1;
        movable = false;
        mrkva = false;
    }

    /// <summary>
    /// Only the value 1 sets movable or mrkva; any other value gives false.
    /// </summary>
    public YummyLevelTile (int id, int rotation, int movable, int mrkva)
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

        if (mrkva == 1)
        {
            this.mrkva = true;
        }
        else
        {
            this.mrkva = false;
        }
    }

    public YummyLevelTile(int id, int rotation, bool movable, bool mrkva)
    {
        this.id = id;
        this.rotation = rotation;
        this.movable = movable;
        this.mrkva = mrkva;
    }

}

public class OneYummyLevel
{
    public int size;                                                //4x4,5x5,6x6,7x7
    public int timeToStart;
    public List<YummyLevelTile> tiles = new List<YummyLevelTile>();           //Id for specific tile -> rotation for that tile -> movable/immovable -> mrkva/notMrkva

    public OneYummyLevel()
    {
        size = -1;
        timeToStart = -1;
    }

    /// <summary>
    /// Characters 2 to 7 hold three two-digit tile indices and characters 8 and 9 the start time;
    /// tiles begin at index 10, and character 0 is not read.
    /// </summary>
    public OneYummyLevel(string level)                    //string filled with id,rotation and movability of tile and all tiles
    {
        size = (level[1] - '0');

        int firstMrkvaTile = (((level[2] - '0') * 10) + (level[3] - '0'));
        int secondMrkvaTile = (((level[4] - '0') * 10) + (level[5] - '0'));
        int thirdMrkvaTile = (((level[6] - '0') * 10) + (level[7] - '0'));

        timeToStart = (((level[8] - '0') * 10) + (level[9] - '0'));

        int tileIndex = 0;

        // The loop steps by three in all (i++ plus i += 2 below), reading the id, rotation and
        // movable digits, while tileIndex counts tiles from 0. Example: carrot fields 03, 07 and
        // 12 mark the 4th, 8th and 13th tiles; equal fields mark fewer tiles.
        for (int i = 10; i < level.Length - 2; i++)
        {
            // A tile gets a carrot when its index in the list equals one of the three.
            if (tileIndex == firstMrkvaTile || tileIndex == secondMrkvaTile || tileIndex == thirdMrkvaTile)
            {
                tiles.Add(new YummyLevelTile((level[i] - '0'), (level[i + 1] - '0'), (level[i + 2] - '0'), 1));
            }
            else
            {
                tiles.Add(new YummyLevelTile((level[i] - '0'), (level[i + 1] - '0'), (level[i + 2] - '0'), 0));
            }

            i += 2;
            tileIndex++;
        }
    }

    public OneYummyLevel(int size, int timeToStart ,GameObject[,] createdTiles)
    {
        this.size = size;
        this.timeToStart = timeToStart;

        for (int i = this.size - 1; i >= 0; i--)
        {
            for (int j = 0; j < this.size; j++)
            {
                // Captured levels take the carrot flag from each Tiles component rather than from
                // index fields; empty cells become tile 0 without a carrot.
                if (createdTiles[j, i] == null)
                {
                    this.tiles.Add(new YummyLevelTile(0, 0, 0, 0));
                    continue;
                }
                this.tiles.Add(new YummyLevelTile(createdTiles[j, i].GetComponent<Tiles>().id, createdTiles[j, i].GetComponent<Tiles>().rotation, createdTiles[j, i].GetComponent<Tiles>().movable, createdTiles[j, i].GetComponent<Tiles>().mrkva));
            }
        }

    }

}
