/*
 * Hides the Window on this object or any given one, from a click or a static call.
 */
using UnityEngine;

public class HideWindowOnClick : MonoBehaviour
{
    public void OnClick()
    {
        Hide(gameObject);
    }

    public static void Hide(GameObject gameObject)
    {
        gameObject.GetComponent<Window> ().Hide ();
    }
}
