/*
 * Runs a pursuing cop car that takes damage, explodes once its health reaches zero and removes
 * itself after a delay. The Health setter drives the death sequence: it stops the police audio
 * bus, swaps the lights for the explosion, throws the body with an impulse, sets the cop's own
 * PlayerControl inputs to full brake, records the kill and starts Despawn. Each frame Update
 * switches the collider between trigger and solid by distance, and snaps the car behind the player
 * when it drops too far back.
 */
using UnityEngine;
using Holoville.HOTween;
using DG.Tweening;

public class CopBotAi : MonoBehaviourExt {
	public GameObject lightsFX;
	public GameObject explosionFX;
	public CarVisuals target;
	public CarControl control;
	public PlayerControl plCtrtl;
	public MeshRenderer mainBody;
	public bool isActive;
	Transform steerTarget_helper;
	Camera mainCam;
	float health = 100f;
	public float Health {get{return health;} set {
		health = value;
		if (health <= 0f) {
			MasterAudio.StopBus("police");
			lightsFX.SetActive(false);
			explosionFX.SetActive(true);
			MasterAudio.PlaySound("explosion");
			
			rigidbody.AddForce(Vector3.up * explosionForce, ForceMode.Impulse);
			rigidbody.AddRelativeTorque(Vector3.forward * explosionForce, ForceMode.Impulse);
			plCtrtl.enabled = false;
			
			plCtrtl.control.motorInput = 0f;
			plCtrtl.control.brakeInput = 1f;
			
			DataModel.RaceManager.CurrentRace.RegisterCopKill();

			Despawn();
		}
	}
	}
	
	public Collider mCollider;
	public float explosionForce = 20000f;
	
	//These 2 are awful hacks
	void Despawn() {
		// Tweens the dummy float to 1 over 2 seconds only as a timer, so DespawnThis runs two
		// seconds after death while the explosion plays.
		DOTween.To(()=>dummy, x => dummy = x, 1, 2).OnComplete(DespawnThis);
	}

	void DespawnThis() {
		SystemExtensions.CallCallback(CopDeath);
		InstancePool.Get<CopUISystem>().resetProgress();
		DestroyImmediate(gameObject);
	}
	
	public System.Action CopDeath;

	public void AddDamage(float damage) {
		// A cop already at zero runs its death sequence once; later hits are ignored.
		if (health <= 0f) return;
		Health -= damage;
	}
	
	void Start() {
		// Parenting the cop's look-at point to the player at zero offset makes its pursuit
		// steering and throttle track the player's position.
		plCtrtl.lookAtPoint.transform.parent = PlayerControl.instance.transform;
		plCtrtl.lookAtPoint.transform.localPosition = Vector3.zero;
		Init();
	}

	public void PlayFX()
	{
		lightsFX.SetActive(true);
		
		MasterAudio.PlaySoundAndForget("police_radio", 1, Time.timeScale);
		MasterAudio.PlaySound("police_siren");
	}

	public void Init() {
		lightsFX.SetActive(false);

		health = 100f;
	}

	private float dummy;

	bool isVisible(float playerDist, bool customMethod = false) {
		if(playerDist < 20f) {
			return true;	
		}
		
		if(customMethod) {
			return false;
		}
		
		return mainBody.isVisible;
	}

	void Update() {
		if(Health <= 0f) {
			return;
		}

		float dist = (plCtrtl.lookAtPoint.transform.position - transform.position).magnitude;

		// With customMethod true, isVisible is only a distance check: within 20 units the collider
		// becomes solid, and farther away it becomes a trigger, so a distant cop passes through
		// things.
		if(isVisible(dist, true) && mCollider.isTrigger) {
			mCollider.isTrigger = false;
		}else 
		if(!isVisible(dist, true) && !mCollider.isTrigger) {
			mCollider.isTrigger = true;
		}

		// When the cop is more than 30 units away and behind the look-at point on z, it is moved
		// 15 units behind the player, straightened and given the player's velocity.
		if(dist > 30f) {

			if(transform.position.z < plCtrtl.lookAtPoint.transform.position.z) {
				transform.position = PlayerControl.instance.transform.position - Vector3.forward * 15f;
				transform.rotation = Quaternion.identity;
				rigidbody.velocity = PlayerControl.instance.rigidbody.velocity;
				Debug.Log("Cop Position fix");
			}
		}
	}
	
	void OnDestroy() {
		MasterAudio.StopBus("police");
	}
}
