/*
 * Parses and captures moving levels in the same layout as classic levels: size, two move
 * thresholds and a start time from characters 1 to 7, then three-digit tiles from index 8. Tiles
 * are stored as ClassicLevelTile, and the grid constructor flattens rows from the top down.
 */
using UnityEngine;
using System.Collections.Generic;

public class OneMovingLevel
{
    public int size;
    public int movesForThreeMrkvas;
    public int movesForTwoMrkvas;
    public int timeToStart;                                        //1x^ = seconds                    x = seconds
    public List<ClassicLevelTile> tiles = new List<ClassicLevelTile>();           //Id for specific tile -> rotation for that tile -> movable/immovable 

    public OneMovingLevel()
    {
        size = -1;
        movesForThreeMrkvas = -1;
        movesForTwoMrkvas = -1;
        timeToStart = -1;
    }

    public OneMovingLevel(string level)                    //string filled with id,rotation and movability of tile and all tiles
    {
        size = (level[1] - '0');
        movesForThreeMrkvas = ((level[2] - '0') * 10);
        movesForThreeMrkvas += (level[3] - '0');
        movesForTwoMrkvas = ((level[4] - '0') * 10);
        movesForTwoMrkvas += (level[5] - '0');
        // Two digits: '0' and '6' give 6.
        timeToStart = ((level[6] - '0') * 10);
        timeToStart += (level[7] - '0');

        // The bound i < Length - 2 keeps i + 2 inside the string, so only complete triples are
        // read.
        for (int i = 8; i < level.Length - 2; i += 3)
        {
            tiles.Add(new ClassicLevelTile(((level[i] - '0')), ((level[i+1] - '0')), ((level[i+2] - '0'))));
        }
    }

    public OneMovingLevel(int size, int movesThree, int movesTwo, int timeToStart, GameObject[,] createdTiles)
    {
        this.size = size;

        this.movesForThreeMrkvas = movesThree;
        this.movesForTwoMrkvas = movesTwo;
        this.timeToStart = timeToStart;

        // Uses the level's own size, so bigger boards are kept whole.
        for (int i = this.size - 1; i >= 0; i--)
        {
            for (int j = 0; j < this.size; j++)
            {
                // Empty cells get a placeholder tile with id 0 and rotation 0 that is not movable.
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
