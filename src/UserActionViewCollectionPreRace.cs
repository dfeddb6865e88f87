/*
 * Binds views to user actions, shows them and hides them after showDuration, timed by a tween on a
 * dummy float.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class UserActionViewCollectionPreRace : MonoBehaviour
{
    private List<UserAction> actions;

    private float dummy;
    public List<UserActionView> views = new List<UserActionView>();
    public bool OnStart = true;
    public float showDuration = 2f;
    public bool realTime = true;

    private void Start()
    {
        actions = UserActionsManager.UserActions;
        // With OnStart off, show must be called from elsewhere, and only after Start has read the
        // actions.
        if (!OnStart) return;
        show();
    }

    public void show()
    {
        for (var i = 0; i < views.Count; i++)
        {
            views[i].Init(actions[i]);
            views[i].GetComponent<Showable>().Show();
        }
        HideIn();
    }

    public void HideIn()
    {
        // SetUpdate with realTime lets the delay run on unscaled time, so it still elapses with a
        // time scale of zero.
        DOTween.To(() => dummy, x => dummy = x, 1, showDuration).SetUpdate(realTime).OnComplete(hide);
    }

    public void hide()
    {
        for (var i = 0; i < views.Count; i++)
        {
            views[i].GetComponent<Showable>().Hide();
        }
    }
}
