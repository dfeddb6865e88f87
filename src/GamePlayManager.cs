/*
 * Builds the driving scene and runs the player's side of a race. Awake spawns the level and the
 * chosen car with its light beam and cargo canvas, points the camera at the car and hooks the race
 * timer, leaving traffic and player control off. During play, SetDistance and DecHealth feed the
 * current Race, and Update ends the race once the distance goal is passed. Crash, timeout and
 * objective endings share one guard, a camera drift and a slow-motion ramp. ReviveCar undoes a
 * crash by putting the car back at lastPosition with a five-second blink.
 */
using System;
using System.Security.Policy;
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class GamePlayManager : MonoBehaviour {

	public Transform playerSpawnPoint;


	[HideInInspector]
	public UnityEngine.UI.Image bloodTexture;
	Tweener bloodTextureTweener;

	public enum EnvironmentSitation
	{
		SUN_DRY = 0,
		NIGHT_DRY = 1,
		SUN_RAIN = 2,
		NIGHT_RAIN = 3
	}
    public EnvironmentSitation environment = EnvironmentSitation.SUN_DRY;
    public Image glassTexture;

    CarVisuals visuals;
    Race currentRace;

	bool blinking = false;

	public LevelToLoadProvider levelProvider;
	RoadTileLoader tileLoader;

    public static bool tutorialScene;

    public GameObject carLod;
    PlayerControl playerControl;

    public GameObject stuffCanvas;
    public GameObject beamsLight;

	CamSmoothFollow camFollow;

    Color scoresColor;
	bool lastOverSpeed = false;

    /// <summary>
    /// Set in every Awake, even when setup is skipped, so the most recently woken manager is the
    /// one instance returns.
    /// </summary>
    public static GamePlayManager instance = null;

    void Awake()
	{
        instance = this;

        // Fetched before the enabled and data checks below, so camFollow is set even when the rest
        // of setup is skipped.
        camFollow = InstancePool.Get<CamSmoothFollow>();
		
		if (!enabled) return;
		
		if (!DataModel.IsInitialized || DataModel.Inventory == null) return;
		
		// The prefab comes from LevelToLoadProvider, which picks it by its static map value.
		Instantiate(levelProvider.GetLevel());

        var buyableItem = DataModel.Inventory.CurrentCar;

        // LoadCarLOD assigns carLod, which every following step reads, so it must run first.
        LoadCarLOD(buyableItem);

        var carResources = carLod.GetComponent<CarResources>();
        visuals = carResources.carVisuals;
        buyableItem.Preview(carResources);
		visuals.setupVisuals();

        //Load Beam

        GameObject beams = Instantiate(beamsLight);
        // The beam is parented next to the car's own lightBeam, and its local scale and position
        // are reset so it sits at that parent's origin.
        beams.transform.parent = visuals.lightBeam.transform.parent;
        beams.transform.localScale = Vector3.one;
        beams.transform.localPosition = Vector3.zero;


        // At most one cargo canvas is made. An active delivery takes precedence, and a pending
        // pick delivery also pushes its stuffValue into the canvas.
        if (DataModel.deliveringStuff > 0)
        {
            GameObject cargoCanvas = Instantiate(stuffCanvas);
            cargoCanvas.transform.parent = carLod.transform;
            cargoCanvas.transform.localScale = Vector3.one;
            cargoCanvas.transform.localPosition = Vector3.zero;
        }
        else if (DataModel.pickDelivery != null)
        {
            GameObject cargoCanvas = Instantiate(stuffCanvas);
            cargoCanvas.GetComponent<StuffCarObserver>().StorageChangedHandler(DataModel.pickDelivery.stuffValue, true);
            cargoCanvas.transform.parent = carLod.transform;
            cargoCanvas.transform.localScale = Vector3.one;
            cargoCanvas.transform.localPosition = Vector3.zero;
        }

        string clipName = PlaylistController.Instances[0].CurrentPlaylistClip.name.ToLower();
        // Music advances only when the first playlist's current clip name, lower-cased, lacks
        // "gameplay"; a gameplay track already playing keeps running.
        if (!clipName.Contains("gameplay"))
        {
            PlaylistController.Instances[0].PlayNextSong();
        }

        Camera.main.GetComponent<CamSmoothFollow>().target = carLod.transform;

		currentRace = DataModel.RaceManager.CurrentRace;
		// The timer is optional; without one, OnTimeOut is never hooked.
		if (currentRace.RaceTimer != null)
		{
			currentRace.RaceTimer.timeOut += OnTimeOut;
		}
        if(tutorialScene)
        {
            InstancePool.Get<TrafficGenerator>().backTrafficEnabled = false;
        }
        // Player control stays off here; within this file only ReviveCar switches it back on.
        InstancePool.Get<TrafficGenerator>().isActive = false;
        carLod.GetComponent<PlayerControl>().isActive = false;
    }

	void OnTimeOut()
	{
		GameOverTimeOut();
		// Unhooked after the first timeout so it cannot run again; GameOverTimeOut also returns
		// early once the race is over.
		currentRace.RaceTimer.timeOut -= OnTimeOut;
	}
	
	void OnDisable()
	{
		// currentRace is only set if Awake ran all the way.
		if (currentRace != null && currentRace.RaceTimer != null)
		{
			currentRace.RaceTimer.timeOut -= OnTimeOut;
		}
	}

    void Start()
    {
		// Awake skipped the setup when the data model was not ready.
		if (currentRace == null) return;
		tileLoader = InstancePool.Get<RoadTileLoader>();
        // Both calls use currentRace and visuals set by Awake, which is why the null check above
        // comes first.
        RepairCar();
        DisablePlayerLights();
    }

    public void RepairCar()
    {
        currentRace.RepairCar();
    }
    void LoadCarLOD(CarBuyableItem carItem)
    {
        GameObject carLODPrefab = GarageManager.Instance.GetCarLOD(carItem.id);
        carLod = Instantiate(carLODPrefab, playerSpawnPoint.position, Quaternion.identity);
        playerControl = carLod.GetComponent<PlayerControl>(); 
    }

	/// <summary>
	/// Puts the car back on the road from where it stands, without asking the race's Revive. With
	/// centered, the car first faces the next tile's end and shifts sideways by xDelta along its
	/// right axis. middlePoint then forces x to 1.8, and y is always set to 0.8. Example: a car at
	/// (0.5, 0.3, 100) with middlePoint ends at (1.8, 0.8, 100).
	/// </summary>
	public void ExtremeRevive(float xDelta = 0, bool centered = false, bool middlePoint = false)
	{
		carLod.rigidbody.velocity = Vector3.zero;
		carLod.rigidbody.angularVelocity = Vector3.zero;
		
		lastPosition = carLod.transform.position;
		if(centered)
		{
			carLod.transform.LookAt(tileLoader.nextTile.endPoint.position);
			lastPosition += carLod.transform.right * xDelta;
		}

		if(middlePoint)
		{
			lastPosition.x = 1.8f;
		}
		lastPosition.y = 0.8f;
		carLod.transform.position = lastPosition;
		carLod.transform.LookAt(tileLoader.nextTile.endPoint);
		
		// The first ignored collider moves to a temporary layer while blinking; Update moves it
		// back to PlayerBody after five seconds.
		visuals.ignoredColliders[0].gameObject.layer = LayerMask.NameToLayer("IgnoreMobsTemporary");
		blinking = true;
	}
	
	/// <summary>
	/// Where ReviveCar respawns the car. The three game-over methods store the crash position here,
	/// and ExtremeRevive stores its adjusted position.
	/// </summary>
	Vector3 lastPosition;
	public ReviveStatus ReviveCar(ReviveReason reason )
	{
        // A failed revive clears any delivery in progress and returns without touching the car, so
        // the crash state stays as it is.
        ReviveStatus status = currentRace.Revive(reason);
        if (status != ReviveStatus.Success)
        {
            DataModel.deliveringStuff = 0;
            if (DataModel.pickDelivery != null)
            {
                DataModel.pickDelivery = null;
            }
            return status;
        }

        ReviveManager.Instance.HideAndContinue();
        GameAnalyticsEvents.ReportRevive(reason);
			
			// The steps below undo what GameOver set up: the glass overlay, the camera drift
			// tween, disabled control, the detached camera and slow motion.
			glassTexture.enabled = false;

			carLod.rigidbody.velocity = Vector3.zero;
			carLod.rigidbody.angularVelocity = Vector3.zero;
			

			carLod.transform.position = lastPosition;
			carLod.transform.LookAt(tileLoader.nextTile.endPoint);
			
			visuals.ignoredColliders[0].gameObject.layer = LayerMask.NameToLayer("IgnoreMobsTemporary");
			blinking = true;
            gameOvertweener.Kill();
            PlayerControl.instance.isActive = true;
			camFollow.target = carLod.transform;
			// Passing false eases time back to normal speed over 0.7 s.
			ActivateSloMo(false);
			
			visuals.MeshFR.gameObject.SetActive(true);
			visuals.setupVisuals();
        return ReviveStatus.Success;
	}
	
	/// <summary>
	/// Distance grows by delta scaled by frame time and 0.1, and a delta of 1.1 or more also adds
	/// over-speed time. Example: delta 1.2 on a 0.02 s frame adds 0.0024 distance and 0.002
	/// over-speed time.
	/// </summary>
	public void SetDistance(float delta)
	{
		currentRace.AddDistance(delta * Time.deltaTime * 0.1f);
		if( delta >= 1.1f )
		{
			currentRace.AddTimeOnSpeed(Time.deltaTime * 0.1f);
            // The label colour is saved and turned red only on entering over-speed, and restored
            // only on leaving it, so the saved colour is never the red one.
            if (!lastOverSpeed)
			{
				lastOverSpeed = true;
                scoresColor = GameScoresView.instance.scoresLabel.color;
                GameScoresView.instance.scoresLabel.color = Color.red;
            }
		}
        else if (lastOverSpeed)
		{
            lastOverSpeed = false;
            GameScoresView.instance.scoresLabel.color = scoresColor;
		}
	}
	
	public void DecHealth(float damage)
	{
		// Hits after health has reached zero are ignored, so the overlay does not flash again.
		if (currentRace.Health <= 0)
			return;


		currentRace.Health -= damage;
		
		// Killing the running fade lets each hit restart the overlay from fully opaque. It then
		// fades to clear over 0.5 s, and onDecHealthComplete hides it.
		if (bloodTextureTweener != null)
			bloodTextureTweener.Kill();
		
		bloodTexture.enabled = true;
		bloodTexture.color = new Color(1f,1f,1f,1f);
		bloodTextureTweener = HOTween.To(bloodTexture, 0.5f, 
		                                 new TweenParms().Prop("color", new Color(1f,1f,1f,0f)).Ease(EaseType.Linear).OnComplete(onDecHealthComplete));
	}
	
	
	public void onDecHealthComplete()
	{
		bloodTexture.enabled = false;
	}

    public void GameOver()
    {
        // IsGameOver makes each ending do nothing once the race is finished, killed or aborted.
        if (IsGameOver()) return;

        currentRace.Kill();
        GameAnalyticsEvents.ReportCrash();

		lastPosition = carLod.transform.position;

		// Pitch follows the current time scale.
		MasterAudio.PlaySoundAndForget("car_crash", 1f, Time.timeScale, 0f, null);
        camFollow.target = null;
        // The camera is detached and drifts over 1.7 s to its position plus half its current
        // velocity; ReviveCar kills this tween.
        gameOvertweener = HOTween.To(camFollow.transform,1.7f,new TweenParms().Prop("position", camFollow.transform.position +camFollow.currentVelocity/2f).Ease(EaseType.EaseOutSine) );

        glassTexture.enabled = true;
        PlayerControl.instance.isActive = false;
        ActivateSloMo(true);

        // The tutorial ends through onTutorialGameOver instead of the revive window.
        if(!tutorialScene)
        {
            RegularGameOverDo();
        }
        else
        {
            TutorialGameOverDo();
        }
    }
	
	/// <summary>
	/// Works like GameOver but with no crash report and no glass overlay. It drops any delivery,
	/// aborts the race and shows the finish window with false.
	/// </summary>
	public void GameOverTimeOut()
	{
		if (IsGameOver()) return;
		currentRace.Kill();
        lastPosition = carLod.transform.position;

		MasterAudio.PlaySoundAndForget("car_crash", 1f, Time.timeScale, 0f, null);
		camFollow.target = null;
		gameOvertweener = HOTween.To(camFollow.transform,1.7f,new TweenParms().Prop("position", camFollow.transform.position +camFollow.currentVelocity/2f).Ease(EaseType.EaseOutSine) );

        PlayerControl.instance.isActive = false;
		ActivateSloMo(true);

        // delete delivery status
        DataModel.deliveringStuff = 0;
        if (DataModel.pickDelivery != null)
        {
            DataModel.pickDelivery = null;
        }
        DataModel.RaceManager.AbortRace();
        GameAnalyticsEvents.FinishLevelTimeOut(StartRaceButton.missionData.index);
        FinishWindowManager.Show(false);

	}
	
	public void GameOverObjectiveCompleted()
	{
		if (IsGameOver()) return;

        // Stored progress only moves forward. With 3 stored and raceNum 3 it becomes 4; with 5
        // stored it stays 5. A negative raceNum saves nothing.
        if (currentRace.raceNum >= 0)
        {
            int currentMission = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("currentMission", 0);
            if (currentMission <= currentRace.raceNum)
            {
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("currentMission", currentRace.raceNum + 1);
            }
        }

		currentRace.Kill();
        lastPosition = carLod.transform.position;


		camFollow.target = null;
		gameOvertweener = HOTween.To(camFollow.transform,1.7f,new TweenParms().Prop("position", camFollow.transform.position +camFollow.currentVelocity/2f).Ease(EaseType.EaseOutSine) );
		
        PlayerControl.instance.isActive = false;
		ActivateSloMo(true);

		DataModel.RaceManager.AbortRace();
        GameAnalyticsEvents.FinishLevel(StartRaceButton.missionData.index);
        FinishWindowManager.Show(true);
	}

    public void RegularGameOverDo()
    {
        ReviveManager.Instance.Show();
    }

    public void TutorialGameOverDo()
    {
        // Clearing the static flag sends later crashes down the regular revive path.
        tutorialScene = false;
        if (onTutorialGameOver != null)
        {
            onTutorialGameOver.Invoke();
        }
    }

    public UnityEvent onTutorialGameOver;
	/// <summary>
	/// Plays the ending camera drift, fades the DriveSounds bus to silence over 0.5 s and slows
	/// time, without changing the race status that IsGameOver reads.
	/// </summary>
	public void FinishEffect()
	{
		camFollow.target = null;
		gameOvertweener = HOTween.To(camFollow.transform,1.7f,new TweenParms().Prop("position", camFollow.transform.position +camFollow.currentVelocity/2f).Ease(EaseType.EaseOutSine) );
		MasterAudio.FadeBusToVolume("DriveSounds", 0f, 0.5f);
		ActivateSloMo(true);
	}


    public bool IsGameOver()
    {
        // InProgress and any other state count as still running.
        return currentRace.Status == RaceState.Finished || currentRace.Status == RaceState.Killed || currentRace.Status == RaceState.Aborted;
    }



	public float _timeScale = 1;
	float timer;
	bool blinker = false;
	float blinktimer;
    Tweener timeTweener;
    Tweener gameOvertweener;
    void Update()
    {
        // While a slow-motion tween runs, its animated _timeScale is copied into Time.timeScale
        // each frame. After the tween completes, Time.timeScale keeps the last value written, near
        // the tween's end value.
        if (sloMoActive)
        {
            Time.timeScale = _timeScale;
        }

        if (blinking)
        {
            timer += Time.deltaTime;

            // Outside the in-car camera, the Lightable and VfxLayer layers flicker: shown until
            // 0.1 s has passed, then hidden after a further 0.2 s, in a repeating cycle.
            if (Constants.Default.GameCameraSettings != Constants.CameraType.INCAR)
            {
                if (blinker)
                {
                    if (timer > 0.2f)
                    {
                        blinker = !blinker;
                        Camera.main.cullingMask &= ~(1 << LayerMask.NameToLayer("Lightable"));
                        Camera.main.cullingMask &= ~(1 << LayerMask.NameToLayer("VfxLayer"));
                        timer = 0;
                    }
                }
                else
                {
                    if (timer > 0.1f)
                    {
                        blinker = !blinker;
                        Camera.main.cullingMask |= (1 << LayerMask.NameToLayer("Lightable"));
                        Camera.main.cullingMask |= (1 << LayerMask.NameToLayer("VfxLayer"));
                        timer = 0;
                    }
                }
            }

            blinktimer+=Time.deltaTime;
            // After five seconds the blink ends. The body mesh is turned on, the collider returns
            // to PlayerBody, the timers reset, and both layers are forced visible in case they
            // were hidden mid-blink.
            if( blinktimer > 5f )
            {
                blinking = false;
                blinker = false;
                visuals.bobyMesh.enabled = true;
                blinktimer = 0;
                timer =0;
                carLod.GetComponent<CarVisuals>().ignoredColliders[0].gameObject.layer = LayerMask.NameToLayer("PlayerBody");

                if (Constants.Default.GameCameraSettings != Constants.CameraType.INCAR)
                {
                    Camera.main.cullingMask |= (1 << LayerMask.NameToLayer("Lightable"));
                    Camera.main.cullingMask |= (1 << LayerMask.NameToLayer("VfxLayer"));
                }
            }
		}

        // A raceDistance of 0 or less means there is no distance goal. Otherwise, passing it while
        // the race is in progress completes the objective.
        if (DataModel.RaceManager.CurrentRace.Status == RaceState.InProgress && DataModel.RaceManager.CurrentRace.raceDistance > 0 && DataModel.RaceManager.CurrentRace.Distance > DataModel.RaceManager.CurrentRace.raceDistance)
        {
            GameOverObjectiveCompleted();
        }
    }

	bool sloMoActive = false;
	/// <summary>
	/// Slowing starts at 0.6 and eases out to 0 over 1.7 s. Resuming kills that tween and eases to
	/// 1 over 0.7 s. Both set sloMoActive so Update applies the value, and completeTween clears it.
	/// </summary>
	private void ActivateSloMo(bool activate)
	{
			// Calls that ask for the state already in place are ignored: slowing while a tween runs,
			// resuming when no slow motion was asked (timeTweener is held from slowing to resuming).
			if (activate ? sloMoActive : timeTweener == null) return;
			
			sloMoActive = true;
			if (activate)
			{
				_timeScale = 0.6f;
				timeTweener = HOTween.To(this, 1.7f,new TweenParms().Prop("_timeScale", 0f).Ease(EaseType.EaseOutExpo).TimeScale(1).OnComplete(completeTween));
			}
			else
			{
				if (timeTweener != null) timeTweener.Kill();
				
				// Clearing timeTweener makes a second resume call return early.
				timeTweener = null;
				HOTween.To(this, 0.7f,new TweenParms().Prop("_timeScale", 1).TimeScale(1).TimeScale(1).OnComplete(completeTween) );
			}
	}
	
	private void completeTween()
	{
		sloMoActive = false;
	}

    public void DisablePlayerLights()
    {
        visuals.backReflectionFlares.SetActive(false);
        visuals.backFlares.SetActive(false);
        visuals.lightPoint.SetActive(false);
        visuals.lightBeam.SetActive(false);
    }

    /// <summary>
    /// Only the back flares follow the brake state.
    /// </summary>
    public void BrakeLights(bool on)
    {
        visuals.backFlares.SetActive(on);
    }
}
