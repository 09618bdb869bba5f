/*
 * Holds a level type and a list of recorded moves for classic and moving levels. Each can be built
 * empty, from character pairs, or from a digit string whose first character is the level type and
 * whose following groups of three digits are a two-digit id and a one-digit move.
 */
using UnityEngine;
using System.Collections.Generic;

public class Hints
{
    public int levelType;
    public List<MovesHistory> moves = new List<MovesHistory>();

    public Hints()
    {
        levelType = -1;
        moves.Clear();
    }

    /// <summary>
    /// Each pair of characters becomes one move, each char converting implicitly to its int code.
    /// An odd length throws on the last pair.
    /// </summary>
    public Hints(int levelType, string str)
    {
        this.levelType = levelType;

        for (int i = 0; i < str.Length; i += 2)
        {
            moves.Add(new MovesHistory(str[i], str[i + 1]));
        }
    }

    public Hints(string str)
    {
        levelType = str[0]-'0';

        if (str.Length==2)
        {
            return;
        }

        // Example: "1051420" gives levelType 1 and the moves (5,1) and (42,0); a string of length
        // 2 yields no moves.
        for (int i = 1; i < str.Length - 1; i += 3)
        {
            moves.Add(new MovesHistory((str[i] - '0') * 10 + (str[i + 1] - '0'), (str[i + 2] - '0')));
        }
    }
}

public class MovingHints
{
    public int levelType;
    public List<MovingMovesHistory> movingMoves = new List<MovingMovesHistory>();

    public MovingHints()
    {
        levelType = -1;
        movingMoves.Clear();
    }

    /// <summary>
    /// Same layout as Hints; MovingMovesHistory stores the second value differently when the id is
    /// 42.
    /// </summary>
    public MovingHints(int levelType, string str)
    {
        this.levelType = levelType;

        for (int i = 0; i < str.Length; i += 2)
        {
            movingMoves.Add(new MovingMovesHistory(str[i], str[i + 1]));
        }
    }

    public MovingHints(string str)
    {
        levelType = str[0] - '0';

        if (str.Length == 2)
        {
            return;
        }

        for (int i = 1; i < str.Length - 1; i += 3)
        {
            movingMoves.Add(new MovingMovesHistory((str[i] - '0') * 10 + (str[i + 1] - '0'), (str[i + 2] - '0')));
        }
    }
}
