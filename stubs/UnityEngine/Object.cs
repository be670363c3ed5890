// Stand-in for Unity's engine, not Unity itself: the scene objects and components that the
// chess scripts use, with Unity's behaviour where the scripts rely on it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        private bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) {
            bool aliveA = !ReferenceEquals(a, null) && !a.destroyed, aliveB = !ReferenceEquals(b, null) && !b.destroyed;
            return aliveA || aliveB ? ReferenceEquals(a, b) : true;
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Takes only a GameObject, copies neither its children nor the rotation, and puts the copy
        /// at the origin when no position is given; Unity also accepts components, copies the
        /// hierarchy and keeps the original's position.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position = default, Quaternion rotation = default) where T : Object {
            var source = original as GameObject;
            var copy = new GameObject();
            copy.transform.position = position;
            copy.activeSelf = source.activeSelf;
            foreach (var component in source.components) {
                copy.Add((Component)component.MemberwiseClone());
            }
            return copy as T;
        }

        /// <summary>
        /// Acts at once and leaves the object's children undestroyed, only detaching it from its
        /// parent; Unity destroys at the end of the frame, children included.
        /// </summary>
        public static void Destroy(Object obj) {
            obj.destroyed = true;
            if (obj is GameObject go) {
                go.components.ForEach(c => c.destroyed = true);
                go.transform.destroyed = true;
                go.transform.SetParent(null);
                Scene.objects.Remove(go);
            }
        }

        public static T FindObjectOfType<T>() where T : Object {
            return Scene.objects.Where(go => go.activeSelf).SelectMany(go => go.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;

        public GameObject() {
            transform = new Transform { gameObject = this };
            Scene.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() {
            var component = new T();
            Add(component);
            return component;
        }

        /// <summary>
        /// Awake runs even when the object is inactive, unlike Unity, which waits until it is
        /// activated.
        /// </summary>
        internal void Add(Component component) {
            component.gameObject = this;
            components.Add(component);
            (component as MonoBehaviour)?.Send("Awake");
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component, IEnumerable {
        private Transform parent;
        private readonly List<Transform> children = new List<Transform>();
        public Vector3 position { get; set; }

        public void SetParent(Transform newParent) {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class MonoBehaviour : Component {
        internal bool started;

        public static void print(object message) => System.Console.WriteLine(message);

        internal void Send(string message) {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    /// <summary>
    /// The scene and its frame loop, which Unity runs itself; the host steps the frames.
    /// </summary>
    public static class Scene {
        public static readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>
        /// One frame: Start for each component of an active object that has not started, then
        /// Update for each of them.
        /// </summary>
        public static void Step() {
            var behaviours = objects.Where(go => go.activeSelf).SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started)) {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            behaviours.ForEach(b => b.Send("Update"));
        }
    }
}
