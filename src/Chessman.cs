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

}
