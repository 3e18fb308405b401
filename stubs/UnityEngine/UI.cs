// Stand-in for the Unity engine's assets, audio, animation, particles and uGUI (UnityEngine.UI):
// plain data holders with the members the game calls; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public int width { get; }
        public int height { get; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The pivot argument is dropped, whereas Unity's sprite keeps it as its pivot.
            return new Sprite { texture = texture, rect = rect, name = texture ? texture.name : "" };
        }
    }

    public class Font : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        [SerializeField] bool m_Mute;
        public bool mute { get { return m_Mute; } set { m_Mute = value; } }
        /// <summary>What was played, for the host: a muted source plays nothing.</summary>
        public readonly List<AudioClip> Played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            if (!m_Mute && clip != null) Played.Add(clip);
        }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Play and Stop do nothing here. In Unity they start and stop the particle system's
        /// emission.
        /// </summary>
        public void Play(bool withChildren = true) { }
        public void Stop() { }
    }

    /// <summary>
    /// Plays named states. A clip is an asset: the host gives a state a length and an end event, a
    /// method the animator then calls on its own object when the state has played that long.
    /// </summary>
    public class Animator : Behaviour
    {
        public string State { get; private set; } = "";
        readonly Dictionary<string, (float length, string endEvent)> clips = new Dictionary<string, (float, string)>();
        float playedFor;
        bool ended;

        public void SetClip(string state, float length, string endEvent)
        {
            clips[state] = (length, endEvent);
        }

        public void Play(string stateName) => Play(stateName, 0, 0f);

        /// <summary>
        /// layer and normalizedTime are ignored, and every call restarts the state from zero. Unity
        /// starts the state at the given normalizedTime on the given layer.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            State = stateName;
            playedFor = 0;
            ended = false;
        }

        void Update()
        {
            if (ended || !clips.TryGetValue(State, out (float length, string endEvent) clip)) return;
            playedFor += Time.deltaTime;
            if (playedFor + 1e-6f < clip.length) return;
            ended = true;
            if (!string.IsNullOrEmpty(clip.endEvent)) gameObject.SendMessage(clip.endEvent, null);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke()
        {
            foreach (UnityAction a in listeners.ToArray()) a();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;
        public Color color { get { return m_Color; } set { m_Color = value; } }
        public bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
        public void SetNativeSize()
        {
            if (m_Sprite != null) rectTransform.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
        }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        [SerializeField] Font m_Font;
        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public Font font { get { return m_Font; } set { m_Font = value; } }
    }

    public class Mask : Behaviour
    {
        [SerializeField] bool m_ShowMaskGraphic = true;
        public bool showMaskGraphic { get { return m_ShowMaskGraphic; } set { m_ShowMaskGraphic = value; } }
    }

    public class Selectable : Behaviour
    {
        public Image image => GetComponent<Image>();
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        [NonSerialized] readonly ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick => m_OnClick;

        public void OnPointerClick(PointerEventData eventData)
        {
            // Only isActiveAndEnabled is checked. Unity's button also ignores clicks while it is
            // not interactable, a setting this stub does not have.
            if (isActiveAndEnabled) m_OnClick.Invoke();
        }
    }

    public class InputField : Selectable
    {
        [SerializeField] string m_Text = "";
        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class ScrollRect : Behaviour
    {
        [SerializeField] float m_VerticalNormalizedPosition = 1;
        public float verticalNormalizedPosition
        {
            get { return m_VerticalNormalizedPosition; }
            set { m_VerticalNormalizedPosition = Mathf.Clamp01(value); }
        }
    }

    public class GridLayoutGroup : Behaviour
    {
        [SerializeField] Vector2 m_CellSize = new Vector2(100, 100);
        [SerializeField] Vector2 m_Spacing = Vector2.zero;
        public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }
        public Vector2 spacing { get { return m_Spacing; } set { m_Spacing = value; } }
    }
}
