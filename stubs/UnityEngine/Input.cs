// Stand-in for Unity's engine, not Unity itself: input, camera, 2D physics and vector types,
// only the members the chess scripts use.
using System.Linq;

namespace UnityEngine {
    public struct Vector2 {
        public float x, y;
        public static readonly Vector2 zero = new Vector2(0, 0);
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Quaternion {
        public static readonly Quaternion identity = new Quaternion();
    }

    /// <summary>
    /// The host sets the pointer and the button held down for the frame it steps.
    /// </summary>
    public static class Input {
        public static Vector3 mousePosition { get; set; }
        public static int buttonDown = -1;
        public static bool GetMouseButtonDown(int button) => button == buttonDown;
    }

    /// <summary>
    /// Screen coordinates are world coordinates.
    /// </summary>
    public class Camera : Component {
        public static Camera main => FindObjectOfType<Camera>();
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Collider2D : Component {
    }

    /// <summary>
    /// A box of the given size centred on its transform; its far edges are outside it.
    /// </summary>
    public class BoxCollider2D : Collider2D {
        public Vector2 size;

        internal bool OverlapPoint(Vector2 point) {
            float left = transform.position.x - size.x / 2, bottom = transform.position.y - size.y / 2;
            return point.x >= left && point.x < left + size.x && point.y >= bottom && point.y < bottom + size.y;
        }
    }

    public struct RaycastHit2D {
        public Collider2D collider;
        public Vector2 point;
    }

    public static class Physics2D {
        /// <summary>
        /// Only the point itself is tested, as for a zero direction.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
            var hit = Scene.objects.Where(go => go.activeSelf).Select(go => go.GetComponent<BoxCollider2D>())
                .FirstOrDefault(c => c != null && c.OverlapPoint(origin));
            return new RaycastHit2D { collider = hit, point = origin };
        }
    }
}
