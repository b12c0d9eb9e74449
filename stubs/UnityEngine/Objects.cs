// Stand-in for the game engine (UnityEngine 4.x), which cannot run here: objects, transforms and the
// components that the scripts in src/ use, with only the members they call. Nothing is drawn or
// heard: renderers, texts, animations and sounds hold the values the scripts set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // An active copy of a GameObject with its children and components; Awake runs on the copy.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Unity's Instantiate copies components as well, keeps the original's active state and
            // adds "(Clone)" to the name. This stub accepts only a GameObject, and its cast throws
            // for anything else. The copy keeps the same name.
            GameObject copy = ((GameObject)original).Copy(null);
            copy.SetActive(true);
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            Engine.Wake();
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public Collider collider => GetComponent<Collider>();
        public bool activeSelf => active;
        internal bool live => active && (transform.parent == null || transform.parent.gameObject.live);
        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.objects.Find(g => g.live && g.name == name);
        /// <summary>
        /// A tag with no live match gives null here. Unity also throws for a tag that is not
        /// defined, which this stub never does.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(g => g.live && g.tag == tag);

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, layer = layer, active = active };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Skip(1))
                copy.components.Add(component.CopyTo(copy));
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public Camera camera => GetComponent<Camera>();
        public Collider collider => GetComponent<Collider>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();

        internal virtual Component CopyTo(GameObject owner)
        {
            // This is a shallow copy, so fields that point at objects in the copied hierarchy
            // still point at the originals. Unity's Instantiate redirects such references to the
            // new copies.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    // Position and rotation through the parents; no hierarchy scale.
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Inverse(parent.rotation) * value;
        }

        static Quaternion Inverse(Quaternion q) => new Quaternion { Q = N.Quaternion.Inverse(q.Q) };
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Translate(Vector3 offset) => position += rotation * offset;
        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        // Turns the forward axis to the point, keeping the world's up.
        public void LookAt(Vector3 point)
        {
            N.Vector3 forward = N.Vector3.Normalize((point - position).V);
            N.Vector3 right = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, forward));
            N.Vector3 up = N.Vector3.Cross(forward, right);
            N.Matrix4x4 basis = new N.Matrix4x4(right.X, right.Y, right.Z, 0, up.X, up.Y, up.Z, 0, forward.X, forward.Y, forward.Z, 0, 0, 0, 0, 1);
            rotation = new Quaternion { Q = N.Quaternion.CreateFromRotationMatrix(basis) };
        }
    }

    public class MonoBehaviour : Component
    {
        class Routine { public string name; public IEnumerator steps; public double resume; public bool done; }

        internal bool awake, started;
        List<Routine> routines = new List<Routine>();

        public static void print(object message) => Console.Error.WriteLine(message);

        // Runs the named IEnumerator method to its first yield now, the rest as its waits end.
        public void StartCoroutine(string methodName)
        {
            // As in the engine, an ended object's script starts none.
            if (!Engine.objects.Contains(gameObject)) throw new InvalidOperationException(name + " has been destroyed");
            Routine routine = new Routine { name = methodName, steps = (IEnumerator)Method(methodName).Invoke(this, null) };
            routines.Add(routine);
            Step(routine);
        }

        // Stops every coroutine started under that name, the caller included.
        public void StopCoroutine(string methodName)
        {
            foreach (Routine routine in routines.Where(r => r.name == methodName))
                routine.done = true;
        }

        void Step(Routine routine)
        {
            if (!routine.steps.MoveNext())
                routine.done = true;
            routine.resume = Engine.clock + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
        }

        internal void RunCoroutines()
        {
            foreach (Routine routine in routines.ToArray())
                if (!routine.done && Engine.clock >= routine.resume - 1e-4)
                    Step(routine);
            routines.RemoveAll(r => r.done);
        }

        MethodInfo Method(string methodName) => GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        // Calls the script's own message by name, when it has one; an exception is logged, as the
        // engine does, and the game goes on.
        internal void Send(string message, params object[] args)
        {
            try { Method(message)?.Invoke(this, args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        internal override Component CopyTo(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CopyTo(owner);
            copy.awake = copy.started = false;
            copy.routines = new List<Routine>();
            return copy;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored. Unity adds the named component when the script is added; this stub
        /// adds nothing.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    // Orthographic only: a screen point becomes a ray from the view plane along the forward axis.
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public Ray ScreenPointToRay(Vector3 point)
        {
            float width = orthographicSize * Screen.width / Screen.height;
            Vector3 onPlane = new Vector3((point.x / Screen.width * 2 - 1) * width, (point.y / Screen.height * 2 - 1) * orthographicSize, 0);
            return new Ray(transform.position + transform.rotation * onPlane, transform.rotation * new Vector3(0, 0, 1));
        }
    }

    // A box around its object's position: no rotation or scale.
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool isTrigger;
        internal N.Vector3 min => (transform.position + center - size * 0.5f).V;
        internal N.Vector3 max => (transform.position + center + size * 0.5f).V;
    }

    public class Rigidbody : Component { public bool isKinematic; }

    public class Sprite : Object { public Bounds bounds; }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
    }

    // Holds the clip last cross-faded, null once stopped.
    public class Animation : Component
    {
        public string playing;
        public void Stop() => playing = null;
        public void CrossFade(string animation) => playing = animation;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public bool isPlaying;
        public AudioClip lastPlayed;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => lastPlayed = clip;
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }
}
