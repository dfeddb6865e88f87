/*
 * On start shows the one-based level number and binds each view to the user action at the same
 * index.
 */
using TMPro;
using UnityEngine;

public class UserActionViewCollection : MonoBehaviour
{
    public TextMeshProUGUI levelLabel;

    public System.Collections.Generic.List<UserActionView> views = new System.Collections.Generic.List<UserActionView>();

    private void Start()
    {
        if (levelLabel != null)
        {
            levelLabel.text = (LevelManager.Instance.Level + 1).ToString();
        }

        var userActions = UserActionsManager.UserActions;
        for (var i = 0; i < views.Count; i++)
        {
            // UserActions needs at least as many entries as there are views.
            views[i].Init(userActions[i]);
        }
    }
}
