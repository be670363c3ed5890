using UnityEngine;

public static class Utils {

    /// <summary>
    /// Destroys every child of the transform.
    /// </summary>
    public static void ClearChildTransforms(Transform transform) {
        foreach (Transform child in transform) {
            Object.Destroy(child.gameObject);
        }
    }
}
