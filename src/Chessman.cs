using UnityEngine;

/// <summary>
/// Class chess man (khao -> any object => isWhite: check bên là nào, x,y: vị trí trên bàn cờ , p[,] : trạng thái của ochesman đó , )
/// ,Methodt set position  
/// </summary>
public abstract class Chessman : MonoBehaviour {
    public int currentX { set; get; }
    public int currentY { set; get; } 
    public bool isWhite; 
    public void SetPosition(Point point) {
        currentX = point.x;
        currentY = point.y;
    }

    /// <summary>
    /// Returns an all-false board, so a piece type that does not override this can never be
    /// selected.
    /// </summary>
    public virtual bool[,] PossibleMove() {
        return new bool[8, 8];
    }

    /// <summary>
    /// Slides along rows and columns (straight) and/or diagonals, each way up to the board's edge
    /// or the first piece, whose square is allowed only when it is the other side's.
    /// </summary>
    protected bool[,] Slide(bool straight, bool diagonal) {
        bool[,] p = new bool[8, 8];
        for (var dx = -1; dx <= 1; dx++) {
            for (var dy = -1; dy <= 1; dy++) {
                if ((dx == 0 && dy == 0) || !(dx == 0 || dy == 0 ? straight : diagonal)) continue;
                for (int x = currentX + dx, y = currentY + dy; x >= 0 && x < 8 && y >= 0 && y < 8; x += dx, y += dy) {
                    Chessman c = Singleton<BoardChessManager>.Instance.chessmans[x, y];
                    p[x, y] = c == null || c.isWhite != isWhite;
                    if (c != null) break;
                }
            }
        }
        return p;
    }

}
