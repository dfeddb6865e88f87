/*
 * Turns sideways device tilt into the player's steering value each frame. Start turns it off
 * unless the tilt scheme is selected, and scales the multiplier by the stored sensitivity. Nitro
 * switches Update between following the tilt and building it up over frames.
 */
using UnityEngine;

public class AccControll : MonoBehaviour
{
    private float iPx;

    private float lastiPx;

    public float inertia;

    public float speed = 0.5f;

    public float multiplier = 1f;

    public float moveThreshold = 0.1f;

    public float smoothFactor = 3f;

    private float _multiplier = 1f;

    private void Start()
    {
        if (Constants.Default.controllType != Constants.ControllType.TILT)
        {
            this.enabled = false;
        }
        float sensitivity = PlayerPrefs.GetFloat("control_sensitivity", 0.5f);
        sensitivity = GameSystem.mapRange(0f, 1f, 0f, 2f, sensitivity);
        this._multiplier = this.multiplier * sensitivity;
    }

    public void Nitro(bool use)
    {
        if (use)
        {
            this.inertia = 0.08f;
        }
        else
        {
            this.inertia = 0f;
        }
    }

    private void Update()
    {
        if (this.inertia > 0f)
        {
            // With inertia at 0.08, each frame adds 0.0064 times the tilt, so the value grows over
            // time instead of tracking the tilt.
            this.iPx += this.inertia * this.inertia * Input.acceleration.x;
        }
        else
        {
            this.iPx = Input.acceleration.x;
        }
        // Tilt inside the dead zone eases the value back toward zero instead of toward the tilt.
        if (Mathf.Abs(this.iPx) > this.moveThreshold)
        {
            this.iPx = Mathf.Lerp(this.lastiPx, this.iPx, this.smoothFactor * Time.deltaTime);
        }
        else
        {
            this.iPx = Mathf.Lerp(this.lastiPx, 0f, this.smoothFactor * Time.deltaTime);
        }
        if (PlayerControl.instance != null)
        {
            PlayerControl.SendInputSteer(this.iPx * this._multiplier);
        }
        // The result is kept as the starting point for the next frame's Lerp.
        this.lastiPx = this.iPx;
    }
}
