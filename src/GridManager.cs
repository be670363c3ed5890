using UnityEngine;

/// <summary>
/// Square (x, y) covers one world unit from the point (x, y).
/// </summary>
public class GridManager : Singleton<GridManager> {

    public Point World2GridPoint(Vector2 point) {
        return new Point((int)System.Math.Floor(point.x), (int)System.Math.Floor(point.y));
    }

    /// <summary>
    /// The centre of the square.
    /// </summary>
    public Vector3 Grid2WorldCoord(Point point) {
        return new Vector3(point.x + 0.5f, point.y + 0.5f, 0);
    }
}
