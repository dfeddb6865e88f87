using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;

/// <summary>
/// Static data of player (avatar, storage state, money)
/// </summary>
[Serializable]
public class PlayerInfo : SaveableClass {

    #region Fields
    [HideInInspector]
    [SerializeField]
    string country;

    [HideInInspector]
    public string emails;
    [HideInInspector]
    [SerializeField]
    string version;


    [SerializeField]
    ObscuredInt gold = 999999999;
    [SerializeField]
    ObscuredInt cash;
    [SerializeField]
    ObscuredInt premium = 0;
    [SerializeField]
    ObscuredInt bullets = 999999999;

    public float stuffStorageCapacity = 350f;
    [SerializeField]
    float stuffStorageValue;

    public bool loginedToSocial;
    [HideInInspector]
    [SerializeField]
    string pushToken;

    #region CustomData

    [HideInInspector]
    [SerializeField]
    bool isRegistered;

    [HideInInspector]
    [SerializeField]
    bool isProfileSent;


    [SerializeField]
    private string playerName = "Player";

    [SerializeField]
    bool paidOnce;
    [SerializeField]
    bool isCheater;
   
    #endregion


    [HideInInspector]
    public RaceCombos raceCombos;//Bonus combos defaulted to one 

    public int maxResultTrack1, maxResultTrack2;//Saved max result for each track
    #endregion

    /// <summary>
    /// Callback for gold change, passes the delta
    /// </summary>
    public event Action<int> MoneyChanged;
    /// <summary>
    /// Callback for premium change, passes the delta
    /// </summary>
    public event Action<int> PremiumChanged;
    /// <summary>
    /// Callback for new stuff storage size
    /// new value, stuff storage storage, need to force update
    /// </summary>
    public event Action<float, bool> StorageValueChanged;
    /// <summary>
    /// Callback for bullets change, passes the delta
    /// </summary>
    public event Action<int> BulletsChanged;


    /// <summary>
    /// If the current player had valid email
    /// </summary>
    public bool IsRegistered {
        get { return isRegistered; }
        set { isRegistered = value; MarkAsChanged(); }
    }
    /// <summary>
    /// If profile already sent to server
    /// </summary>
    public bool IsProfileSent {
        get { return isProfileSent; }
        set { isProfileSent = value; MarkAsChanged(); }
    }
    /// <summary>
    /// In game money
    /// </summary>
    public ObscuredInt Gold {
        get {
            return gold;
        }
        set {
            var delta = value - gold;
            // A requested value at or above 10000000 is not stored; gold becomes 0..299 instead.
            if (value >= 10000000)
            {
                isCheater = true;
                GameAnalyticsEvents.ReportCheater();
                gold = UnityEngine.Random.Range(0, 300);
            }
	        else
	        {
		        gold = value;
	        }
            // delta is the requested change, reported even when gold was replaced: from 1000,
            // setting 10000500 reports 9999500.
            InvokeMoneyChanged(delta);
        }
    }

    /// <summary>
    /// In game card premium
    /// </summary>
    public ObscuredInt Premium {
        get {
            return premium;
        }
        set {
            var delta = value - premium;
            // Same rule as Gold, at 10000. The int Random.Range excludes its upper bound, so
            // premium becomes 0.
            if (value >=10000)
            {
                isCheater = true;
                GameAnalyticsEvents.ReportCheater();
                premium = UnityEngine.Random.Range(0, 1);
            } else
	        {
		        premium = value;
	        }


            InvokePremiumChanged(delta);
        }
    }

