/*
 * Makes an Image blink forever: Appear and Fade start each other through OnComplete, each tweening
 * the alpha after its own delay. StartCycle keeps the current RGB, sets the alpha to 0 and starts
 * with Appear. Only the latest tween is kept in tw, so disabling or restarting kills the running
 * step and ends the loop.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UISprite_AlphaPulse : MonoBehaviour
{
    public Image img;
    Color fadeColor;
    Color appearColor;

    public float fadeTime = 0.3f;
    public float fadeDelay = 0.3f; 
    public Ease fadeEasing = Ease.Linear;
    
    public float appearTime = 0.1f;
    public float appearDelay = 0.1f;
    public Ease appearEasing = Ease.Linear;

    public bool playOnStart = true;

    private Tweener tw;

    private void OnEnable()
    {
        if (playOnStart)
        {
            StartCycle();
        }
    }

    void StartCycle()
    {
        // The target colors are taken from the colour at the start, so colour changes made during
        // the loop are overwritten.
        fadeColor = new Color(img.color.r, img.color.g, img.color.b, 0);
        appearColor = new Color(img.color.r, img.color.g, img.color.b, 1);

        if (tw != null)
        {
            tw.Kill();
            tw = null;
        }

        img.color = fadeColor;
        Appear();
    }

    private void OnDisable()
    {
        if (tw != null)
        {
            tw.Kill();
            tw = null;
        }
    }

    void Fade()
    {
        tw = DOTween.To(()=> img.color, x=> img.color = x, fadeColor, fadeTime)
            .SetDelay(fadeDelay)
            .SetEase(fadeEasing)
            .OnComplete(Appear);
    }

    void Appear()
    {
        tw = DOTween.To(()=> img.color, x=> img.color = x, appearColor, appearTime)
            .SetDelay(appearDelay)
            .SetEase(appearEasing)
            .OnComplete(Fade);
    }
    
}
