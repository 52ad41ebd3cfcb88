// Stand-in for the Unity engine, not the engine: values, settings, input and the components that the
// scripts use. No rendering, physics simulation or audio output.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 back { get { return new Vector3(0, 0, -1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { return magnitude > 0 ? this * (1 / magnitude) : this; } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

        /// <summary>The angle between two directions, 0 to 180 degrees.</summary>
        public static float Angle(Vector3 from, Vector3 to)
        {
            float d = from.magnitude * to.magnitude;
            return d == 0 ? 0 : (float)(Math.Acos(Math.Clamp((from.x * to.x + from.y * to.y + from.z * to.z) / d, -1, 1)) * 180 / Math.PI);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        /// <summary>The engine's order: about z, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
        }

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            float s = (float)Math.Sin(degrees * Math.PI / 360);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(degrees * Math.PI / 360));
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
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
    }

    public enum Space { World, Self }

    public enum KeyCode { Mouse0, Escape }

    public static class Mathf
    {
        public static float Max(float a, float b) { return a > b ? a : b; }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        /// <summary>An int from min up to, not including, max.</summary>
        public static int Range(int min, int max) { return rng.Next(min, max); }
    }

    /// <summary>Set by the host at each frame.</summary>
    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> prefs = new Dictionary<string, int>();

        /// <summary>
        /// Values live only in memory for this run, unlike Unity, which saves them between runs.
        /// </summary>
        public static int GetInt(string key, int defaultValue) { int v; return prefs.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public class AudioClip : Object { }

    /// <summary>Plays nothing aloud; a disabled source does not play at all.</summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Once true, isPlaying stays true here; in Unity it goes false when the clip has finished.
        /// </summary>
        public void Play() { isPlaying |= enabled; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { Play(); }
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider { }

    public class BoxCollider2D : Behaviour { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        /// <summary>Pushes away from the centre, full at it and none at the radius; the mass is 1.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = position - explosionPosition;
            velocity = velocity + away.normalized * (explosionForce * Mathf.Max(0f, 1f - away.magnitude / explosionRadius));
        }
    }

    public static class Physics
    {
        /// <summary>Live enabled colliders whose object lies within the radius, on a layer in the mask.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            // Only each object's position is tested against the sphere, unlike Unity, which tests
            // the collider's volume.
            return GameObject.Scene().Where(g => (layerMask & 1 << g.layer) != 0 && Vector3.Distance(g.transform.position, position) <= radius)
                .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToArray();
        }
    }

    public class Material : Object
    {
        public Color color;
        Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { Color c; colors.TryGetValue(name, out c); return c; }
    }

    public class Renderer : Component
    {
        Material instance;

        /// <summary>Each renderer's own instance.</summary>
        public Material material { get { return instance ?? (instance = new Material()); } }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public class ParticleSystem : Component
    {
        public struct MainModule { public float duration; }

        public MainModule main = new MainModule { duration = 5f };
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; }

    public class Image : Behaviour { public Sprite sprite; }

    public class Toggle : Behaviour { public bool isOn; }

    public class Slider : Behaviour { public float value; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    /// <summary>There are no scene files: loading records the scene asked for.</summary>
    public static class SceneManager
    {
        internal static Scene active;

        public static Scene GetActiveScene() { return active; }
        /// <summary>
        /// Loading leaves every object in place and running, unlike Unity, which replaces the
        /// current scene's objects; Program clears the host itself before building the next scene.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { active = new Scene { buildIndex = sceneBuildIndex }; }
        public static void LoadScene(string sceneName) { active = new Scene { buildIndex = -1, name = sceneName }; }
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name) { float v; axes.TryGetValue(name, out v); return v; }
        public static void SetAxis(string name, float value) { axes[name] = value; }
    }
}