    public float StuffStorage {
        get {
            return stuffStorageValue;
        }
        set {
            // The comparison happens before clamping, so setting 400 on a full 350 storage still
            // fires with 350.
            if (value == stuffStorageValue)
                return;

            stuffStorageValue = value;
            stuffStorageValue = Mathf.Clamp(stuffStorageValue, 0, stuffStorageCapacity);

            StorageValueChanged.CallCallback(stuffStorageValue, true);
        }
    }
    /// <summary>
    /// Bullets count
    /// </summary>
    public ObscuredInt Bullets {
        get {
            return bullets;
        }
        set {
            var delta = value - bullets;
            // Same rule as Gold, at 50000, replacing bullets with 0..29.
            if (value >= 50000)
            {
                isCheater = true;
                GameAnalyticsEvents.ReportCheater();
                bullets = UnityEngine.Random.Range(0, 30);
            }
			else
			{
				bullets = value;
			}
            InvokeBulletsChanged(delta);
        }
    }

    /// <summary>
    /// fired when Gold changed
    /// </summary>
    private void InvokeMoneyChanged(int delta) {
        // Marked before listeners run, so a throwing listener cannot skip the save flag.
        MarkAsChanged();
        MoneyChanged.CallCallback(delta);
    }

    private void InvokePremiumChanged(int delta) {
        MarkAsChanged();
        PremiumChanged.CallCallback(delta);
    }

    /// <summary>
    /// fired when bullets changed changed
    /// </summary>
    private void InvokeBulletsChanged(int delta) {
        MarkAsChanged();
        BulletsChanged.CallCallback(delta);
    }

    #region User Info Data

    /// <summary>
    /// Stored country code
    /// </summary>
    public string Country { get { return country; } }

    /// <summary>
    /// StoreD uid based on device
    /// </summary>
    public static string UID { get { return SystemInfo.deviceUniqueIdentifier; } }
    /// <summary>
    /// player name
    /// </summary>
    public string PlayerName {
        get {
            if (string.IsNullOrEmpty(playerName))
            {
                // Empty names are replaced on read without marking a change; the setter still
                // accepts empty.
                playerName = "Player";
            }
            return playerName;
        }
        set {
            playerName = value;
            UpdateHighScoreAndMark();
        }
    }
    public bool PaidOnce {
        get { return paidOnce; }
        set {
            paidOnce = value;
            MarkAsChanged();
        }
    }

    #endregion


    #region Properties



    public string PushToken {
        get { return pushToken; }
        set {
            var version = CurrentBundle.version;
            // Sends only when the token or bundle version differs, so a new build resends an
            // unchanged token.
            if (string.Equals(pushToken, value) && string.Equals(this.version, version))
                return;

            pushToken = value;
            // this.version is the field, which the local of the same name shadows.
            this.version = version;

            var userData = new UnityUserData(UID, pushToken);
            SaveUserData.SendToServer(userData);
            MarkAsChanged();
        }
    }

    public bool IsCheater {

        get { return isCheater; }
        set {
            isCheater = value;

            // Only setting the flag replaces gold and premium.
            if (isCheater)
            {
                Gold = UnityEngine.Random.Range(0, 300);
                Premium = UnityEngine.Random.Range(0, 10);
                GameAnalyticsEvents.ReportCheater();
            }
        }
    }    

    #endregion

    #region Public Methods

    /// <summary>
    /// Stores the new country code if it differs from the saved one
    /// </summary>
    /// <param name="newCountry"></param>
    /// <returns></returns>
    public bool UpdateLoginCredentials(string newCountry) {
        var changed = newCountry != country;

        if (changed) {
            country = newCountry;
            MarkAsChanged();
        }

        return changed;
    }

    /// <summary>
    /// determines if we have enought gold in game
    /// </summary>
	public bool IsEnoughGold(ObscuredInt needed) {
        return gold >= needed;
    }

    /// <summary>
    /// determines if we have enought card cash
    /// </summary>
    public bool IsEnoughCash(ObscuredInt needed) {
        return true;
    }

    /// <summary>
    /// determines if we have enought real card money
    /// </summary>
    public bool IsEnoughPremium(ObscuredInt needed) {
       return premium >= needed;
    }

    public override string keyToSave {
        get { return "playerInfo"; }
    }

    #endregion Public Methods

    #region Private Methods

    void UpdateHighScoreAndMark() {
        MarkAsChanged();
    }

    #endregion Private Methods
}
