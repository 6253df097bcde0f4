// Stand-in for Unity's object model (UnityEngine): GameObject, components, transforms, scripts
// with coroutines, 2D physics bodies and colliders, and the renderers, sounds and textures, which
// only remember what they were given: nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>
        /// Only a GameObject is acted on, and it goes to Phone.Remove; destroying a component does
        /// nothing here, whereas Unity removes that component from its object.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) Phone.Remove(go);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public int layer;
        public Transform transform { get; }

        public GameObject(string name) : this(name, new Type[0]) { }

        // typeof(RectTransform) among the types makes a UI object.
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            Phone.Add(this);
            foreach (Type type in types.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
        }

        // An active object by name, as Unity's Find.
        public static GameObject Find(string name) => Phone.Find(name);

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            List<MonoBehaviour> running = value ? null : Phone.ScriptsUnder(this);
            active = value;
            if (!value) Phone.Disabled(running);
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            Attach(component);
            Phone.Added(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // This object first, then its active children, depth first.
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
            set
            {
                if (parentTransform == null) { localPosition = value; return; }
                Vector3 d = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
                Vector3 s = parentTransform.lossyScale;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Transform parent { get => parentTransform; set => SetParent(value); }

        /// <summary>
        /// With worldPositionStays, position and rotation are put back but localScale is left as it
        /// was, unlike Unity, which also keeps the world scale as far as it can.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class YieldInstruction { }
    public class Coroutine : YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // Runs the named coroutine to its first yield now; the rest runs in later frames.
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var routine = (IEnumerator)Phone.Method(GetType(), methodName).Invoke(this, value == null ? null : new[] { value });
            Phone.StartRoutine(this, routine);
            return new Coroutine();
        }

        public void Invoke(string methodName, float time) => Phone.After(time, () => Phone.Call(this, methodName));
    }

    public enum ForceMode2D { Force, Impulse }

    // Moved by Phone each frame: gravity, velocity and spin (in degrees per second); its mass is 1.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);

        // Plain: the torque is added to the spin as it is.
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force) => angularVelocity += torque;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
    }

    // Remembers the clip it was asked to play.
    public class Animation : Behaviour
    {
        public string lastPlayedClip;
        /// <summary>
        /// Always answers true and keeps the name; Unity answers false and plays nothing when the
        /// object has no clip of that name.
        /// </summary>
        public bool Play(string animation)
        {
            lastPlayedClip = animation;
            return true;
        }
        /// <summary>
        /// Stops nothing and leaves lastPlayedClip as it was; Unity stops the named clip.
        /// </summary>
        public void Stop(string name) { }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Only the name is kept; the length, channels and frequency given are dropped, where
        /// Unity's clip reports them.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name };
    }

    // Remembers the clip it played and how often it played.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public int playCount;
        public void Play() => playCount++;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public enum TextureFormat { RGB24 }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        // Reads from RenderTexture.active; past its edges Unity logs an error, as this does.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            // No pixels are copied into the texture here, unlike Unity; the check covers only
            // reads past the right or top edge of the active render texture.
            if (source.x + source.width > RenderTexture.active.width || source.y + source.height > RenderTexture.active.height)
                Phone.LogError("Trying to read pixel out of bounds");
        }
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite { texture = texture };
    }

    public class Camera : Behaviour
    {
        public float depth;
        public RenderTexture targetTexture;
        public void Render() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Like Unity's, the scene changes once the current frame ends.
        public static void LoadScene(string sceneName) => Phone.pendingScene = sceneName;
    }
}
