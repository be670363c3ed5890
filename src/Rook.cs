/// <summary>
/// Slides along rows and columns only, with Slide's first flag on.
/// </summary>
public class Rook : Chessman {
    public override bool[,] PossibleMove() {
        return Slide(true, false);
    }
}
