using UnityEngine;
using UnityEngine.Advertisements;

using CodeStage.AntiCheat.ObscuredTypes;

public class ButtonBuyVideo : MonoBehaviour
{
    private void OnClick()
    {
        // Grants 1500 gold only when the ad was watched to the end; skipped or failed ads give
        // nothing.
        VideoManager.ShowVideo((ShowResult result) =>
        {
            if (result != ShowResult.Finished)
            {
                return;
            }
            PlayerInfo playerInfo = DataModel.PlayerInfo;
            playerInfo.Gold += 1500;
        });
    }
}
