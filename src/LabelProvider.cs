using TMPro;
using UnityEngine;

// One reusable floating label of the race HUD: its animation fades the label in and back to
// alpha 0, which marks it free again for guiEffectsManager.
public class LabelProvider : MonoBehaviour
{
	public Animation anim;
	public ParticleSystem effect;
	public TextMeshProUGUI label;
}
