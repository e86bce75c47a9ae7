// Stand-in for the Unity engine's UI, video, navigation and text modules (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.Video, UnityEngine.AI, TMPro): components that keep their state, a video that ends on the
// next frame when it has no frames to show, and an agent that walks toward its destination each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke()
        {
            foreach (UnityAction a in listeners.ToArray()) a();
        }
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        /// <summary>
        /// Does nothing in this stub, whereas Unity's Image.SetNativeSize resizes the RectTransform
        /// to the sprite's native pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public bool interactable = true;
        public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();
        internal override Component Clone()
        {
            var b = (Button)base.Clone();
            b.onClick = new ButtonClickedEvent();
            return b;
        }
    }

    public class GridLayoutGroup : Behaviour { }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        public bool isPlaying { get; private set; }
        int playedAt = -1;
        public void Play()
        {
            isPlaying = true;
            playedAt = Time.frameCount;
        }
        internal override void Tick()
        {
            if (!isPlaying || Time.frameCount <= playedAt) return;
            isPlaying = false;
            loopPointReached?.Invoke(this);
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        public Vector3 destination { get; private set; }
        bool hasPath;
        /// <summary>
        /// Always returns true, and Tick then slides the agent in a straight line toward the target
        /// at speed; Unity's NavMeshAgent instead plans a path over the baked NavMesh.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }
        internal override void Tick()
        {
            if (hasPath && !isStopped) transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
        }
    }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
