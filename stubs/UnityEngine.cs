// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): only the types and members that
// the plug-in, the example host and the tests reach. Nothing is drawn; LoadImage reads a PNG's size
// and Random draws from System.Random.
using System;
using System.Buffers.Binary;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Only null converts to false here; in Unity a destroyed object also converts to false.
        /// </summary>
        public static implicit operator bool(Object obj) => !(obj is null);
    }

    public class GameObject : Object
    {
        public bool activeSelf { get; private set; } = true;
        public void SetActive(bool value) => activeSelf = value;
    }

    public class Component : Object
    {
        public GameObject gameObject = new GameObject();
        public Transform transform = new Transform();
    }

    public class Transform
    {
        public Vector3 position;
        public Vector3 forward = new Vector3(0f, 0f, 1f);
    }

    public class MonoBehaviour : Component { }

    public class ScriptableObject : Object { }

    public struct Vector2
    {
        public float x, y;
        public static Vector2 zero => new Vector2();
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public enum FilterMode { Point, Bilinear }

    public class Texture2D : Object
    {
        public int width, height;
        public FilterMode filterMode = FilterMode.Bilinear;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot };
    }

    public static class ImageConversion
    {
        private static readonly byte[] pngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        // Takes the size from the PNG's IHDR chunk; the pixels are not decoded.
        public static bool LoadImage(Texture2D tex, byte[] data)
        {
            if (data.Length < 24 || !data.AsSpan(0, 8).SequenceEqual(pngSignature)) return false;
            tex.width = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
            tex.height = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
            return true;
        }
    }

    public static class Random
    {
        /// <summary>
        /// NextDouble never returns 1, so value stays below 1 and Range never reaches maxInclusive;
        /// in Unity both ends of these ranges can come up.
        /// </summary>
        public static float value => (float)System.Random.Shared.NextDouble();
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}
