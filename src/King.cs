/*
 * Lists the up to eight neighbouring squares a king can step to, allowing each one that is on the
 * board and empty or held by the other side.
 */
using UnityEngine;

public class King : Chessman {
      public override bool[,] PossibleMove() {
        bool[,] p = new bool[8, 8];

        Chessman c;
        int x =(currentX -1 ); 
        int y = currentY +1 ; 
        // Scans the three squares of the row above, x from currentX - 1 to currentX + 1, skipping
        // off-board columns; on row 7 the whole row is skipped.
        if (currentY != 7) {
            for (var i = 0; i < 3; i++) {
                if (x >= 0 && x < 8) {
                    c = Singleton<BoardChessManager>.Instance.chessmans[x, y];
                    if (c == null)
                        p[x, y] = true;
                    else if (isWhite != c.isWhite) {
                        p[x, y] = true; }
                   
                }
                x++;
            }
        }
        x = (currentX - 1);
        y = currentY - 1;
        // Same scan for the row below, skipped on row 0.
        if (currentY != 0) {
            for (var i = 0; i < 3; i++) {
                if (x >= 0 && x < 8) {
                    c = Singleton<BoardChessManager>.Instance.chessmans[x, y];
                    if (c == null)
                        p[x, y] = true;
                    else if (isWhite != c.isWhite) {
                        p[x, y] = true; }
                   
                }
                x++;
            }
        }
        // Left and right neighbours; from (0, 0) the candidates end up as only (0, 1), (1, 1) and
        // (1, 0).
        if (currentX != 0) {
            c = Singleton<BoardChessManager>.Instance.chessmans[currentX - 1, currentY];
            if (c == null)
                p[currentX - 1, currentY] = true;
            else if (isWhite != c.isWhite) {
                p[currentX - 1, currentY] = true; }
           
        }
        if (currentX != 7) {
            c = Singleton<BoardChessManager>.Instance.chessmans[currentX + 1, currentY];
            if (c == null)
                p[currentX+1, currentY] = true;
            else if (isWhite != c.isWhite) {
                p[currentX+ 1, currentY] = true;}
           
        }
       return p; 
    }
}
