// Stand-in for Unity (UnityEngine): game objects, components and the player loop, only as far as the
// game's scripts use them, plus the few members a host needs to drive it (Engine.Step, Engine.BuildScene,
// Input.SetMouse, Input.PressKey). Not Unity's code: a plain replacement so the scripts run without the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original) {
            return Instantiate(original, original.transform.position, original.transform.rotation);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            GameObject clone = Copy(original, null);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Wake(clone);
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent) {
            GameObject clone = new GameObject(original.name) { tag = original.tag, active = original.active };
            clone.transform.SetParent(parent);
            clone.transform.position = original.transform.position;
            clone.transform.rotation = original.transform.rotation;
            clone.transform.localScale = original.transform.localScale;
            // Components are shallow copies made with MemberwiseClone, so a field pointing at an
            // object inside the template still points there. Unity instead remaps such references
            // to the clone's own objects.
            foreach (Component c in original.components) clone.components.Add(c.Copy(clone));
            foreach (Transform child in original.transform.children) Copy(child.gameObject, clone.transform);
            return clone;
        }

        /// <summary>
        /// Only whole GameObjects can be destroyed here, while Unity's Destroy also takes
        /// components. Removal happens at the end of a Step once Time.time reaches the due time,
        /// and this stub calls no OnDestroy.
        /// </summary>
        public static void Destroy(GameObject obj, float t = 0) {
            if (obj != null) Engine.doomed.Add((obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(GameObject target) {
            target.kept = true;
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept, destroyed;

        public GameObject(string name) {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) {
            active = value;
            // Activating runs Awake for behaviours not yet awoken, but this stub never calls
            // OnEnable or OnDisable as Unity does.
            if (value) Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new() {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal virtual Component Copy(GameObject owner) {
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Run(new Engine.Routine { owner = this, body = routine });

        public void StopCoroutine(IEnumerator routine) => Engine.routines.RemoveAll(r => r.body == routine);

        internal override Component Copy(GameObject owner) {
            MonoBehaviour m = (MonoBehaviour)base.Copy(owner);
            m.awoken = m.started = false;
            return m;
        }
    }

    public class Transform : Component {
        Vector3 pos;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        // World position; children move with their parent.
        public Vector3 position {
            // Only position is inherited here: unlike Unity, a parent's rotation and scale neither
            // turn, move nor resize its children.
            get => pos;
            set {
                Vector3 d = value - pos;
                pos = value;
                foreach (Transform c in children) c.position += d;
            }
        }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p) {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public void LookAt(Vector3 worldPosition) {
            Vector3 d = worldPosition - pos;
            double flat = Math.Sqrt(d.x * d.x + d.z * d.z);
            rotation = Quaternion.Euler((float)(Math.Atan2(-d.y, flat) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input {
        public static Vector3 mousePosition { get; private set; }
        static bool held;
        internal static KeyCode? keyDown;

        /// <summary>
        /// Only button 0 can read as held, as set by the host; every other button always reads
        /// false.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetKeyDown(KeyCode key) => keyDown == key;

        // Host: where the mouse is and whether its left button is held.
        public static void SetMouse(Vector3 position, bool leftHeld) {
            mousePosition = position;
            held = leftHeld;
        }

        // Host: the key is down for the next frame.
        public static void PressKey(KeyCode key) => keyDown = key;
    }

    // The player loop, driven by the host one frame at a time.
    public static class Engine {
        public static Action<int> BuildScene;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(GameObject obj, float at)> doomed = new List<(GameObject, float)>();
        internal static int? sceneToLoad;
        static int frame;
        static bool building;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static GameObject hovered;

        internal class Routine {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal int frame;
            internal float until;
            internal bool endOfFrame;
        }

        /// <summary>
        /// Unlike Unity's loop, this stub sends no FixedUpdate, LateUpdate or OnGUI.
        /// </summary>
        public static void Step(float deltaTime) {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour b in Live()) {
                if (!b.started) {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            Triggers();
            MouseOver();
            foreach (MonoBehaviour b in Live()) {
                if (b.started) Call(b, "Update");
            }
            Resume(false);
            Resume(true);
            foreach (var d in doomed.Where(d => d.at <= Time.time).ToList()) {
                doomed.Remove(d);
                Remove(d.obj);
            }
            if (sceneToLoad is int scene) Load(scene);
            Input.keyDown = null;
        }

        static IEnumerable<MonoBehaviour> Live() => objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList())
            .Where(b => b.awoken && b.enabled && b.gameObject.activeInHierarchy);

        static void Load(int scene) {
            sceneToLoad = null;
            foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Remove(o);
            building = true;
            BuildScene(scene);
            building = false;
            foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToList()) Wake(o);
        }

        static void Remove(GameObject o) {
            foreach (Transform c in o.transform.children.ToList()) Remove(c.gameObject);
            o.transform.SetParent(null);
            o.destroyed = true;
            objects.Remove(o);
        }

        // Awake, once per behaviour, for an object that is active in the scene, and its children.
        internal static void Wake(GameObject o) {
            if (building || !o.activeInHierarchy) return;
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList()) {
                if (!b.awoken) {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            }
            foreach (Transform c in o.transform.children.ToList()) Wake(c.gameObject);
        }

        // Runs a coroutine to its next yield and notes what it waits for.
        internal static void Run(Routine r) {
            if (!r.body.MoveNext()) {
                routines.Remove(r);
                return;
            }
            r.frame = frame;
            r.until = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            r.endOfFrame = r.body.Current is WaitForEndOfFrame;
            if (!routines.Contains(r)) routines.Add(r);
        }

        static void Resume(bool endOfFrame) {
            foreach (Routine r in routines.ToList()) {
                if (!routines.Contains(r)) continue;
                GameObject o = r.owner.gameObject;
                if (o.destroyed || !o.activeInHierarchy) routines.Remove(r);
                else if (r.endOfFrame == endOfFrame && r.frame < frame && Time.time >= r.until) Run(r);
            }
        }

        static void Triggers() {
            // Only OnTriggerEnter is sent, with no Stay, Exit or collision messages. Any two
            // enabled colliders count, whereas Unity needs a trigger collider and a Rigidbody.
            List<Collider> cols = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++) {
                for (int j = i + 1; j < cols.Count; j++) {
                    if (cols[i].Overlaps(cols[j]) && now.Add((cols[i], cols[j])) && !touching.Contains((cols[i], cols[j]))) {
                        Send(cols[i].gameObject, "OnTriggerEnter", cols[j]);
                        Send(cols[j].gameObject, "OnTriggerEnter", cols[i]);
                    }
                }
            }
            touching = now;
        }

        static void MouseOver() {
            GameObject over = null;
            Camera cam = Camera.main;
            if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit)) over = hit.collider.gameObject;
            // No OnMouseEnter, OnMouseDown or OnMouseUp is ever sent here.
            if (hovered != null && hovered != over && !hovered.destroyed) Send(hovered, "OnMouseExit");
            hovered = over;
            if (over != null) Send(over, "OnMouseOver");
        }

        static void Send(GameObject o, string method, params object[] args) {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList()) Call(b, method, args);
        }

        static void Call(MonoBehaviour b, string method, params object[] args) {
            // With DoNotWrapExceptions, an exception from a script leaves Step and ends the frame
            // there, whereas Unity logs it and goes on with the other scripts.
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        // Takes effect at the end of this frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }
}
