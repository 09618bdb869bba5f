/*
 * Plain records of one move: an id with a move value, plus, for moving levels, a count that takes
 * the move's place when the id is 42.
 */
using UnityEngine;

//ClassicLevels
public class MovesHistory
{
    public int id;          //rotating || 42 = done
    public int move;        // 0 || 1

    public MovesHistory()
    {
        id = -1;
        move = -1;
    }

    public MovesHistory(int id, int move)
    {
        this.id = id;
        this.move = move;
    }
}

//Moving Levels
public class MovingMovesHistory
{
    public int id;          //rotating || 42 = done
    public int move;        // 0 || 1
    public int numberOfMoves;

    public MovingMovesHistory()
    {
        id = -1;
        move = -1;
        numberOfMoves = -1;
    }

    public MovingMovesHistory(int id, int move)
    {
        this.id = id;
        // With id 42 the second argument is stored as numberOfMoves and move becomes -1. Any other
        // id keeps it as move and sets numberOfMoves to -1.
        if(this.id!=42)
        {
            this.move = move;
            this.numberOfMoves = -1;
        }
        else
        {
            this.numberOfMoves = move;
            this.move = -1;
        }
    }
}
