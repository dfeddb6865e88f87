/*
 * Runs a lobby business tile that either sells stuff for cash (RETAIL) or spends cash to make
 * stuff (LAB), at hourly rates read from WellalorConfig. OnEnable decides the lock state, loads
 * the rates, then replays the time since the last save through LoadData. Update then advances
 * production every frame through CalcProcess. The stuff, cash and save time are written to
 * PlayerPrefs under keys prefixed with the GameObject name on disable, destroy and pause.
 * UILobbyPickManager tracks which tile's window is open, and button scripts call WithdrawPickCash,
 * InvestLabCash and AddPickStuff.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using WellalorBOSS.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class UILobbyPick : MonoBehaviour
{
    /// <summary>
    /// Chooses the direction of the trade: RETAIL turns stuff into cash, LAB turns cash into stuff.
    /// </summary>
    public enum PickType
    {
        RETAIL = 0,
        LAB = 1,
    }
    
    public PickType pickType;
    
    public MissionData missionData;
    public int carTierPrereq;
    public int levelPrereq;
    public StartRaceButton startButton;
    public GameObject TimerObj;
    public TextMeshProUGUI TimerText;
    
    public Image border;
    public GameObject[] AdditionalTiles;
    public BaseUIEffect[] DisableTiles;
    bool opened;
    
    public float stuff;
    public int stuffCapacity;
    public TextMeshProUGUI stuffText;
    public TextMeshProUGUI stuffCapacityText;
    public Slider stuffSlider;
    public Slider stuffExtSlider;

    public float cash;
    public int cashCapacity;
    public TextMeshProUGUI cashText;
    public TextMeshProUGUI cashCapacityText;
    public Slider cashSlider;
    public Slider cashExtSlider;
    
    public Animator icon;
    public Image pickBorder;
    public Image pickTail;
    
    public TextMeshProUGUI captionText;
    public Image characterIcon;
    public Image noCharacterSymbol;

    public ParticleSystem workingVFX;
    

    /// <summary>
    /// Hourly rates with fallbacks; OnEnable replaces them from WellalorConfig before any
    /// production is computed.
    /// </summary>
    float STUFF_COOK_COST = 1000;
    float STUFF_COOK_SPEED_HOUR = 50;
    float STUFF_RETAIL_SPEED_HOUR = 50;
    float STUFF_RETAIL_PROFIT_HOUR = 3000;
    /// <summary>
    /// Tween duration for opening the window and moving the camera; closing uses half of it.
    /// </summary>
    float time = 0.45f;
    bool isLocked = true;
    /// <summary>
    /// Length of one production hour in seconds, so the config can speed up the whole economy.
    /// </summary>
    float HOUR = 3600;
    private Color lightGray, darkGray;

    /// <summary>
    /// Seconds until the current run stops, either because input runs out or because output is
    /// full; CalcProcess sets it and UILobbyPickManager reads it.
    /// </summary>
    [HideInInspector]
    public int workActiveSeconds = 0;
    private UILobbyPickManager manager;

    
    public void OnEnable() 
    {
        lightGray = new Color(0.72f, 0.72f, 0.72f, 1.0f);
        darkGray = new Color(0.56f, 0.56f, 0.56f, 1.0f);
        
        // The tile stays open once it has been unlocked: the "_unlocked" flag is stored when the
        // prerequisites are met, so a later fall below them does not lock it again.
        if ((carTierPrereq > 0 && carTierPrereq > DataModel.Inventory.CurrentCar.tier) || (levelPrereq > 0 && levelPrereq > LevelManager.Instance.Level))
        {
            if(!PlayerPrefs.HasKey(gameObject.name + "_unlocked"))
            {
                isLocked = true;
                foreach (var tile in DisableTiles)
                {
                    if (tile.gameObject.activeSelf)
                    {
                        tile.gameObject.SetActive(false);
                    }
                }

                pickBorder.color = darkGray;
                pickTail.color = darkGray;
                captionText.color = lightGray;
                icon.GetComponent<Image>().color = lightGray;
                characterIcon.gameObject.SetActive(false);
                noCharacterSymbol.gameObject.SetActive(true);
            }
            else
            {
                isLocked = false;
            }
        }
        else
        {
            // Records the unlock by object name so the else branch above keeps it open from now
            // on.
            PlayerPrefs.SetInt(gameObject.name + "_unlocked", 1);
            isLocked = false;
        }
      
        
        // Rates must be loaded before LoadData, so offline catch-up uses the configured values
        // rather than the fallbacks.
        STUFF_COOK_COST = WellalorConfig.Get("ccost", 1000);
        STUFF_COOK_SPEED_HOUR = WellalorConfig.Get("ctime", 50);
        STUFF_RETAIL_PROFIT_HOUR = WellalorConfig.Get("rcost", 3000);
        STUFF_RETAIL_SPEED_HOUR = WellalorConfig.Get("rtime", 50);
        HOUR = WellalorConfig.Get("time", 3600);
        
        LoadData();
        CalcProcess();
    }

    /// <summary>
    /// Applies the production that happened while the tile was not running, using the saved values
    /// and the time since the last save. It returns early if nothing has been saved yet, which
    /// leaves the inspector values as they are.
    /// </summary>
    private void LoadData()
    {
        if(!PlayerPrefs.HasKey(gameObject.name + "_lastLoadTime"))
            return;

        var stuffData = Mathf.Clamp(PlayerPrefs.GetFloat(gameObject.name + "_stuffValue", 0), 0, stuffCapacity);
        var cashData = Mathf.Clamp(PlayerPrefs.GetFloat(gameObject.name + "_cashValue", 0), 0, cashCapacity);

        float cashChange = 0;
        float stuffChange = 0;
        
        // The save time is stored as the string form of DateTime.ToBinary, so it is parsed back as
        // a long.
        var lastSave = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(gameObject.name + "_lastLoadTime")));
        var diff = DateTime.Now.Subtract(lastSave);
        
        var secs = (float)diff.TotalSeconds;

        if (pickType == PickType.RETAIL)
        {
            // RETAIL example with rates 3000 cash and 50 stuff per 3600 s: after 7200 s the cash
            // gain is 6000, but 40 stored stuff caps it at 40/50*3000 = 2400. The stuff drop of
            // 100 is capped by the cash room; with capacity 10000 and 0 cash that cap is 166.7, so
            // the drop stays 100 and SetPickStuff clamps 40-100 to 0.
            cashChange = (secs * STUFF_RETAIL_PROFIT_HOUR / HOUR);
            cashChange = Mathf.Clamp(cashChange, 0, stuffData / STUFF_RETAIL_SPEED_HOUR * STUFF_RETAIL_PROFIT_HOUR);
            stuffChange = secs * STUFF_RETAIL_SPEED_HOUR / (HOUR);
            stuffChange = -1 * Mathf.Clamp(stuffChange, 0, (cashCapacity - cashData) / STUFF_RETAIL_PROFIT_HOUR * STUFF_RETAIL_SPEED_HOUR);
        }
        else if (pickType == PickType.LAB)
        {
            // LAB mirrors RETAIL: the stuff gain is capped by what the cash can pay for, and the
            // cash spent is capped by the free stuff room times the cost per unit of stuff.
            stuffChange = secs * STUFF_COOK_SPEED_HOUR / (HOUR);
            stuffChange = Mathf.Clamp(stuffChange, 0, cashData * (STUFF_COOK_SPEED_HOUR / STUFF_COOK_COST));
            cashChange = (secs * STUFF_COOK_COST / (HOUR));
            cashChange = -1 * Mathf.Clamp(cashChange, 0, (stuffCapacity - stuffData) * (STUFF_COOK_COST / STUFF_COOK_SPEED_HOUR));
        }

        SetPickStuff(stuffData + stuffChange);
        // The cash is truncated to a whole number here, so any fractional cash saved is lost on
        // reload.
        SetPickCash((int)(cashData + cashChange));
    }

    // Saved on disable too, so enabling again replays the time from there and keeps what was
    // invested or withdrawn.
    void OnDisable()
    {
        OnDestroy();
    }

    /// <summary>
    /// Saves the save time, stuff and cash. LoadData replays production from this point, so these
    /// values have to be written together.
    /// </summary>
    public void OnDestroy()
    {
        PlayerPrefs.SetString(gameObject.name + "_lastLoadTime", DateTime.Now.ToBinary().ToString());
        PlayerPrefs.SetFloat(gameObject.name +"_stuffValue", this.stuff);
        PlayerPrefs.SetFloat(gameObject.name +"_cashValue", this.cash);
    }

    /// <summary>
    /// Going to the background saves the state. Coming back replays the time spent away into stuff
    /// and cash.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)// is focus out
        {
            OnDestroy();
        }
        else // is focus in
        {
            LoadData();
        }
    }

    /// <summary>
    /// Moves the camera to the tile, then either explains the lock or opens the window. Opening
    /// first closes whatever window the manager has open, including the free race pick.
    /// </summary>
    public void OnShowData()
    {
        CameraPlainNavigation cameraNavigation = InstancePool.Get<CameraPlainNavigation>();
        cameraNavigation.resetSmoothMove();
        cameraNavigation.SetNewPos(this.transform.position, time);

        // The manager is fetched here, and OnCloseWindow uses this same reference.
        manager = InstancePool.Get<UILobbyPickManager>();
        
        if (isLocked)
        {
            // One line is added for each prerequisite not met, so both can be listed.
            string captiontext = "\n";
            if (carTierPrereq > 0 && carTierPrereq > DataModel.Inventory.CurrentCar.tier)
            {
                captiontext += (Localization.Get("LockedCarTierKey") + " " + carTierPrereq);
            }
            if (levelPrereq > 0 && levelPrereq > LevelManager.Instance.Level)
            {
                captiontext += (Localization.Get("LockedLevelKey") + " " + levelPrereq);
            }
            OneButtonWindow.Show(Localization.Get("LocatioLockedCaptionKey"),captiontext);
            return;
        }

        // Repeated clicks on an open window skip the animation, but the race map below is still
        // assigned.
        if (!opened)
        {
            opened = true;
            
            if (manager.active != null)
            {
                manager.active.OnCloseWindow();
            }
            if (manager.freeRacePick.opened)
            {
                manager.freeRacePick.OnCloseWindow();
            }

            manager.active = this;

            // Grows the tile to its open size; OnCloseWindow shrinks it back to 190 by 190.
            border.rectTransform.DOSizeDelta(new Vector2(830, 550), time).SetEase(Ease.OutBack);

            foreach (var tile in AdditionalTiles)
            {
                tile.SetActive(true);
            }

            foreach (var uIEffect in DisableTiles)
            {
                if (!uIEffect.gameObject.activeSelf)
                {
                    uIEffect.gameObject.SetActive(true);
                }

                uIEffect.Play();
            }

            switch (this.pickType)
            {
                case PickType.LAB:
                    MasterAudio.PlaySoundAndForget("weapon_lap");
                    break;
                case PickType.RETAIL:
                    MasterAudio.PlaySoundAndForget("City2");
                    break;
            }
        }

        startButton.raceMap = missionData.raceMap;
    }

    public void OnCloseWindow()
    {
        if (manager.active == this)
        {
            manager.active = null;
        }

        opened = false;
        
        border.rectTransform.DOSizeDelta(new Vector2(190, 190), time * 0.5f).SetEase(Ease.InBack);

        foreach (var tile in AdditionalTiles)
        {
            tile.SetActive(false);
        }

        // Only effects that are shown are played back, so hidden tiles stay hidden.
        foreach (var uIEffect in DisableTiles)
        {
            if(uIEffect.gameObject.activeSelf)
                uIEffect.PlayBack();
        }
    }

    /// <summary>
    /// Advances production, then refreshes the texts and sliders. The detail slider is skipped
    /// while a DOTween value tween runs on it, so the animation is not overwritten; when the window
    /// is closed, only the outer sliders are fed.
    /// </summary>
    public void Update()
    {
        CalcProcess();
        
        //cash
        if (cashText.IsActive())
        {
            cashText.text = ((int) cash).ToString();
        }

        if (cashCapacityText.IsActive())
        {
            cashCapacityText.text = ((int) cash) + " / " + cashCapacity;

            if (cashSliderTw == null || !cashSliderTw.IsPlaying())
            {
                cashSlider.value = cash / cashCapacity;
            }
        }
        else
        {
            cashExtSlider.value = cash / cashCapacity;
        }

        //stuff
        if (stuffText.IsActive())
        {
            stuffText.text = Mathf.RoundToInt(stuff).ToString();
        }

        var stuffFill = stuff / stuffCapacity;
        if (stuffCapacityText.IsActive())
        {
            stuffCapacityText.text = Mathf.RoundToInt(stuff) + " / " + stuffCapacity;
            if (stuffSliderTw == null || !stuffSliderTw.IsPlaying())
            {
                stuffSlider.value = stuffFill;
            }
        }
        else
        {
            // The outer stuff slider is hidden when stuff is empty and shown again once any stuff
            // arrives.
            if (stuff > 0 && !stuffExtSlider.IsActive())
            {
                stuffExtSlider.gameObject.SetActive(true);
            }
            else if (stuff <= 0 && stuffExtSlider.IsActive())
            {
                stuffExtSlider.gameObject.SetActive(false);
            }

            stuffExtSlider.value = stuffFill;
        }

        
    }

    /// <summary>
    /// Kept so Update can tell whether a slider animation is still playing.
    /// </summary>
    private Tweener cashSliderTw, stuffSliderTw;
    public void CashSliderAnimate()
    {
        cashSliderTw = cashSlider.DOValue(cash / cashCapacity, 1f);
    }

    public void StuffSliderAnimate()
    {
        stuffSliderTw = stuffSlider.DOValue(stuff / stuffCapacity, 1f);
    }
    
    /// <summary>
    /// Advances one frame of production and refreshes the timer. When the input is gone or the
    /// output is full, it stops the working icon and effect and returns without changing the timer
    /// text.
    /// </summary>
    public void CalcProcess()
    {
        if (pickType == PickType.RETAIL)
        {
            if (stuff <= 0 || cash >= cashCapacity)
            {
                if (opened && TimerObj.activeSelf)
                {
                    TimerObj.SetActive(false);
                }

                if (icon != null && icon.GetBool("PlayAnimation"))
                {
                    workingVFX.Stop();
                    icon.SetBool("PlayAnimation", false);
                }

                return;
            }

            if (opened && !TimerObj.activeSelf)
            {
                TimerObj.SetActive(true);
            }
            
            if (icon != null && !icon.GetBool("PlayAnimation"))
            {
                workingVFX.Play();
                icon.SetBool("PlayAnimation", true);
            }

            // Per frame, stuff falls by the stuff rate over HOUR and cash rises by the profit rate
            // over HOUR; SetPickCash clamps cash to capacity.
            AddPickStuff(-1 * STUFF_RETAIL_SPEED_HOUR * Time.deltaTime / HOUR);
            this.cash += (Time.deltaTime / HOUR) * STUFF_RETAIL_PROFIT_HOUR;
            this.SetPickCash(cash);

            // Time left is the smaller of the time until stuff runs out and the time until cash is
            // full. Example: 25 stuff at 50/h gives 1800 s; 1000 cash room at 3000/h gives 1200 s,
            // so the result is 1200.
            workActiveSeconds = (int) (stuff / STUFF_RETAIL_SPEED_HOUR * HOUR);
            workActiveSeconds =
                Mathf.Clamp(workActiveSeconds, 0, (int) ((cashCapacity - cash) * HOUR / STUFF_RETAIL_PROFIT_HOUR));
        }
        else if (pickType == PickType.LAB)
        {
            if (stuff >= stuffCapacity || cash <= 0)
            {
                if (opened && TimerObj.activeSelf)
                {
                    TimerObj.SetActive(false);
                }

                if (icon != null && icon.GetBool("PlayAnimation"))
                {
                    workingVFX.Stop();
                    icon.SetBool("PlayAnimation", false);
                }

                return;
            }

            if (opened && !TimerObj.activeSelf)
            {
                TimerObj.SetActive(true);
            }
            
            if (icon != null && !icon.GetBool("PlayAnimation"))
            {
                workingVFX.Play();
                icon.SetBool("PlayAnimation", true);
            }

            AddPickStuff((STUFF_COOK_SPEED_HOUR * Time.deltaTime) / HOUR);
            this.cash -= (Time.deltaTime) / HOUR * STUFF_COOK_COST;
            this.SetPickCash(cash);

            // LAB time left: the time the cash can keep paying for, limited by the time until
            // stuff is full.
            workActiveSeconds = (int) (cash / STUFF_COOK_COST * HOUR);
            workActiveSeconds =
                Mathf.Clamp(workActiveSeconds, 0, (int) ((stuffCapacity - stuff) * HOUR / STUFF_COOK_SPEED_HOUR));
        }

        // The hours field appears from 3600 seconds; below that it shows minutes and seconds.
        if (workActiveSeconds >= 3600)
        {
            // Example: 3725 s shows as 1:02:05, and 125 s as 02:05. The mspace tags give each
            // field fixed-width digits in TextMeshPro.
            TimerText.text = "<mspace=2.5em>" + string.Format("{0:0}</mspace>:<mspace=2.5em>{1:00}</mspace>:<mspace=2.5em>{2:00}", 
                (workActiveSeconds / (3600)),
                (workActiveSeconds / (60) % 60),
                (workActiveSeconds % 60)
            );
        }
        else
        {
            TimerText.text = "<mspace=2.5em>" + string.Format("{0:00}</mspace>:<mspace=2.5em>{1:00}",
                (workActiveSeconds / (60) % 60),
                (workActiveSeconds % 60)
            );
        }
    }
    /// <summary>
    /// All cash writes clamp to the range from 0 to cashCapacity.
    /// </summary>
    private void SetPickCash(float cashValue)
    {
        this.cash = Mathf.Clamp(cashValue, 0, this.cashCapacity);
    }

    private void AddPickCash(float cashValue)
    {
        this.cash = Mathf.Clamp(this.cash + cashValue, 0, this.cashCapacity);
    }

    /// <summary>
    /// Empties the tile's cash and returns what it held. The slider animates down to zero.
    /// </summary>
    public float WithdrawPickCash()
    {
        float returnCashVal = this.cash;
        this.cash = 0;
        CashSliderAnimate();
        return returnCashVal;
    }

    /// <summary>
    /// Stuff is clamped to the range from 0 to stuffCapacity. animate tweens the detail slider
    /// instead of letting it jump.
    /// </summary>
    public void SetPickStuff(float stuffValue, bool animate = false)
    {
        this.stuff = Mathf.Clamp(stuffValue, 0, this.stuffCapacity);
        if (animate)
        {
            StuffSliderAnimate();
        }
    }

    public void AddPickStuff(float stuffValue, bool animate = false)
    {
        this.stuff = Mathf.Clamp(this.stuff + stuffValue, 0, this.stuffCapacity);
        if (animate)
        {
            StuffSliderAnimate();
        }
    }

    /// <summary>
    /// Cash is only added for LAB tiles, but the slider animates for either type.
    /// </summary>
    public void InvestLabCash(int amount)
    {
        if (pickType == PickType.LAB)
        {
            AddPickCash(amount);
        }
        CashSliderAnimate();
    }
}
