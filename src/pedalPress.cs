/*
 * On-screen control that, by its type, drives gas, brakes with brake lights, or steering through
 * KeysControll while held. Gas and brake tint the image grey while pressed and white again on
 * release. A release counts only from the pointer that last pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class pedalPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IEventSystemHandler
{
    public enum PedalType
    {
        THROTTLE,
        BRAKE,
        LEFT,
        RIGHT
    }

    public pedalPress.PedalType pedalType;

    private bool isPressed;

    public Image graphics;

    /// <summary>
    /// Holds the pointer id of the last press; any other pointer's release is ignored.
    /// </summary>
    private int touchID = -5;

    private bool pointerPressed = true;

    public void OnEnable()
    {
        if (this.graphics == null)
        {
            // With no image assigned, the parent's Image is the one tinted.
            this.graphics = transform.parent.GetComponent<Image>();
        }
    }

    private void Update()
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        this.touchID = eventData.pointerId;
        this.isPressed = true;
        if (this.pedalType == pedalPress.PedalType.BRAKE)
        {
            PlayerControl.SendInputBrakes(PlayerControl.instance.control.brakeMax);
            this.graphics.color = Color.gray;
            GamePlayManager.instance.BrakeLights(true);
        }
        else if (this.pedalType == pedalPress.PedalType.THROTTLE)
        {
            PlayerControl.SendInputGas(1f);
            this.graphics.color = Color.gray;
        }
        // These checks sit apart from the gas and brake chain, but the types exclude each other,
        // so only one branch acts.
        if (this.pedalType == pedalPress.PedalType.LEFT)
        {
            KeysControll.instance.TurnLeft();
        }
        if (this.pedalType == pedalPress.PedalType.RIGHT)
        {
            KeysControll.instance.TurnRight();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Lifting a second finger does not cancel this press.
        if (eventData.pointerId != this.touchID)
        {
            return;
        }
        this.isPressed = false;
        if (this.pedalType == pedalPress.PedalType.BRAKE)
        {
            PlayerControl.SendInputBrakes(0f);
            this.graphics.color = Color.white;
            GamePlayManager.instance.BrakeLights(false);
        }
        else if (this.pedalType == pedalPress.PedalType.THROTTLE)
        {
            PlayerControl.SendInputGas(0f);
            this.graphics.color = Color.white;
        }
        else
        {
            // Both LEFT and RIGHT release steering back to center.
            KeysControll.instance.Release();
        }
    }
}
