/// <summary>
/// A square of the board, column x and row y.
/// </summary>
public class Point {
    public int x;
    public int y;

    public Point(int x, int y) {
        this.x = x;
        this.y = y;
    }
}
