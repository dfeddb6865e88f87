using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Slider whose image shows only while the value is above zero. HandleZero must be called whenever
/// the value changes.
/// </summary>
public class UISwitchableSlider : Slider
{
    public Image image;
    
    void Start()
    {
        // Falls back to an Image on the same object when none is assigned.
        if (image == null)
            image = this.gameObject.GetComponent<Image>();
    }

    public void HandleZero()
    {
        if (this.value <= 0 && image.IsActive())
        {
            image.gameObject.SetActive(false);
        }else
        if (this.value > 0 && !image.IsActive())
        {
            image.gameObject.SetActive(true);
        }
    }
}
