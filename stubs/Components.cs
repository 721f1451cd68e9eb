// Plain stand-in for the Unity engine: the physics, camera, rendering, animation and audio parts the game uses.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    // A box of the given size at its object's world position.
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        /// <summary>
        /// Unity's Collider2D is abstract and has no size; this stub makes it a plain box, which
        /// Unity provides as BoxCollider2D.
        /// </summary>
        public Vector2 size = new Vector2(1, 1);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => Engine.MainCamera;

        internal float halfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x / Screen.width * 2 - 1) * halfWidth,
                eye.y + (position.y / Screen.height * 2 - 1) * orthographicSize, eye.z + position.z);
        }
    }

    public class Renderer : Behaviour
    {
        [System.NonSerialized] Material ownMaterial;
        [System.NonSerialized] internal bool wasVisible;

        public Material sharedMaterial;

        // The first use makes this renderer's own copy, which it keeps until another material is set.
        public Material material
        {
            get
            {
                if (ownMaterial == null || sharedMaterial != ownMaterial)
                    sharedMaterial = ownMaterial = new Material(sharedMaterial);
                return ownMaterial;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Every sprite in this stub is 1 by 1 world units, whatever its art; in Unity a sprite's
        /// bounds follow its rect and pixels per unit.
        /// </summary>
        public Bounds bounds = new Bounds { size = new Vector3(1, 1, 0) };
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source?.name + " (Instance)";
            if (source != null)
                offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        public Vector2 mainTextureOffset => GetTextureOffset("_MainTex");

        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 offset) ? offset : new Vector2(0, 0);

        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
    }

    public class Animator : Behaviour
    {
        [System.NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        // For the host: the flags that are on.
        public IEnumerable<string> flagsOn => bools.Where(pair => pair.Value).Select(pair => pair.Key);
    }

    public class AudioSource : Behaviour
    {
        [System.NonSerialized] bool playing;

        public AudioClip clip;
        public float pitch = 1;

        public void Play() => playing = true;

        public bool isPlaying => playing && isActiveAndEnabled;
    }

    public class AudioClip : Object
    {
    }
}
