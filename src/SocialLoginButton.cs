/*
 * Offers either social login or the achievements screen. It removes itself at start when asked to
 * hide for players who are already logged in.
 */
using UnityEngine;

public class SocialLoginButton : MonoBehaviour {

    public bool openAchievements;
    public bool hideIfLogined;

    void Start()
    {
        if (!hideIfLogined)
        {
            return;
        }
        if (SocialPlayer.IsLogined)
        {
            // The login state is read once in Start, so a later login does not hide the button.
            gameObject.SetActive( false );
        }
    }

    void OnClick()
    {
        if (openAchievements)
        {
            SocialPlayer.OpenAchievements();
        }
        else
        {   
            // Login is called with a null callback, so nothing here responds to the result.
            SocialPlayer.Login(null);
        }
    }
}
