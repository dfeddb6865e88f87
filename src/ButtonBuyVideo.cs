/*
 * Plays a video and gives the player gold only if the video plays to the end.
 */
using UnityEngine;
using UnityEngine.Advertisements;

using CodeStage.AntiCheat.ObscuredTypes;

public class ButtonBuyVideo : MonoBehaviour
{
    private void OnClick()
    {
        VideoManager.ShowVideo((ShowResult result) =>
        {
            // Skipped or failed results give no reward.
            if (result != ShowResult.Finished)
            {
                return;
            }
            DataModel.PlayerInfo.Gold += 1500;
        });
    }
}
