/*
 * Tracks one run of a race: fuel, health, distance, points, near-miss coins, combos and cop kills,
 * raising events as they change. Gameplay code feeds it through the Add and Register methods,
 * which only count while the status allows, and points accrue from distance, lane time, speed time
 * and near misses. Gold and bonus-scaled points are computed on each read from these counters, the
 * car and the static raceCombos. raceCombos must be assigned before any Race is constructed,
 * because the constructor reads its fuel and health bonuses. Status moves through Kill, Abort,
 * Finish, Pause and Revive, and gold revives draw on the player's saved gold.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class Race {
    #region Events
    /// <summary>
    /// Raised on every Status assignment, even when the value is unchanged.
    /// </summary>
    public event Action<Race> RaceStatusChanged;
    /// <summary>
    /// Carries the coin delta from the NearMissMoney setter.
    /// </summary>
    public event Action<Race,int> NearMissMoneyChangedEvent;
    public event Action<Race,float> DistanceChangedEvent;
    public event Action<Race,float> PointsChangedEvent;
    protected virtual void OnFuelChangedEvent(Race race) {
        Action<Race> handler = FuelChangedEvent;
        if (handler != null) handler(race);
    }

    public event Action<Race> FuelChangedEvent;
    public event Action<Race> HealthChangedEvent;

    #endregion
    /// <summary>
    /// Seconds spent in the oncoming lane; AddTimeOnLane reports each whole second crossed to
    /// analytics.
    /// </summary>
    private float timeOnLane;
    private RaceState status;
    public readonly CarBuyableItem car;
    private ObscuredFloat distance;
    private ObscuredFloat fuel;
    private ObscuredFloat health;

    private ObscuredInt coins;

    /// <summary>
    /// Remaining revives: starts at 3 in the constructor and drops by one per successful Revive.
    /// </summary>
    private ObscuredInt reviveCount;

    #region Race Properties
    public string Id { get { return Application.loadedLevelName; } }


    public RaceState Status {
        get {
            return status;
        }
        set {
            status = value;
            RaceStatusChanged.CallCallback(this);
        }
    }
  
    #endregion
    #region Bonuses

    /// <summary>
    /// Static, so every Race shares it; StartRaceButton assigns a clone of the player's saved
    /// combos before preparing a race.
    /// </summary>
    public static RaceCombos raceCombos;

    #endregion
    #region Money
    public ObscuredInt DistanceMoney {
        // Ten coins per unit of distance, truncated: a distance of 12.37 gives 123.
        get { return (int)(Distance*10); }
    }

    private ObscuredFloat points;

    public ObscuredInt nearMissCombos;
    public ObscuredInt maxCombo;
    public ObscuredInt copKills;
    public ObscuredInt TimeOnLaneMoney {
        get {
            // Five coins per unit of lane time, truncated.
            return (int)(TimeOnLane*5);
        }
    }
    public ObscuredInt MaxComboMoney {
        get {
            // Thirty coins per level of the best combo reached.
            return (int) maxCombo*30;
        }
    }
    #endregion
   #region Fuel
    public float Fuel {
        get {
            return fuel;
        }
        set {
            // Ignored unless the race is Playing or Killed and the value differs; accepted values
            // are clamped to 0..StartingFuel.
            if (!CanBeChanged((float)fuel, value)) return;
                fuel = Mathf.Clamp(value, 0, StartingFuel);
                OnFuelChangedEvent(this);
           
        }
    }

    public ObscuredInt NearMissMoney {
        get {
            return coins;
        }
        set {
            // Each coin added also adds three points, so a delta of 8 coins adds 24 points.
            if (!CanBeChanged(coins,value)) return;
            var delta = value - coins;
            coins = value;
            AddPoints(delta*3);
            NearMissMoneyChangedEvent.CallCallback(this,delta);
        }
    }

    private ObscuredFloat timeOnSpeed;

    public ObscuredFloat Points { get { return points; } }

    private void AddPoints(float delta) {
        points += delta;
        PointsChangedEvent.CallCallback(this, delta);
    }

    /// <summary>
    /// Scaled by the current static pointsBonus on each read, so boosters applied after the race is
    /// built still count.
    /// </summary>
    public ObscuredFloat PointsWithBonus { get { return points*raceCombos.pointsBonus; } }

    public float carBonus { get { return car.CarBonus; } }
    /// <summary>
    ///  For Medals gaining best raceCombos.goldBonus only bonus
    /// </summary>
    public float GoldBonus { get { return raceCombos.goldBonus; } }
    /// <summary>
    /// /For Medals gaining best raceCombos.pointsBonus only bonus
    /// </summary>
    public float PointsBonus { get { return raceCombos.pointsBonus; } }

    public ObscuredInt Gold {
        // Sum of distance, cop-kill, near-miss, lane and combo money, times goldBonus and the car
        // bonus read as a percentage; cop kills use the config value, with 250 as the default
        // passed. Example: distance 100 (1000), 2 kills (500), 40 near-miss, 10 s lane (50) and
        // combo 3 (90) give 1680; goldBonus 2 and CarBonus 10 give 1680*2*1.1 = 3696.
        get { return (int) (((int)DistanceMoney + (int)copKills*WellalorConfig.Get<int>("copKillMoney",250) + (int)NearMissMoney + (int)TimeOnLaneMoney + (int)MaxComboMoney)*raceCombos.goldBonus*(1+car.CarBonus/100f)); }
    }

    /// <summary>
    /// Raw without bonus value
    /// </summary>
    public ObscuredInt pureGold { get { return (int) ((int)DistanceMoney + (int)NearMissMoney + (int)TimeOnLaneMoney + (int)MaxComboMoney); } }

    public void Kill() {
        // Status is set to Killed first; Killed still passes CanBeChanged, so the zeroing below
        // takes effect and Revive can later restore fuel and health.
        Status = RaceState.Killed;
        Fuel = 0;
        Health = 0;
    }

    public void Abort() {
        // Fuel and health are zeroed before the status changes, because once the race is Aborted
        // the setters ignore new values.
        Fuel = 0;
        Health = 0;
        Status = RaceState.Aborted;
        // Also clears the delivery state held in DataModel.
        DataModel.deliveringStuff = 0;
		if (DataModel.pickDelivery != null) {
			DataModel.pickDelivery = null;
		}
    }

    public void Finish() {
        // Same order as Abort: the zeroing must happen while the status still allows changes.
        Fuel = 0;
        Health = 0;
        Status = RaceState.Finished;
    }

    public void Pause(bool pause) {
        Status = pause ? RaceState.Paused : RaceState.Playing;
    }

    #endregion
   
    public ObscuredInt ReviveCost {
        // The cost rises as revives are used: 500 with 3 left, 1000 with 2, 1500 with 1.
        get { return 500*(4 - reviveCount); }
    }
    public ReviveStatus CanRevive(ReviveReason reason) {
        // Checked first, so a race with no revives left reports AllUsed even when the player has
        // enough gold.
        if (reviveCount == 0) {
            return ReviveStatus.AllUsed;
        }
        // Gold is checked only for gold revives; other reasons succeed while revives remain.
        if (reason == ReviveReason.Gold && ReviveCost > DataModel.PlayerInfo.Gold) {
            return ReviveStatus.NoGold;
        }
        return ReviveStatus.Success;
    }
    public ReviveStatus Revive(ReviveReason reason) {
        var canRevive = CanRevive(reason);
        if (canRevive != ReviveStatus.Success) return canRevive;
        if (reason == ReviveReason.Gold) {
            var playerInfo = DataModel.PlayerInfo;
            // Goes through PlayerInfo.Gold, so the deduction is saved and raises MoneyChanged with
            // a negative delta.
            playerInfo.Gold -= ReviveCost;
        }
        reviveCount--;
        // Fuel and health are restored before Status returns to Playing. This works from Killed,
        // since those setters accept Killed, but a Finished or Aborted race would keep its zeros.
        Fuel = StartingFuel;
        Health = StartingHealth;
        Status = RaceState.Playing;
        return ReviveStatus.Success;
    }

    public RaceTime RaceTimer { get; set; }

    public float StartingFuel { get; private set; }
    public float StartingHealth { get; private set; }
    /// <summary>
    /// -1 means no distance goal; it is set when a mission supplies one.
    /// </summary>
    public float raceDistance = -1f;
    public int raceNum = -1;
    public Race(CarBuyableItem car) {
        this.car = car;
        // Starting values are the car's base values times the static combo bonuses. They are set
        // before Fuel and Health because those setters clamp to them.
        var startFuel = (car.Fuel * raceCombos.fuelBonus);
        StartingFuel = startFuel;
        Fuel = startFuel;
        var startHealth = (car.Health * raceCombos.healthBonus);
        StartingHealth = startHealth;
        Health = startHealth;
        reviveCount = 3;
        status = RaceState.Playing;
        maxCombo = 0;
        // Counts each Race constructed, not each race started.
        GyroBannerAds.raceCount++;
    }

    private bool CanBeChanged(object oldObj, object newObj) {
        // The arguments are boxed and compared with Equals: a change is accepted only while
        // Playing or Killed and only when the new value differs from the old.
        return (Status == RaceState.Playing || Status == RaceState.Killed) && !Equals(oldObj, newObj);
    }

    private bool CanBeChanged(float value) {
        // A zero delta is rejected, as is any status other than Playing or Killed.
        return (Status == RaceState.Playing || Status == RaceState.Killed) && value != 0;
    }

    public void RegisterNearMiss(int comboLevel) {
        // Unlike the delta methods, only Playing counts here, so a Killed race registers no near
        // misses.
        if (Status != RaceState.Playing) return;
        nearMissCombos++;
        GameAnalyticsEvents.ReportNearMiss(1);
        GameAnalyticsEvents.ReportMaxCombo(comboLevel);
        // Two coins per near miss, plus twice the combo level for levels above 1: level 3 gives 2
        // + 6 = 8 coins. maxCombo only updates for levels above 1.
        ObscuredInt comboMoney = 2;
        if (comboLevel > 1) {
            comboMoney += (comboLevel *2);
            if (maxCombo < comboLevel) {
                maxCombo = comboLevel;
            }
        }
        NearMissMoney += comboMoney;
    }

    public void RegisterCopKill() {
        if (Status != RaceState.Playing) return;
        copKills++;
    }

    public void AddTimeOnSpeed(float delta) {
        if (!CanBeChanged(delta)) return;
        timeOnSpeed += delta;
        // Twelve points per unit of speed time.
        AddPoints(delta*12);
    }

    public ObscuredFloat Distance {
        get { return distance; }
    }

    public void AddDistance(float delta) {
        if (!CanBeChanged(delta)) {
            return;
        }
        distance += delta;
        // Seven points per unit of distance, then listeners receive the raw delta.
        AddPoints(delta*7);
        DistanceChangedEvent.CallCallback(this,delta);
    }

    public float TimeOnLane { get { return timeOnLane; } }
    public float TimeOnSpeed { get { return timeOnSpeed; } }

    public void AddTimeOnLane(float delta) {
        if (!CanBeChanged(delta)) return;
        // Whole seconds before and after are compared so analytics get only completed seconds: 2.8
        // plus 0.5 reaches 3.3 and reports 1.
        var prevtime = (int)timeOnLane;
        timeOnLane += delta;
        var endtime = (int)timeOnLane;
        var laneTime = endtime - prevtime;
        if (laneTime > 0) {
            GameAnalyticsEvents.ReportOncomingLane(laneTime);
        }
        AddPoints(delta*7);
    }

    public float Health { get { return health; }
        set {
            if (!CanBeChanged((float)health, value))
                return;
            // Clamped to 0..StartingHealth, behind the same status and equality guard as Fuel.
            health = Mathf.Clamp(value, 0, StartingHealth);
            HealthChangedEvent.CallCallback(this);
        }
    }
    public bool IsFinished {
        // Killed and Paused races do not count as finished; only Aborted or Finished do.
        get { return Status == RaceState.Aborted || Status == RaceState.Finished; }
    }

    public void RefillFuel() {
        Fuel = StartingFuel;
    }

    public void RepairCar() {
        Health = StartingHealth;
    }


}
