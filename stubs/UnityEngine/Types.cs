// Stand-in for the Unity engine: transforms, maths, time, settings storage, logging, resources,
// curves and the asset and component types that the game's scripts use, with only the members called.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds plain in-memory versions of Unity's transform, maths, time, settings, logging and
    /// asset types, and where a member behaves unlike Unity, the difference is noted on it.
    /// </summary>
    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 position { get; set; }

        /// <summary>
        /// Rotation and scale, like position, are world values here, so a parent's rotation or
        /// scale is not applied to its children, unlike Unity.
        /// </summary>
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Mathf.Clamp01(t);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        /// <summary>
        /// Rotates z degrees around z, then x around x, then y around y, as Unity does.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            float h = (float)Math.PI / 360;
            return new Quaternion(0, (float)Math.Sin(y * h), 0, (float)Math.Cos(y * h))
                * new Quaternion((float)Math.Sin(x * h), 0, 0, (float)Math.Cos(x * h))
                * new Quaternion(0, 0, (float)Math.Sin(z * h), (float)Math.Cos(z * h));
        }

        /// <summary>
        /// The angles in degrees, each from 0 up to 360.
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                double d = 180 / Math.PI;
                double ax = Math.Asin(Math.Max(-1, Math.Min(1, 2 * (w * x - y * z))));
                double ay = Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
                double az = Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
                return new Vector3(Mathf.Repeat((float)(ax * d), 360), Mathf.Repeat((float)(ay * d), 360), Mathf.Repeat((float)(az * d), 360));
            }
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Cross(u, v) * 2;
            return v + t * q.w + Cross(u, t);
        }

        static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b) : this(r, g, b, 1)
        {
        }

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        /// <summary>
        /// Compares each channel exactly; Unity's Color == treats nearly equal colors as equal.
        /// </summary>
        public static bool operator ==(Color lhs, Color rhs) { return lhs.r == rhs.r && lhs.g == rhs.g && lhs.b == rhs.b && lhs.a == rhs.a; }

        public static bool operator !=(Color lhs, Color rhs) { return !(lhs == rhs); }

        public override bool Equals(object other) { return other is Color && this == (Color)other; }

        public override int GetHashCode() { return (r, g, b, a).GetHashCode(); }
    }

    public static class Mathf
    {
        public static float Repeat(float t, float length)
        {
            return t - (float)Math.Floor(t / length) * length;
        }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float Clamp01(float value)
        {
            return Clamp(value, 0, 1);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp01(t);
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>
        /// The max is left out; an empty range gives min.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // NextDouble is below 1, so the result stays below max except by rounding; Unity's
            // float Range can return max.
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class Time
    {
        public static int frameCount { get; private set; }

        public static float time { get; private set; }

        public static float unscaledTime { get; private set; }

        public static float deltaTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        internal static void Advance(float delta)
        {
            frameCount++;
            // There is no time scale here, so deltaTime equals unscaledDeltaTime and time equals
            // unscaledTime; Unity scales the first of each pair by Time.timeScale.
            deltaTime = unscaledDeltaTime = delta;
            time += delta;
            unscaledTime += delta;
        }
    }

    public static class Application
    {
        /// <summary>
        /// Fixed to true in this stub; in Unity it is false in the editor outside Play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }

        public static string loadedLevelName { get; private set; } = string.Empty;

        static string levelToLoad;

        /// <summary>
        /// Scenes are built by the host, so loading one only records its name, at the end of the frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Debug.Log("LoadLevel " + name);
            levelToLoad = name;
        }

        internal static void LoadPendingLevel()
        {
            loadedLevelName = levelToLoad ?? loadedLevelName;
            levelToLoad = null;
        }
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static float GetFloat(string key, float defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }

        public static void SetFloat(string key, float value) { values[key] = value; }

        public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }

        public static void SetString(string key, string value) { values[key] = value; }

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static void DeleteKey(string key) { values.Remove(key); }

        public static void DeleteAll() { values.Clear(); }
    }

    /// <summary>
    /// Writes to the console.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }

        /// <summary>
        /// Writes only the type and message, without the stack trace that Unity logs.
        /// </summary>
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message); }
    }

    /// <summary>
    /// Holds the assets that the host registers under their paths.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Add(string path, Object asset) { assets[path] = asset; }

        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            return assets.TryGetValue(path, out asset) ? asset as T : null;
        }

        internal static string PathOf(Object asset)
        {
            foreach (KeyValuePair<string, Object> pair in assets)
            {
                if (pair.Value == asset)
                {
                    return pair.Key;
                }
            }
            return null;
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;
        public int tangentMode;
    }

    public class AnimationCurve
    {
        readonly List<Keyframe> keys = new List<Keyframe>();

        /// <summary>
        /// Keeps the keys sorted by time; a key at a time already keyed is not added and gives -1.
        /// </summary>
        public int AddKey(Keyframe key)
        {
            int i = 0;
            while (i < keys.Count && keys[i].time < key.time)
            {
                i++;
            }
            if (i < keys.Count && keys[i].time == key.time)
            {
                return -1;
            }
            keys.Insert(i, key);
            return i;
        }

        /// <summary>
        /// 0 with no key, the end values outside the keys, and between two keys the cubic Hermite curve
        /// with the left key's outTangent and the right key's inTangent.
        /// </summary>
        public float Evaluate(float time)
        {
            if (keys.Count == 0)
            {
                return 0;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Count; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe k0 = keys[i - 1], k1 = keys[i];
                    float span = k1.time - k0.time, s = (time - k0.time) / span, s2 = s * s, s3 = s2 * s;
                    return (2 * s3 - 3 * s2 + 1) * k0.value + (s3 - 2 * s2 + s) * span * k0.outTangent
                        + (3 * s2 - 2 * s3) * k1.value + (s3 - s2) * span * k1.inTangent;
                }
            }
            return keys[keys.Count - 1].value;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetFloat(string name, float value) { floats[name] = value; }

        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0; }

        public void SetColor(string name, Color value) { colors[name] = value; }

        public Color GetColor(string name) { Color v; return colors.TryGetValue(name, out v) ? v : default(Color); }
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public enum LightShadows
    {
        None,
        Soft
    }

    public class Light : Behaviour
    {
        public LightShadows shadows;
        public float shadowStrength;
        public float intensity;
        public Color color;
    }

    public static class RenderSettings
    {
        public static Color ambientSkyColor;
        public static Material skybox;
    }

    public class Camera : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
    }

    public class Renderer : Component
    {
        Material[] materials = new Material[0];

        /// <summary>
        /// The getter gives a copy of the array; a change is kept only once it is set back.
        /// </summary>
        public Material[] sharedMaterials { get { return (Material[])materials.Clone(); } set { materials = value; } }
    }

    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// AddComponent adds the required component first where the object lacks it.
    /// </summary>
    public class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type type) { this.type = type; }
    }
}
