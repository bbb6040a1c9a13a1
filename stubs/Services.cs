// Stand-in for the Unity engine's services and plain components (not Unity's code): time, prefs,
// the log, input, camera, physics raycasts, audio, meshes and renderers. Nothing is drawn or heard;
// the state is kept in fields that the host and the tests can read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime
        {
            get { return Player.frameTime * timeScale; }
        }

        public static float unscaledDeltaTime
        {
            get { return Player.frameTime; }
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in these in-memory dictionaries and are lost when the process ends,
        /// while Unity stores PlayerPrefs persistently.
        /// </summary>
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        private static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static float GetFloat(string key)
        {
            float value;
            return floats.TryGetValue(key, out value) ? value : 0f;
        }

        public static void SetFloat(string key, float value)
        {
            floats[key] = value;
        }

        internal static void Clear()
        {
            ints.Clear();
            floats.Clear();
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild
        {
            // This is fixed at true, while Unity gives true only in the editor and in development
            // builds.
            get { return true; }
        }

        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f)
        {
            Console.WriteLine("DrawLine " + start + " " + end + " " + color + " " + Mathf.Format(duration) + "s");
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return Player.keysDown.Contains(key);
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public int pixelWidth = 720;
        public int pixelHeight = 1280;

        public static Camera main
        {
            get
            {
                // This takes the first enabled camera on an active object with no tag check, while
                // Unity's Camera.main takes only a camera tagged MainCamera.
                return Player.objects.Where(o => o.activeInHierarchy)
                    .SelectMany(o => o.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float unit = 2f * orthographicSize / pixelHeight;
            Vector3 origin = transform.position + new Vector3((position.x - pixelWidth / 2f) * unit, (position.y - pixelHeight / 2f) * unit);
            return new Ray(origin, new Vector3(0, 0, 1));
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float height = 2f * orthographicSize;
            float width = height * pixelWidth / pixelHeight;
            return transform.position + new Vector3((position.x - 0.5f) * width, (position.y - 0.5f) * height, position.z);
        }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction) : this()
        {
            this.origin = origin;
            this.direction = direction;
        }

        internal Vector3 origin { get; private set; }
        internal Vector3 direction { get; private set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest box (centred on its object's position, axis-aligned, of its size) that the
        /// ray enters, on an active object.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float nearest = float.PositiveInfinity;
            foreach (BoxCollider box in Player.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()))
            {
                Vector3 c = box.transform.position;
                // Starting near at 0 skips boxes behind the origin but hits a box that contains
                // the origin, at the origin itself. Unity's raycast reports no hit on a collider
                // the ray starts inside.
                float near = 0f, far = float.PositiveInfinity;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
                float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] lo = { c.x - box.size.x / 2, c.y - box.size.y / 2, c.z - box.size.z / 2 };
                float[] hi = { c.x + box.size.x / 2, c.y + box.size.y / 2, c.z + box.size.z / 2 };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (d[i] == 0)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i])
                        {
                            far = -1f;
                        }
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < nearest)
                {
                    nearest = near;
                    hit.collider = box;
                    hit.point = ray.origin + ray.direction * near;
                }
            }
            return hit.collider != null;
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; }
        public int[] triangles { get; set; }
    }

    public class Texture2D : Object
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1f;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Play only sets the flag, so it stays true past the clip's length, while Unity stops
            // a non-looping source at the clip's end.
            isPlaying = true;
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1);
    }

    public class TextMesh : Component
    {
        public Color color = new Color(1, 1, 1);
    }
}
