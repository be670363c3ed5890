/// <summary>
/// Slides both straight and diagonally, with both of Slide's flags on.
/// </summary>
public class Queen : Chessman {
    public override bool[,] PossibleMove() {
        return Slide(true, true);
    }
}
