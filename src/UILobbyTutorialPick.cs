/*
 * Runs the simpler tutorial version of a lobby tile: it has no locking, production or saved state.
 * Opening closes the tile the manager has open, grows the border, plays the LAB or retail sound
 * and shows the extra tiles. It does not register itself as manager.active. Closing shrinks the
 * border and hides the tiles again.
 */
using DG.Tweening;
using WellalorBOSS.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class UILobbyTutorialPick : MonoBehaviour
{
    public StartRaceButton startButton;
    [Space]
    public Image border;
    public bool opened;
    
    public Image pickBorder;
    public Image pickTail;
    
    public TextMeshProUGUI captionText;
    
    float time = 0.45f;

    public GameObject[] AdditionalTiles;

    UILobbyPickManager manager;

    /// <summary>
    /// Selects the LAB sound when true and the retail sound otherwise.
    /// </summary>
    public bool Lab =false;
    public void OnShowData()
    {
        manager = InstancePool.Get<UILobbyPickManager>();

        if(!opened)
        {
            opened = true;
            
            if (manager.active != null)
            {
                manager.active.OnCloseWindow();
            }

            border.rectTransform.DOSizeDelta(new Vector2(276, 183), time).SetEase(Ease.OutBack);

            if (Lab)
            {
                MasterAudio.PlaySoundAndForget("weapon_lap");
            }
            else
            {
                MasterAudio.PlaySoundAndForget("City2");
            }
            foreach (var tile in AdditionalTiles)
            {
                tile.SetActive(true);
            }
            
        }
    }

    public void OnCloseWindow()
    {
        opened = false;
        border.rectTransform.DOSizeDelta(new Vector2(63.3f, 63.3f), time * 0.5f).SetEase(Ease.InBack);

        foreach (var tile in AdditionalTiles)
        {
            tile.SetActive(false);
        }
    }

    public void Update()
    {
       
    }

   
    
}
