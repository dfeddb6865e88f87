/*
 * Drives a car's CarControl each frame, either for the player or, with flags set, as a
 * lane-changing or pursuing bot. Update waits one frame for the TrafficGenerator and takes the
 * first track's spline. It then tweens two hidden helper transforms toward the road direction
 * whenever the car enters a new spline segment, and the camera and steering follow that smoothed
 * heading. After that it sets throttle and brake by mode, steers both sides by the angle error,
 * scales camera shake with speed and raycasts sideways to time driving in the opposing lane.
 * Static SendInput methods route outside input to the instance.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
using DG.Tweening;
using TMPro;

[RequireComponent(typeof(CarControl))]
public class PlayerControl : MonoBehaviourExt {

	public static PlayerControl instance;
	public CarControl control;

	Transform steerTarget_helper;
	public Transform softTrackDirection;

	TrafficGenerator generator;

	BezierSpline spline;

	int lastIndex;
	
	public float rigidbodySpeed;

	public float carDistance;
	public bool isActive = true;
    public ME.MECollider mecollider;
	
	public GameObject opposingLaneGui;

	public TextMeshProUGUI opposingLaneTime;

	public Transform lookAtPoint;
	CamSmoothFollow camFollow;

	public GunnerLogic gunner;
	
	public float switchLaneTime = 2f;
	public float LanePositionOffset = 5f;

	void Awake() {
		// Only the first PlayerControl to wake becomes instance; later ones, such as pursuit bots,
		// leave it unchanged.
		if(instance == null) {
			instance = this;	
		}

		camFollow = InstancePool.Get<CamSmoothFollow>();

		// The helper transforms are hidden objects that are not saved, so OnDestroy has to destroy
		// them explicitly.
		steerTarget_helper = new GameObject().transform;
		steerTarget_helper.hideFlags = HideFlags.HideAndDontSave;

		softTrackDirection = new GameObject().transform;
		softTrackDirection.hideFlags = HideFlags.HideAndDontSave;
		
		// borderLayer is left out of the sideways raycasts in Update.
		borderLayer = LayerMask.NameToLayer("MobLayer");
	}

	void OnDestroy() {
		Destroy(steerTarget_helper.gameObject);
		Destroy(softTrackDirection.gameObject);
	}

	public void GoGoGo() {
		isActive = true;
	}

	void SetPoints(float delta) {
		GamePlayManager.instance.SetDistance(delta);
	}

	bool outOfFuel() {
		if(DataModel.RaceManager.CurrentRace.Fuel <= 0) {
		    return true;
		}
		
		return false;
	}
	
	void UseFuel(float delta) { }

	void updateRoadwayDirection() {
		carDistance = control.carDistance;
		// Retargeting only when the segment changes keeps the 2-second tweens from restarting
		// every frame; each new segment's forward direction is eased in.
		int currentIndex = spline.FindSegment(carDistance);

		if(lastIndex != currentIndex) {
			lastIndex = currentIndex;

			Vector3 forward = spline.GetForwardVector(carDistance);
			HOTween.To(steerTarget_helper, 2f, new TweenParms().Prop("forward", forward));
			HOTween.To(softTrackDirection, 2f, new TweenParms().Prop("forward", forward));
		}
	}

	public float LanePosition;
	
	public float[] lanes;
	
	/// <summary>
	/// moveAi and changeLane form a loop: wait 2 seconds, tween LanePosition to a random entry of
	/// lanes over switchLaneTime, then wait again. lanes must not be empty, or the index 0 from
	/// Random.Range(0, 0) throws.
	/// </summary>
	[ContextMenu("moveAi")]
	void moveAi() {
		float dummy = 0f;
		DOTween.To(()=>dummy, x => dummy = x, 1, 2).OnComplete(changeLane);
	}
	
	void changeLane() {
		DOTween.To(()=>LanePosition, x => LanePosition = x, lanes[UnityEngine.Random.Range(0, lanes.Length)], switchLaneTime).OnComplete(moveAi);
	}
	
	float getCurrentLaneXPosition()
	{
		return LanePosition;
	}

	public bool AiBehaviour;

	public bool randowSwitch;
	
	public bool pursuitAi;

	private bool pursuitAiActivated = false;
	
	public bool autogas;
	void ActivatePursuitAi()
	{
		pursuitAiActivated = true;
		
		GetComponent<CopBotAi>().PlayFX();
	}

	void Update() {
		if(!isActive) return;
		if(!pursuitAi) {
			// Dropping below y = -1 means the car has left the road, so it is revived; pursuit
			// bots skip this check.
			if(control.transform.position.y < -1f) {
				GamePlayManager.instance.ExtremeRevive(0, false, false);
			}
		}

		// The first active frame only fetches the generator and returns, so driving starts on the
		// next frame.
		if(generator == null) {
			generator = InstancePool.Get<TrafficGenerator>();
			return;
		}

		if(spline == null) {
			spline = generator.trafficTracks[0].spline.Spline;
		}
		
		if (!pursuitAi && GamePlayManager.instance.IsGameOver()) return;
     
		float speed = control.currentSpeed;
		SetPoints(speed);
		UseFuel(speed);

		updateRoadwayDirection();

		// Camera yaw follows the smoothed road heading rather than the car body.
		camFollow.wantedRotationAngle = steerTarget_helper.eulerAngles.y;

			float delta;
		if(AiBehaviour) {
		    // Lane bots aim LanePositionOffset units ahead along the road, with x replaced by the
		    // tweened lane position, so their steering drifts between lanes.
		    Vector3 lookpos = control.transform.position + softTrackDirection.forward * LanePositionOffset;
		    lookpos.x = getCurrentLaneXPosition();
		    lookAtPoint.position = lookpos;
		} else {
			if(pursuitAi) {
				// Pursuit bots throttle only while their target is more than 4 units ahead on z
				// and brake otherwise; the first throttling frame starts the lights and siren
				// once.
				if(lookAtPoint.position.z > control.transform.position.z + 4) {
					if(!pursuitAiActivated) {
						ActivatePursuitAi();
					}
					control.motorInput = 1f;
					control.brakeInput = 0f;
				}else {
					control.motorInput = 0f;
					control.brakeInput = 1f;
				}
			}
		}

		// In wheel mode the helper is pointed at the look-at point only to read that yaw, then
		// restored so its tweened road heading is kept. delta is the yaw error: for example, a
		// target at 30° and a car at 10° gives 20°. In other modes steering chases the camera
		// angle.
		if(Constants.Default.controllType == Constants.ControllType.WHEEL) {
			Vector3 diffVec = lookAtPoint.position - transform.position;
			Vector3 oldForward = steerTarget_helper.forward;
			steerTarget_helper.forward = diffVec;
			delta = steerTarget_helper.eulerAngles.y - transform.eulerAngles.y;
			steerTarget_helper.forward = oldForward;
		}else {
			delta = camFollow.wantedRotationAngle - transform.eulerAngles.y;
		}
			
			control.setSteerL(delta);
			control.setSteerR(delta);

		// With autogas the throttle stays full until fuel runs out; after that, the game ends once
		// rigidbodySpeed is 1 or less.
		if(autogas) {
				if(!outOfFuel()) {
					control.motorInput = 1f;
				} else {
					control.motorInput = 0f;
					
					if(rigidbodySpeed <= 1f) {
						GamePlayManager.instance.GameOver();	
					}
				}
		}

			// Camera shake maps speed from the 0.7–1.5 range onto an amplitude of 0–0.15, and
			// negative results are raised to zero.
			float shakeAmplitude = GameSystem.mapRange(0.7f, 1.5f, 0.0f, 0.15f, control.currentSpeed);

			if(setAnimationOffset.instance != null) {
				setAnimationOffset.instance.amplitude = Mathf.Max(0f, shakeAmplitude);
			}

			RoadTileLoader tileLoader = InstancePool.Get<RoadTileLoader>();
			Vector3 dir = (tileLoader.currentTile.endPoint.position - tileLoader.currentTile.startPoint.position).normalized;
			// Crossing the tile's direction with up gives a horizontal side vector, so the two
			// rays measure the distance to what lies beside the car on each side.
			dir = Vector3.Cross(dir, Vector3.up);
			
			RaycastHit hit;
			RaycastHit hitRight;

			int layerMask = -1;
			// The mask includes every layer except borderLayer.
			layerMask &= ~(1 << (borderLayer & 31));

			Physics.Raycast(control.transform.position, -dir, out hitRight, 1000, layerMask);

			if(Physics.Raycast(control.transform.position, dir, out hit, 1000, layerMask))
			{
			    // Without the indicator object or oncoming traffic, no lane timing happens.
			    if (opposingLaneGui == null || generator.backTrafficEnabled == false) return;
				
				// The indicator turns on below 9.5 units at a speed above 1.1, and turns off only
				// beyond 10.5 units or below that speed, so it does not flicker near the
				// threshold. While it is on, the timer and the race's lane time grow each frame.
				if(!opposingLaneGui.activeSelf)
				{
				    if (hit.distance < 9.5f && control.currentSpeed > 1.1f)
				    {
				        opposingLaneGui.SetActive(true);
				        opposingTimer = 0f;
				    }
				} else if (hit.distance > 10.5 ||  control.currentSpeed < 1.1f)
				{
					opposingLaneGui.SetActive(false);
				}else
				{
					opposingTimer += Time.deltaTime;
					
					opposingLaneTime.text = opposingTimer.ToString("# ### ### ##0.00").Trim();
					DataModel.RaceManager.CurrentRace.AddTimeOnLane(Time.deltaTime);
				}

			}
	}

	float opposingTimer;
	
	/// <summary>
	/// Each static input writes into the instance's CarControl and returns true unconditionally;
	/// SendInputBrakes sets the handbrake.
	/// </summary>
	public static bool SendInputGas(float gas) {
	    instance.control.motorInput = gas;
		return true;
	}
	public static bool SendInputBrakes(float brakes) {
		instance.control.handbrakeInput = brakes;
		return true;
	}
	public static bool SendInputSteer(float steerValue) {
	    instance.control.steerInput = steerValue;
		return true;
	}
	
	/// <summary>
	/// The gunner object is activated before Extract is given the aim target; both shooter methods
	/// do nothing when there is no gunner.
	/// </summary>
	public void ExtractShooter(Transform aimTarget) {
		if(gunner == null) {
			return;
		}
		
		gunner.gameObject.SetActive(true);
		gunner.Extract(aimTarget);
	}
	
	public void DextractShooter() {
	    if (gunner == null) {
	        
	        return;
	    }

		gunner.Dextract();
	}
	
	int lastDirDetectionCounts;
	int borderLayer;

	float lastDistance;
}
