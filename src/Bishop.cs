/// <summary>
/// Slides along diagonals only, with Slide's second flag on.
/// </summary>
public class Bishop : Chessman {
    public override bool[,] PossibleMove() {
        return Slide(false, true);
    }
}
