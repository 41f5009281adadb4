// Stand-in for the Unity engine: it keeps what the plugin sets and draws nothing.
using System;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component { }

    public class GameObject : Object
    {
        public Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) { this.name = name; }

        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Unlike Unity, the component isn't attached here, so no lookup on the object finds it.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() => new T { gameObject = this, name = name };
    }

    public class Transform
    {
        public Vector3 position;
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public record struct Color(float r, float g, float b)
    {
        public static Color white => new Color(1, 1, 1);
        public static Color green => new Color(0, 1, 0);
        public static Color red => new Color(1, 0, 0);
        public static Color blue => new Color(0, 0, 1);
        /// <summary>
        /// Unity's Color.yellow is (1, 0.92, 0.016) with alpha 1; this stub's is pure yellow and
        /// has no alpha.
        /// </summary>
        public static Color yellow => new Color(1, 1, 0);
        public static Color magenta => new Color(1, 0, 1);
    }

    public class Shader : Object { }

    public class Material : Object
    {
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; }
    }

    public class LineRenderer : Component
    {
        public Material material;
        public Color startColor, endColor;
        public float startWidth, endWidth;
        private Vector3[] positions = new Vector3[0];

        public int positionCount { get => positions.Length; set => Array.Resize(ref positions, value); }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public Vector3 GetPosition(int index) => positions[index];
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine(message);
    }
}
