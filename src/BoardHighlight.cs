/*
 * Pools highlight markers: showing moves reuses an inactive marker or makes a new one, and hiding
 * deactivates every marker so the next selection can reuse them.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoardHighlight : Singleton<BoardHighlight> {

    public GameObject highlightPrefab;
    private List<GameObject> highlights;

    private void Start() {
        highlights = new List<GameObject>(); 
    }

    /// <summary>
    /// The pool grows to the largest number of squares highlighted at once; this class destroys
    /// none.
    /// </summary>
    private GameObject GetHightlightObject() {
        GameObject go = highlights.Find(g => !g.activeSelf);

        if (go == null) {
            go = Instantiate<GameObject>(highlightPrefab);
            highlights.Add(go); 
        }
        return go; 
    }

    /// <summary>
    /// Markers already shown stay on, so callers hide old ones first.
    /// </summary>
    public void HighlightAllowedMoves(bool[,] moves) {
        for (var i = 0; i < 8; i++) {
            for (var j = 0; j < 8; j++) {
                if (moves[i, j]) {
                    GameObject go = GetHightlightObject();
                    go.SetActive(true);
                    go.transform.position = Singleton<GridManager>.Instance.Grid2WorldCoord(new Point( i, j)); 
                }
            }
        }
    }

    public void HideHighlights() {
        for(var i=0; i < highlights.Count; i++) {
            highlights[i].SetActive(false);
        }
    }


}
