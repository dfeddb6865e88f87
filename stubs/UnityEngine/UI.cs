// Stand-in for Unity UI (uGUI) components: they hold values; Graphic.CrossFadeAlpha fades the color's alpha over time; Button and Slider fire their events. Nothing is drawn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public bool raycastTarget = true;
        public virtual Material material { get; set; }
        public RectTransform rectTransform => transform as RectTransform;

        float fadeFrom, fadeTo, fadeDuration, fadeElapsed = -1;
        bool fadeUnscaled;
        // Fades color.a to `alpha` over `duration`, stepped by this Graphic's Update.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            if (duration <= 0) { SetAlpha(alpha); fadeElapsed = -1; return; }
            fadeFrom = color.a; fadeTo = alpha; fadeDuration = duration; fadeUnscaled = ignoreTimeScale; fadeElapsed = 0;
        }
        void SetAlpha(float a) { var c = color; c.a = a; color = c; }
        void Update()
        {
            if (fadeElapsed < 0) return;
            fadeElapsed += fadeUnscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            float t = Mathf.Clamp01(fadeElapsed / fadeDuration);
            SetAlpha(fadeFrom + (fadeTo - fadeFrom) * t);
            if (t >= 1) fadeElapsed = -1;
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable = true;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite;
        public Type type;
        public bool preserveAspect;
        public bool fillClockwise = true;
        public int fillOrigin;
        float _fill = 1f;
        public float fillAmount { get => _fill; set => _fill = Mathf.Clamp01(value); }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0, 0, 1, 1);
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public Font font;
        public int fontSize = 14;
        public TextAnchor alignment;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public bool IsInteractable() => interactable;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        // A click invokes onClick when the button is active and interactable.
        public virtual void OnPointerClick(PointerEventData eventData) { if (IsActive() && IsInteractable()) onClick.Invoke(); }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public bool wholeNumbers;
        float _min, _max = 1, _value;
        public float minValue { get => _min; set { _min = value; Set(_value); } }
        public float maxValue { get => _max; set { _max = value; Set(_value); } }
        // Clamped to min..max (rounded when wholeNumbers); a change fires onValueChanged.
        public virtual float value { get => _value; set => Set(value); }
        public float normalizedValue
        {
            get => Mathf.Approximately(_min, _max) ? 0 : Mathf.InverseLerp(_min, _max, _value);
            set => this.value = Mathf.Lerp(_min, _max, value);
        }
        void Set(float v)
        {
            v = Mathf.Clamp(v, _min, _max);
            if (wholeNumbers) v = Mathf.Round(v);
            if (v == _value) return;
            _value = v;
            onValueChanged.Invoke(v);
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true;
        public bool vertical = true;
        public Vector2 velocity;
        public Vector2 normalizedPosition { get => new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; } }
        public float horizontalNormalizedPosition { get; set; }
        public float verticalNormalizedPosition { get; set; }
    }

    public class Mask : UIBehaviour
    {
        public bool showMaskGraphic = true;
    }
}
