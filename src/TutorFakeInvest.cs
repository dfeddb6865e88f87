/*
 * Drives a scripted tutorial that fakes investing in a lab pick and delivering to a retail pick.
 * It animates labels and sliders with DOTween while changing the player's gold and stuff storage.
 * DO and DODeliver start count-ups whose slider tweens chain into DoBack and DoBackRetail, which
 * run the counters the other way. takeMoney and StuffToStorage collect the result and enable the
 * close buttons. reopenPick and closeTutorPicksRetail use dummy tweens as timers that lead to the
 * camera move and finally to close, which swaps the fake picks for the real ones.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class TutorFakeInvest : MonoBehaviour
{

    public TextMeshProUGUI cashLabel;
    public TextMeshProUGUI storageLabel;
    public Slider storageSlider;
    public TextMeshProUGUI txtLabelCash;
    public TextMeshProUGUI txtLabelCashValues;
    public int amount = 0;
    public int max = 0;
    public TextMeshProUGUI txtLabelStuff;
    public TextMeshProUGUI txtLabelCashStuff;
    public float time = 1f;
    public Slider stuffSlider;
    public Slider dataSlider;
    /// <summary>
    /// Start value for the count-up tweens. The setters only write label text, so this stays 0 and
    /// every tween can reuse it.
    /// </summary>
    int start = 0;
    public float backTime = 5f;
    public float delay = 0.2f;
    public int stuffAmount = 25;
    public int stuffMax = 75;
    public Button closeButton;
    public Button reatilCloseButton;
    public GameObject labPick;
    public GameObject retailPick;
    public Transform camera;

    /// <summary>
    /// Tweened only so that reopenPick and closeTutorPicksRetail get a timed OnComplete callback.
    /// </summary>
    float dummy = 0;

    public GameObject realLabPick;
    public GameObject realRetailPick;

    public void DO()
    {
        start = 0;
        int Money = 500;
        // Charges a fixed 500 gold whatever amount is; amount only sets the displayed target.
        DataModel.PlayerInfo.Gold -= Money;
        MasterAudio.PlaySoundAndForget("Money_pickUP");
        DOTween.To(() => start, x => txtLabelCash.text = x.ToString(), amount, time).SetDelay(0.1f);
        DOTween.To(() => start, x => txtLabelCashValues.text = x.ToString() + "/" + max.ToString(), amount, time).SetDelay(0.1f);
        // The float cast keeps the ratio fractional, so 250/1000 gives 0.25 instead of integer 0.
        // DoBack runs only after this slider tween finishes.
        dataSlider.DOValue((float)amount / max, time).OnComplete(DoBack);
        
    }

    public void DODeliver()
    {
        start = 0;
        DataModel.PlayerInfo.StuffStorage = DataModel.PlayerInfo.StuffStorage - 25;
        MasterAudio.PlaySoundAndForget("start_ex");
        DOTween.To(() => start, x => txtLabelStuff.text = x.ToString(), stuffAmount, time).SetDelay(1.5f);
        DOTween.To(() => start, x => txtLabelCashStuff.text = x.ToString() + "/" + stuffMax.ToString(), stuffAmount, time).SetDelay(1.5f);
        // With the defaults 25/75 the slider fills to about 0.33. It waits the same 1.5 s delay as
        // the labels, then hands over to DoBackRetail.
        stuffSlider.DOValue((float)stuffAmount / stuffMax, time).SetDelay(1.5f).OnComplete(DoBackRetail);
    }

    public void DoBack()
    {
        start = 0;
        // Over backTime, cash drains from amount to 0 while stuff counts up from 0 to stuffAmount,
        // so the value appears to move from cash to stuff.
        DOTween.To(() => amount, x => txtLabelCash.text = x.ToString(), 0, backTime).SetDelay(delay);
        DOTween.To(() => amount, x => txtLabelCashValues.text = x.ToString() + "/" + max.ToString(), 0, backTime).SetDelay(delay);
        dataSlider.DOValue(0, backTime).SetDelay(delay);
        DOTween.To(() => start, x => txtLabelStuff.text = x.ToString(), stuffAmount, backTime).SetDelay(delay);
        DOTween.To(() => start, x => txtLabelCashStuff.text = x.ToString() + "/" + stuffMax.ToString(), stuffAmount, backTime).SetDelay(delay);
        stuffSlider.DOValue((float)stuffAmount / stuffMax, backTime).SetDelay(delay);
    }

    public void DoBackRetail()
    {
        int _storageVal = 25;
        DOTween.To(() => _storageVal, x => txtLabelStuff.text = x.ToString(), 0, backTime).SetDelay(delay);
        DOTween.To(() => _storageVal, x => txtLabelCashStuff.text = x.ToString() + "/ 75", 0, backTime).SetDelay(delay);
        stuffSlider.DOValue(0, backTime).SetDelay(delay);
        DOTween.To(() => start, x => txtLabelCash.text = x.ToString(), 1500, backTime).SetDelay(delay);
        DOTween.To(() => start, x => txtLabelCashValues.text = x.ToString() + "/ 3000", 1500, backTime).SetDelay(delay);
        // 0.5 matches the 1500 of 3000 shown by the cash labels.
        dataSlider.DOValue(0.5f, backTime).SetDelay(delay);
    }

    public void takeMoney()
    {
        start = 0;
        int Money = 3000;
        MasterAudio.PlaySoundAndForget("Money_pickUP");
        DOTween.To(() => Money, x => txtLabelCash.text = x.ToString(), 0, time).SetDelay(0.1f);
        DOTween.To(() => Money, x => txtLabelCashValues.text = x.ToString() + "/ 3000", 0, time).SetDelay(0.1f);
        dataSlider.DOValue(0f, time).SetDelay(0.1f);
        // Credits 1500 gold, although the labels count down from 3000.
        DataModel.PlayerInfo.Gold += 1500;
        reatilCloseButton.enabled = true;
    }

    public void StuffToStorage()
    {
        MasterAudio.PlaySoundAndForget("start_ex");
        DOTween.To(() => stuffAmount, x => txtLabelStuff.text = x.ToString(), 0, time).SetDelay(0.1f);
        DOTween.To(() => stuffAmount, x => txtLabelCashStuff.text = x.ToString() + "/" + stuffMax.ToString(), 0, time).SetDelay(0.1f);
        stuffSlider.DOValue(0f, time).SetDelay(0.1f);
        DataModel.PlayerInfo.StuffStorage += 25;
        // The close button is enabled only once the stuff has been stored.
        closeButton.enabled = true;
    }

    public void reopenPick()
    {
        DOTween.To(() => dummy, x => dummy = x, 10f, 1f).OnComplete(closeLab);
    }

    public void closeLab()
    {
        labPick.SetActive(false);
        // retailPick is shown only after the 2 s camera move completes.
        camera.DOMove(new Vector3(-5.373f, 3.8f, -1.764f), 2f).OnComplete(showRetail);
    }

    public void showRetail()
    {
        retailPick.SetActive(true);
    }

    public void closeTutorPicksRetail()
    {
        DOTween.To(() => dummy, x => dummy = x, 10f, 2f).OnComplete(close);
    }

    public void close()
    {
        labPick.SetActive(false);
        retailPick.SetActive(false);
        realLabPick.SetActive(true);
        // Each real pick is activated before its component is edited. The fake picks' results
        // carry over as 25 stuff and 500 cash, and 20 more goes into storage.
        realLabPick.GetComponent<UILobbyPick>().stuff += 25;
        realRetailPick.SetActive(true);
        realRetailPick.GetComponent<UILobbyPick>().cash += 500;
        DataModel.PlayerInfo.StuffStorage += 20;
    }
}
