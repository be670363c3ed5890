/*
 * Runs a two-player game on an 8 by 8 grid. Each frame the pointer is raycast to a grid square. A
 * first click on a piece of the side to move selects it and shows its squares through
 * BoardHighlight, and the next click tries to move there. The board array, the selected piece, its
 * allowed-move grid and the turn flag are shared state; a move can capture, replace a pawn on an
 * end row, or take a king, which rebuilds the board.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoardChessManager : Singleton <BoardChessManager > {
    /// <summary>
    /// Indexed [x, y], 0 to 7 each, with null for an empty square; pieces read it to compute their
    /// moves, so it must agree with their currentX and currentY.
    /// </summary>
    public Chessman[,] chessmans;
    public Chessman selectedChessman; 
    /// <summary>
    /// Filled by SelectChessman and read by MoveChessman, so a move is checked against the grid of
    /// the piece that was selected.
    /// </summary>
    private bool[,] allowedMoves;
    public GameObject[] cheesmanPrefabs;
    public Transform containerChess;
    private Camera camera;
    private Point selectionPoint; 
    private List<GameObject> activeChessmans; 
    public bool isWhiteTurn = true;
    private void Awake() {
        camera = Camera.main;
    }

    void Start() {
        StartChessGame();
    }

    void StartChessGame() {
        selectionPoint = new Point(-1, -1);
        ClearLevel();
        LoadLevel();
    }

    void Update () {
        UpdateSelection();

        // A miss gives (-1, -1) and is ignored; with nothing selected a click selects, otherwise
        // it is a move attempt.
        if (Input.GetMouseButtonDown(0 ) && selectionPoint.x >= 0 && selectionPoint.y >= 0) {
            if (selectedChessman == null) {
                SelectChessman(selectionPoint); 
            } else {
                MoveChessman(selectionPoint); 
            }
        } 

    }

    private void UpdateSelection() {
        Vector3 touchPosition = camera.ScreenToWorldPoint(Input.mousePosition );
        RaycastHit2D hit= Physics2D.Raycast(touchPosition, Vector2.zero); 
        if (hit.collider != null) {
            selectionPoint = Singleton<GridManager>.Instance.World2GridPoint(hit.point );
        } else {
            selectionPoint = new Point(-1, -1); 
        }
    }

    private void SelectChessman(Point point ) {
        if (chessmans[point.x, point.y ] == null ) {
            return; 
        }
        if (chessmans[point.x, point.y].isWhite != isWhiteTurn ) {
            return;
        }
        allowedMoves = chessmans[point.x, point.y].PossibleMove();
        // A piece with no allowed square is not selected, so the click has no effect.
        var check = false; 
        for(var x=0; x < 8; x++ ) {
            for (var y = 0; y < 8; y++) {
                if (allowedMoves[x, y]) {
                    check = true; } 
            }
         }
        
        if (!check) return; 



        selectedChessman = chessmans[point.x, point.y];
        Singleton<BoardHighlight>.Instance.HighlightAllowedMoves(allowedMoves);
    }

    /// <summary>
    /// Any click while a piece is selected releases it: on a square that is not allowed nothing
    /// moves, but highlights are still hidden.
    /// </summary>
    private void MoveChessman(Point point) {
        if (allowedMoves[point.x, point.y]) {
            Chessman c = chessmans[point.x, point.y];
            if (c != null && c.isWhite != isWhiteTurn) {

                // Taking a king ends the game at once, before the board or the turn changes.
                if (c is King) {
                    EndGame();
                    return;
                }

                activeChessmans.Remove(c.gameObject);
                Destroy(c.gameObject); 
            }

            // The origin is cleared first because after a promotion selectedChessman is the new
            // piece, whose coordinates are already the target's.
            chessmans[selectedChessman.currentX, selectedChessman.currentY] = null;

            // Any pawn reaching row 7 becomes an instance of prefab 4 (the one placed at (3, 0))
            // and row 0 one of prefab 10 (placed at (3, 7)); the new piece then goes through the
            // same positioning below.
            if (selectedChessman is Pawn) {
                if (point.y == 7) {
                    activeChessmans.Remove(selectedChessman.gameObject);
                    Destroy(selectedChessman.gameObject);
                    InstantiateChees(4, point); 
                    selectedChessman = chessmans[point.x, point.y];
                } else if (point.y == 0) {
                    activeChessmans.Remove(selectedChessman.gameObject);
                    Destroy(selectedChessman.gameObject);
                    InstantiateChees(10, point);
                    selectedChessman = chessmans[point.x, point.y];
                }
            }

            selectedChessman.transform.position = Singleton<GridManager>.Instance.Grid2WorldCoord(point);
            selectedChessman.SetPosition(point);
            chessmans[point.x, point.y] = selectedChessman;
            isWhiteTurn = !isWhiteTurn; 
        }
        Singleton<BoardHighlight>.Instance.HideHighlights();
        selectedChessman = null;
    }

    private void EndGame() {
        // isWhiteTurn has not flipped yet, so it names the side that made the capture.
        print(isWhiteTurn ? "White team wins" : "Black team wins"); 
        foreach (GameObject go in activeChessmans)
            Destroy(go);

        isWhiteTurn = true;
        Singleton<BoardHighlight>.Instance.HideHighlights();
        StartChessGame();
    }

    private void ClearLevel() {
        Utils.ClearChildTransforms(containerChess);
    }

    public void LoadLevel() {
        activeChessmans = new List<GameObject>(); 
        chessmans = new Chessman[8, 8];       
        for(var i=0; i<8; i++) {
            InstantiateChees(0, new Point(i, 1));
        }
        InstantiateChees(1, new Point(0, 0));
        InstantiateChees(1, new Point(7, 0));
        InstantiateChees(2, new Point(1, 0));
        InstantiateChees(2, new Point(6, 0));
        InstantiateChees(3, new Point(2, 0));
        InstantiateChees(3, new Point(5, 0));
        InstantiateChees(4, new Point(3, 0));
        InstantiateChees(5, new Point(4, 0));
        for (var i = 0; i < 8; i++) {
            InstantiateChees(6, new Point(i, 6));
        }
        InstantiateChees(7, new Point(0, 7));
        InstantiateChees(7, new Point(7, 7));
        InstantiateChees(8, new Point(1, 7));
        InstantiateChees(8, new Point(6, 7));
        InstantiateChees(9, new Point(2, 7));
        InstantiateChees(9, new Point(5, 7));
        InstantiateChees(10, new Point(3, 7));
        InstantiateChees(11, new Point(4, 7)); 
    }
    /// <summary>
    /// Registers the new piece in the board array and in activeChessmans, so captures and EndGame
    /// can find and destroy it.
    /// </summary>
    private void InstantiateChees( int indexPrefab, Point point) {
       GameObject chess = Instantiate(cheesmanPrefabs[indexPrefab], Singleton<GridManager>.Instance.Grid2WorldCoord(point), Quaternion.identity);
        chess.transform.SetParent(containerChess);
        chessmans[point.x, point.y] = chess.GetComponent<Chessman>();
        chessmans[point.x, point.y].SetPosition(point);
        activeChessmans.Add(chess); 
    }
}
