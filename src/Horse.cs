/*
 * Computes knight-style moves: each of the eight (±1, ±2) and (±2, ±1) offsets from the current
 * square is kept when it lies on the board and is empty or held by the other side.
 */
using UnityEngine;

public class Horse : Chessman {

    public override bool[,] PossibleMove() {
        bool[,] p = new bool[8, 8];

        HorseMove(currentX - 1, currentY + 2, ref p);
        HorseMove(currentX + 1, currentY + 2, ref p);
        HorseMove(currentX + 2, currentY + 1, ref p);
        HorseMove(currentX + 2, currentY - 1, ref p);
        HorseMove(currentX - 1, currentY - 2, ref p);
        HorseMove(currentX + 1, currentY - 2, ref p);
        HorseMove(currentX - 2, currentY + 1, ref p);
        HorseMove(currentX - 2, currentY - 1, ref p);
        return p;
    }

    /// <summary>
    /// From (1, 0), only (0, 2), (2, 2) and (3, 1) pass the bounds test.
    /// </summary>
    public void HorseMove(int x, int y, ref bool[,] r) {
        if (x >=0 && x < 8 && y >=0 && y < 8) {
            Chessman c = Singleton<BoardChessManager>.Instance.chessmans[x, y];
            if (c == null) {
                r[x, y] = true; } else if (c.isWhite != isWhite) {
                r[x, y] = true; } 
        }
    }

}
