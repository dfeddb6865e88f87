/*
 * Keyboard and button steering for the keys scheme. Arrows, or on-screen buttons through the
 * static instance, tween newTranslation toward plus or minus strength, or back to zero. Update
 * sends that value to PlayerControl each frame, and Space brakes at full strength. Init re-reads
 * the scheme and sensitivity, so it can be called again after settings change.
 */
using Holoville.HOTween;
using UnityEngine;

public class KeysControll : MonoBehaviour
{
    public static KeysControll instance;

    public float newTranslation;

    /// <summary>
    /// Only one tween runs at a time; each call kills the last so two tweens never fight over
    /// newTranslation.
    /// </summary>
    private Tweener tweener;

    public float timeToTween = 5f;

    public float strength = 1f;

    private void Start()
    {
        KeysControll.instance = this;
        this.Init();
    }

    public void Init()
    {
        if (Constants.Default.controllType != Constants.ControllType.KEYS)
        {
            this.enabled = false;
        }
        else
        {
            this.enabled = true;
        }
        float sensitivity = PlayerPrefs.GetFloat("control_sensitivity", 0.5f);
        // Maps the stored 0–1 sensitivity onto a steering target between 0.2 and 3.8.
        sensitivity = GameSystem.mapRange(0f, 1f, 0.2f, 3.8f, sensitivity);
        this.strength = sensitivity;
    }

    public void TurnRight()
    {
        if (this.tweener != null)
        {
            this.tweener.Kill();
        }
        // HOTween finds the field by its name, so renaming newTranslation breaks every tween here.
        this.tweener = Holoville.HOTween.HOTween.To(this, this.timeToTween, new TweenParms().Prop("newTranslation", this.strength));
    }

    public void TurnLeft()
    {
        if (this.tweener != null)
        {
            this.tweener.Kill();
        }
        this.tweener = Holoville.HOTween.HOTween.To(this, this.timeToTween, new TweenParms().Prop("newTranslation", -this.strength));
    }

    public void Release()
    {
        if (this.tweener != null)
        {
            this.tweener.Kill();
        }
        // Going back to center takes twice as long as turning: 10 seconds with the default of 5.
        this.tweener = Holoville.HOTween.HOTween.To(this, this.timeToTween * 2f, new TweenParms().Prop("newTranslation", 0f));
    }

    private void Update()
    {
        // Letting go of one arrow while the other is held turns toward the held one.
        if (Input.GetKeyDown(KeyCode.LeftArrow) || (Input.GetKeyUp(KeyCode.RightArrow) && Input.GetKey(KeyCode.LeftArrow)))
        {
            this.TurnLeft();
        }
        if (Input.GetKeyDown(KeyCode.RightArrow) || (Input.GetKeyUp(KeyCode.LeftArrow) && Input.GetKey(KeyCode.RightArrow)))
        {
            this.TurnRight();
        }
        // Release only when the other arrow is not held.
        if ((Input.GetKeyUp(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.RightArrow)) || (Input.GetKeyUp(KeyCode.RightArrow) && !Input.GetKey(KeyCode.LeftArrow)))
        {
            this.Release();
        }
        if (PlayerControl.instance != null)
        {
            PlayerControl.SendInputSteer(this.newTranslation);
        }
        if (Input.GetKey(KeyCode.Space) && PlayerControl.instance != null)
        {
            // Sends full brakes only while Space is held; nothing here sends zero when it is let
            // go.
            PlayerControl.SendInputBrakes(PlayerControl.instance.control.brakeMax);
        }
    }
}
