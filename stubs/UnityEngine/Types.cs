// Stand-in for Unity (UnityEngine): maths, camera, physics, animation, sound and the small types the
// game's scripts use. Not Unity's code: sound and art are blank placeholders that keep what they are told.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Any index other than 0 or 1 gives z, where Unity throws for indices outside 0 to 2.
        /// </summary>
        public float this[int i] => i == 0 ? x : i == 1 ? y : z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
    }

    public struct Quaternion {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v) {
            float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
            return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
        }

        // Degrees about z, then x, then y, as Unity turns them.
        public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

        static Quaternion Axis(float ax, float ay, float az, float degrees) {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }
    }

    public static class Mathf {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
        internal static float Clamp01(float t) => t < 0 ? 0 : t > 1 ? 1 : t;
    }

    public static class Random {
        static readonly System.Random rng = new System.Random();

        /// <summary>
        /// Never returns max itself, unlike Unity's float Range, which can.
        /// </summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);

        public static Vector3 insideUnitSphere {
            get {
                Vector3 v;
                do v = new Vector3(Range(-1, 1), Range(-1, 1), Range(-1, 1));
                while (v.x * v.x + v.y * v.y + v.z * v.z > 1);
                return v;
            }
        }
    }

    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Color32 {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    // An orthographic camera looking along +z: one screen pixel is one world unit, offset by the camera's position.
    public class Camera : Behaviour {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Ray ScreenPointToRay(Vector3 pos) {
            Vector3 p = transform.position;
            return new Ray(new Vector3(pos.x + p.x, pos.y + p.y, p.z), new Vector3(0, 0, 1));
        }

        public Vector3 WorldToScreenPoint(Vector3 position) => position - transform.position;
    }

    public struct Ray {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit {
        public Vector3 point;
        public Collider collider;
        public float distance;
    }

    // An axis-aligned box around the object's position, sized by its scale.
    public class Collider : Component {
        public bool enabled = true;

        /// <summary>
        /// Unlike Unity, rotation is ignored, and boxes touching face to face count as overlapping.
        /// </summary>
        internal bool Overlaps(Collider other) {
            for (int i = 0; i < 3; i++) {
                if (Math.Abs(transform.position[i] - other.transform.position[i]) * 2 > transform.localScale[i] + other.transform.localScale[i]) return false;
            }
            return true;
        }
    }

    public static class Physics {
        // The nearest enabled collider on an active object along the ray.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) {
            hitInfo = default;
            foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy)) {
                // Only each object's first Collider is tested. A ray that starts inside a box hits
                // it at distance 0, whereas Unity's Raycast misses colliders it starts inside.
                Collider c = o.GetComponent<Collider>();
                if (c == null || !c.enabled) continue;
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3 && near <= far; i++) {
                    float p = o.transform.position[i], half = o.transform.localScale[i] / 2, start = ray.origin[i], d = ray.direction[i];
                    if (d == 0) {
                        if (Math.Abs(start - p) > half) far = -1;
                        continue;
                    }
                    float a = (p - half - start) / d, b = (p + half - start) / d;
                    near = Math.Max(near, Math.Min(a, b));
                    far = Math.Min(far, Math.Max(a, b));
                }
                if (near <= far && (hitInfo.collider == null || near < hitInfo.distance))
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, collider = c, distance = near };
            }
            return hitInfo.collider != null;
        }
    }

    public class AnimationClip : Object {
        public float length = 1;
    }

    public class AnimationState {
        public AnimationClip clip;
        public float speed = 1;
    }

    public class Animation : Behaviour {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string current;
        float playedAt;

        public AnimationState this[string name] => states[name];
        public bool isPlaying => current != null && IsPlaying(current);

        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { clip = clip };
        public AnimationClip GetClip(string name) => states[name].clip;
        /// <summary>
        /// There is no wrap mode here, unlike Unity: even a looping clip stops counting as playing
        /// after one length at its speed.
        /// </summary>
        public bool IsPlaying(string name) => name == current && (Time.time - playedAt) * states[name].speed < states[name].clip.length;

        public bool Play(string animation) {
            // Always returns true, even for a name never added, whereas Unity returns false when
            // there is no such clip.
            current = animation;
            playedAt = Time.time;
            return true;
        }

        internal override Component Copy(GameObject owner) {
            Animation a = (Animation)base.Copy(owner);
            a.states = states.ToDictionary(s => s.Key, s => new AnimationState { clip = s.Value.clip, speed = s.Value.speed });
            return a;
        }
    }

    public class AudioClip : Object {
        public float length = 1;
    }

    public class AudioSource : Behaviour {
        public float volume = 1, pitch = 1;
        public AudioClip clip;
        float playedAt = float.NegativeInfinity;

        /// <summary>
        /// Pitch and looping are ignored, so playing ends one clip length after Play.
        /// </summary>
        public bool isPlaying => clip != null && Time.time - playedAt < clip.length;
        public void Play() => playedAt = Time.time;
    }

    public class ParticleSystem : Component {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class QualitySettings {
        static int level;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute {
        public readonly float min, max;

        public RangeAttribute(float min, float max) {
            this.min = min;
            this.max = max;
        }
    }

    public enum KeyCode { K = 107 }
}

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text = "";
    }

    public class Slider : Behaviour {
        public float value, maxValue = 1;
    }

    public class Image : Behaviour {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Button : Behaviour {
        public bool interactable = true;
    }
}
