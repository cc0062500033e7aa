// Stand-in for the Unity engine, which this machine lacks: only the members PMod calls, each doing plainly what it says.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static readonly List<Object> all = new List<Object>();

        public virtual string name { get; set; }

        public Object() { all.Add(this); }

        /// <summary>
        /// Every Object ever constructed stays listed, as nothing removes it; Unity returns only
        /// active, loaded objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object { return all.OfType<T>().ToArray(); }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T() { gameObject = this };
            components.Add(component);
            return component;
        }

        // Calls the method, public or private, on each component, as the engine calls Update and OnGUI.
        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToArray())
            {
                // A method no component has is skipped silently, where Unity's default logs an
                // error.
                c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        public Vector3 position;

        public void Translate(float x, float y, float z) { position = new Vector3(position.x + x, position.y + y, position.z + z); }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        /// <summary>
        /// Prints floats in shortest form, e.g. (3, 4, 5); Unity's Vector3 prints fixed decimals.
        /// </summary>
        public override string ToString() { return $"({x}, {y}, {z})"; }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public enum KeyCode { F2, F3, F4, F5, F6, F7, F8, F9, F10 }

    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text) { System.Console.WriteLine($"GUI ({position.x}, {position.y}): {text}"); }
    }

    public static class Input
    {
        // The host puts here the keys that went down this frame.
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string loadedScene;

        public static void LoadScene(string sceneName)
        {
            loadedScene = sceneName;
            Debug.Log("Scene loaded: " + sceneName);
        }
    }
}
