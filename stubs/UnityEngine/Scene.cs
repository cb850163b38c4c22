// Stand-in for the Unity engine's scene objects (UnityEngine): objects with a name, components on
// a game object, and the few components that src/ uses. There are no parents, so local rotation
// is rotation.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Object {
        public string name { get; set; }

        /// <summary>
        /// Returns only the name; Unity's Object.ToString adds the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }
    }

    public class GameObject : Object {
        public GameObject(string name) {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            transform.name = name;
        }

        public Transform transform { get; private set; }

        /// <summary>
        /// The component is not recorded on the game object, unlike Unity's AddComponent, which
        /// attaches it so later lookups find it.
        /// </summary>
        public Component AddComponent(Type componentType) {
            Component c = (Component)Activator.CreateInstance(componentType);
            c.gameObject = this;
            c.name = name;
            return c;
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Quaternion localRotation {
            get { return rotation; }
            set { rotation = value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
            rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

        public void Translate(Vector3 translation, Space relativeTo) {
            position += relativeTo == Space.World ? translation : TransformDirection(translation);
        }
    }

    /// <summary>
    /// main is a settable field here; in Unity, Camera.main is a read-only property that finds the
    /// camera tagged MainCamera.
    /// </summary>
    public class Camera : Component {
        // The scene's main camera, made by the host before it places any block.
        public static Camera main;
    }

    public struct Bounds {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size) {
            this.center = center;
            this.size = size;
        }
    }

    public class Renderer : Component {
        public Bounds bounds;
    }

    public class LineRenderer : Component {
        public bool useWorldSpace;
        Vector3[] points = new Vector3[0];

        public int positionCount { get { return points.Length; } }

        public void SetVertexCount(int count) { Array.Resize(ref points, count); }
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
        public Vector3 GetPosition(int index) { return points[index]; }
    }

    public class Texture : Object {
        public Texture(string name) { this.name = name; }
    }

    public class Material : Object {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

        public Material(string name) { this.name = name; }

        public void SetTextureOffset(string name, Vector2 offset) { offsets[name] = offset; }
        public void SetTextureScale(string name, Vector2 scale) { scales[name] = scale; }
        public Vector2 GetTextureOffset(string name) { return offsets[name]; }
        public Vector2 GetTextureScale(string name) { return scales[name]; }
        public string[] GetTexturePropertyNames() { return new List<string>(offsets.Keys).ToArray(); }
    }

    public class CharacterController : Component {
        // The ground is the plane y = 0: a move that would end below it stands on it.
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion) {
            Vector3 p = transform.position + motion;
            isGrounded = p.y < 0;
            if (isGrounded) p.y = 0;
            transform.position = p;
        }
    }
}
