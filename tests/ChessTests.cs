/*
 * Drives the chess scripts the way a player would. Each test starts from a freshly built scene
 * stepped once, clicks square centres and reads the results back from Program.Board's text or from
 * a piece's PossibleMove array. Setup swaps in a board holding only chosen pieces, so the rule
 * tests can start from any position. Square and Lit read Board's text by fixed offsets, so they
 * depend on its layout of four characters per square.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The scene is static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ChessTests {
    /// <summary>
    /// xUnit makes a new instance for each test, so every test gets a rebuilt scene, and the Step
    /// runs each Start once before any click.
    /// </summary>
    public ChessTests() {
        Program.BuildScene();
        Scene.Step();
    }

    static BoardChessManager Manager => Singleton<BoardChessManager>.Instance;

    /// <summary>
    /// Aims at the middle of the square, e.g. (6, 0) becomes (6.5, 0.5), well inside the collider's
    /// cells.
    /// </summary>
    static void Click(int x, int y) => Program.Click(x + 0.5f, y + 0.5f);

    static string Square(int x, int y) => Program.Board().Split('\n')[7 - y].Substring(4 * x + 2, 2);

    static string Row(int y) => string.Join(" ", Enumerable.Range(0, 8).Select(x => Square(x, y)));

    /// <summary>
    /// Lists marked squares column by column, so expected strings are sorted by x and then y, such
    /// as "5,2 7,2".
    /// </summary>
    static string Squares(Func<int, int, bool> marked) => string.Join(" ",
        from x in Enumerable.Range(0, 8) from y in Enumerable.Range(0, 8) where marked(x, y) select $"{x},{y}");

    static string Lit() {
        var rows = Program.Board().Split('\n');
        // The highlight mark follows a square's two letters, at 4x + 4.
        return Squares((x, y) => rows[7 - y][4 * x + 4] == '*');
    }

    static string Moves(int x, int y) {
        var p = Manager.chessmans[x, y].PossibleMove();
        return Squares((a, b) => p[a, b]);
    }

    /// <summary>
    /// Empties the board and puts each piece ("wR03": white rook at (0, 3)) on it from its prefab.
    /// </summary>
    static void Setup(params string[] pieces) {
        Manager.chessmans = new Chessman[8, 8];
        foreach (var piece in pieces) {
            // Prefabs run white then black, each side in the order pawn, rook, horse, bishop,
            // queen, king, so "bQ47" takes 6 + 4 = 10.
            var prefab = Manager.cheesmanPrefabs[(piece[0] == 'w' ? 0 : 6) + "PRHBQK".IndexOf(piece[1])];
            var c = Object.Instantiate(prefab).GetComponent<Chessman>();
            c.SetPosition(new Point(piece[2] - '0', piece[3] - '0'));
            Manager.chessmans[c.currentX, c.currentY] = c;
        }
    }

    /// <summary>
    /// The opening position with nothing lit and white to move, checked at the start and after a
    /// won game.
    /// </summary>
    static void AssertNewGame() {
        Assert.Equal("wR wH wB wQ wK wB wH wR", Row(0));
        Assert.Equal("wP wP wP wP wP wP wP wP", Row(1));
        Assert.All(new[] { 2, 3, 4, 5 }, y => Assert.Equal(".. .. .. .. .. .. .. ..", Row(y)));
        Assert.Equal("bP bP bP bP bP bP bP bP", Row(6));
        Assert.Equal("bR bH bB bQ bK bB bH bR", Row(7));
        Assert.Equal("", Lit());
        Assert.EndsWith("white to move", Program.Board());
    }

    [Fact]
    public void StartLaysOutTheBoard() => AssertNewGame();

    [Fact]
    public void SelectingHighlightsAndClickingMoves() {
        Click(6, 0);
        Assert.Equal("5,2 7,2", Lit());
        // The horse at (6, 0) lit only (5, 2) and (7, 2), since white's pawns fill row 1.
        Click(5, 2);
        Assert.Equal("wH", Square(5, 2));
        Assert.Equal("..", Square(6, 0));
        Assert.Equal("", Lit());
        Assert.EndsWith("black to move", Program.Board());
    }

    [Fact]
    public void HarmlessMistakesDoNothing() {
        var start = Program.Board();
        // Empty squares, a black piece on white's turn, a rook hemmed in at (0, 0) and points off
        // the board all leave the text unchanged; (9, 3) and (-0.5, 3) lie outside the collider,
        // which spans 0 to 8.
        Click(4, 4);
        Click(4, 6);
        Click(0, 0);
        Program.Click(9, 3);
        Program.Click(-0.5f, 3);
        Assert.Equal(start, Program.Board());
        Click(1, 1);
        Assert.Equal("1,2 1,3", Lit());
        // A click on a square the selected pawn cannot reach clears its highlights, so the click
        // on (1, 2) then moves nothing.
        Click(1, 5);
        Assert.Equal(start, Program.Board());
        Click(1, 2);
        Assert.Equal(start, Program.Board());
    }

    [Fact]
    public void CaptureRemovesTheTakenPiece() {
        Click(4, 1); Click(4, 3);
        Click(3, 6); Click(3, 4);
        // The white pawn on (4, 3) takes the black pawn on (3, 4), leaving seven black pawns.
        Click(4, 3); Click(3, 4);
        Assert.Equal("wP", Square(3, 4));
        Assert.Equal(7, Program.Board().Split("bP").Length - 1);
    }

    [Fact]
    public void PawnOnTheLastRowBecomesAQueen() {
        // Each pawn stands one step from its last row, row 7 for white and row 0 for black.
        Setup("wP16", "bP21");
        Click(1, 6); Click(1, 7);
        Click(2, 1); Click(2, 0);
        Assert.Equal(".. wQ", Row(7).Substring(0, 5));
        Assert.Equal(".. .. bQ", Row(0).Substring(0, 8));
        Assert.Equal(".. .. ..", Row(1).Substring(0, 8));
        Assert.Equal(".. ..", Row(6).Substring(0, 5));
    }

    [Fact]
    public void CapturingTheKingWinsAndStartsANewGame() {
        // The win message goes to standard output, which the finally block restores even if a
        // click throws.
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try {
            Click(4, 1); Click(4, 3);
            Click(5, 6); Click(5, 5);
            // The queen leaves (3, 0) along the diagonal freed by the pawn at (4, 1), then takes
            // the king on (4, 7) through (6, 5) and (5, 6), which the move to (5, 5) emptied.
            Click(3, 0); Click(7, 4);
            Click(0, 6); Click(0, 5);
            Click(7, 4); Click(4, 7);
        } finally {
            Console.SetOut(console);
        }
        Assert.Equal("White team wins", output.ToString().Trim());
        AssertNewGame();
    }

    [Fact]
    public void PawnRules() {
        Setup("wP01", "wP31", "bP32", "bP22", "wP42", "wP51", "bP53", "bP76");
        Assert.Equal("0,2 0,3", Moves(0, 1));
        Assert.Equal("2,2", Moves(3, 1));
        Assert.Equal("", Moves(3, 2));
        Assert.Equal("2,1 3,1", Moves(2, 2));
        Assert.Equal("4,3 5,3", Moves(4, 2));
        Assert.Equal("4,2 5,2", Moves(5, 3));
        // bP53 blocks the white pawn's double step from (5, 1), while the black pawn at (7, 6) may
        // still step down one or two squares.
        Assert.Equal("5,2", Moves(5, 1));
        Assert.Equal("7,4 7,5", Moves(7, 6));
    }

    [Fact]
    public void HorseAndKingRules() {
        // Read from the opening board, before Setup replaces it.
        Assert.Equal("0,2 2,2", Moves(1, 0));
        Setup("wH00", "wP01", "wP11", "wP21", "bP12", "wK70", "wP60", "bP61", "bK77");
        // Own pieces are left out and enemy ones taken: the horse skips wP21 for bP12, and the
        // king skips wP60 for bP61.
        Assert.Equal("1,2", Moves(0, 0));
        Assert.Equal("6,1 7,1", Moves(7, 0));
        Assert.Equal("6,6 6,7 7,6", Moves(7, 7));
    }

    [Fact]
    public void RookBishopAndQueenSlideUntilBlocked() {
        Setup("wR00", "wP03", "bP30", "wB44", "bP66", "wP22", "wQ70", "wP60", "bP72");
        // A slide stops before an own piece and on an enemy piece, taking it: the rook ends at (0,
        // 2) below wP03 and at bP30.
        Assert.Equal("0,1 0,2 1,0 2,0 3,0", Moves(0, 0));
        Assert.Equal("1,7 2,6 3,3 3,5 5,3 5,5 6,2 6,6 7,1", Moves(4, 4));
        Assert.Equal("0,7 1,6 2,5 3,4 4,3 5,2 6,1 7,1 7,2", Moves(7, 0));
    }

    [Fact]
    public void HighlightsAreReused() {
        Click(1, 0); Click(4, 4);
        Click(6, 0); Click(4, 4);
        Click(1, 1);
        Assert.Equal("1,2 1,3", Lit());
        // The prefab and two copies: the second selection and the pawn's reuse the first
        // selection's highlights.
        Assert.Equal(3, Scene.objects.Count(go => go.GetComponent<Highlight>() != null));
    }
}
