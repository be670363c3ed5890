// Does Unity's part for the chess scripts: builds the scene, steps a frame for each click read
// from standard input ("x y", one a line) and prints the board as text after each frame.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Marks the highlight prefab and its copies; the highlight art is a blank placeholder.
/// </summary>
public class Highlight : MonoBehaviour {
}

public static class Program {
    public static void Main() {
        BuildScene();
        Scene.Step();
        Console.WriteLine(Board());
        for (string line; (line = Console.ReadLine()) != null;) {
            var xy = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            Click(xy[0], xy[1]);
            Console.WriteLine(Board());
        }
    }

    /// <summary>
    /// A fresh scene: camera, board with its collider over the 8x8 squares, grid, highlight and
    /// the game manager with its container and prefabs (0-5 white pawn, rook, horse, bishop,
    /// queen, king; 6-11 black in the same order).
    /// </summary>
    public static void BuildScene() {
        Scene.objects.ToList().ForEach(Object.Destroy);
        new GameObject().AddComponent<Camera>();
        var board = new GameObject();
        board.transform.position = new Vector3(4, 4, 0);
        board.AddComponent<BoxCollider2D>().size = new Vector2(8, 8);
        board.AddComponent<GridManager>();
        new GameObject().AddComponent<BoardHighlight>().highlightPrefab = Prefab<Highlight>().gameObject;
        var manager = new GameObject().AddComponent<BoardChessManager>();
        manager.containerChess = new GameObject().transform;
        manager.cheesmanPrefabs = new[] { true, false }.SelectMany(white => new Chessman[] {
            Prefab<Pawn>(), Prefab<Rook>(), Prefab<Horse>(), Prefab<Bishop>(), Prefab<Queen>(), Prefab<King>()
        }.Select(piece => { piece.isWhite = white; return piece.gameObject; })).ToArray();
    }

    /// <summary>
    /// Inactive, so that it stays out of play as a prefab does; copies are activated where used.
    /// </summary>
    private static T Prefab<T>() where T : MonoBehaviour, new() {
        var go = new GameObject();
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// One frame with the left button pressed at (x, y); square (x, y) spans [x, x+1) x [y, y+1).
    /// </summary>
    public static void Click(float x, float y) {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.buttonDown = 0;
        Scene.Step();
        Input.buttonDown = -1;
    }

    /// <summary>
    /// Row 7 on top; a square shows side and type (wP, bH, ...) or "..", then "*" when highlighted.
    /// </summary>
    public static string Board() {
        var lit = Scene.objects.Where(go => go.activeSelf && go.GetComponent<Highlight>() != null)
            .Select(go => Singleton<GridManager>.Instance.World2GridPoint(go.transform.position)).ToList();
        var manager = Singleton<BoardChessManager>.Instance;
        var text = new StringBuilder();
        for (var y = 7; y >= 0; y--) {
            text.Append(y);
            for (var x = 0; x < 8; x++) {
                var c = manager.chessmans[x, y];
                text.Append(' ').Append(c == null ? ".." : (c.isWhite ? "w" : "b") + c.GetType().Name[0]);
                text.Append(lit.Any(p => p.x == x && p.y == y) ? '*' : ' ');
            }
            text.AppendLine();
        }
        return text.AppendLine("  0   1   2   3   4   5   6   7").Append(manager.isWhiteTurn ? "white to move" : "black to move").ToString();
    }
}
