// Stand-in for the Unity engine's built-in components (UnityEngine): they keep their state so that it can be
// read back, and the few that act on their own (Animation's events, NavMeshAgent's moves) do so each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public int cullingMask = -1;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        public float spatialBlend, maxDistance = 500;
        public AudioRolloffMode rolloffMode;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play only sets isPlaying, which stays true until Stop; in Unity it turns false by itself
        /// once a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioListener : Behaviour { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1;
        public bool applyRootMotion;
        public string playing;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void Play(string stateName) => playing = stateName;
    }

    /// <summary>A legacy animation clip: when played, its events call the named methods on its object at their times.</summary>
    public class Animation : Behaviour
    {
        public List<(float time, string method)> events = new List<(float, string)>();
        public bool isPlaying { get; private set; }
        float startedAt;
        int next;
        public bool Play()
        {
            isPlaying = true;
            startedAt = Time.time;
            next = 0;
            return true;
        }
        internal override void Tick()
        {
            while (isPlaying && next < events.Count && Time.time - startedAt >= events[next].time)
                gameObject.SendMessage(events[next++].method);
            if (next >= events.Count) isPlaying = false;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 size = Vector3.one;
        /// <summary>
        /// Every collider here gets a box of size times world scale at the object's position;
        /// Unity's bounds follow each collider's real shape.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale));
    }
    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }
    public class CapsuleCollider : Collider { }
    public class MeshCollider : Collider
    {
        public bool convex, inflateMesh;
        public float skinWidth;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Texture : Object
    {
        public int width = 1, height = 1;
    }
    public class Texture2D : Texture
    {
        public byte[] data;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// The bytes are kept as given, the size is left unchanged and the result is always true;
        /// Unity decodes the image, resizes the texture and returns false for data it cannot read.
        /// </summary>
        public bool LoadImage(byte[] bytes)
        {
            data = bytes;
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Material() { }
        public Material(Material source) { textures = new Dictionary<string, Texture>(source.textures); }
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
        internal override Component Clone()
        {
            var r = (Renderer)base.Clone();
            r.material = new Material(material);
            return r;
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }
}
