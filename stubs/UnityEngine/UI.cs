// Stand-in for Unity UI (uGUI) components: they hold values; Graphic.CrossFadeAlpha fades the color's alpha over time; Slider fires onValueChanged. Nothing is drawn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unity's Graphic.CrossFadeAlpha fades the CanvasRenderer's alpha and leaves color unchanged.
    /// This stub writes color.a instead, stepping it in its own Update.
    /// </summary>
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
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
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public bool fillClockwise = true;
        float _fill = 1f;
        public float fillAmount { get => _fill; set => _fill = Mathf.Clamp01(value); }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Selectable : UIBehaviour
    {
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        float _value;
        // Clamped to 0..1; a change fires onValueChanged.
        public virtual float value { get => _value; set => Set(value); }
        void Set(float v)
        {
            // Unity's Slider clamps to minValue..maxValue and can snap to whole numbers. This stub
            // always clamps to 0..1.
            v = Mathf.Clamp01(v);
            if (v == _value) return;
            _value = v;
            onValueChanged.Invoke(v);
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public bool horizontal = true;
        public bool vertical = true;
    }

    public class Mask : UIBehaviour
    {
    }
}
