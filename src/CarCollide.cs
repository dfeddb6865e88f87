/*
 * Handles collisions for the player car or for a cop car marked by isAiCop. Traffic hits cost
 * health and can end the run. Road borders start sparks and scrape audio. Props and barriers play
 * sounds. For the player, Update drains health during a fast scrape and ends the game once health
 * reaches zero. Awake must run before any collision, since it resolves the layer numbers and the
 * combo manager the handlers use.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class CarCollide : MonoBehaviour
{
    public CarVisuals carvisual;

    public Collider bodyCollider;

    public AudioSource ScratchBodyAudio;

    /// <summary>
    /// Recorded in Update so OnCollisionEnter can compare the direction before the impact with the
    /// direction after it.
    /// </summary>
    private Vector3 lastRigidBodyVelocity;

    private bool continiousSparks;

    private int roadlayer;

    private int moblayer;

    private int propslayer;

    private int crashlayer;

    private int player_layer;

	public bool isAiCop;

	private bool isInScratch;

	private ComboManager manager;

	private float zeroVeclocityScratchTimer;

	/// <summary>
	/// Set when a traffic hit ends the run, so the crash effect plays instead of sparks; cleared at
	/// the end of each hit.
	/// </summary>
	private bool isTotal;

    public float criticalStrength = 35f;

    public float criticalDot = 0.7f;

    /// <summary>
    /// Replaced in Awake by the configured value, with 0.25 as the fallback.
    /// </summary>
    private float collideCopProgress = 0.25f;

    private void Awake()
    {
        this.roadlayer = LayerMask.NameToLayer("RoadBorder");
        this.moblayer = LayerMask.NameToLayer("MobLayer");
        this.propslayer = LayerMask.NameToLayer("PhysPropses");
        this.crashlayer = LayerMask.NameToLayer("Destroyable");
        this.player_layer = LayerMask.NameToLayer("Car");
        this.carvisual.sparksStayEffect.gameObject.SetActive(false);
        this.carvisual.sparksStayEffect.Stop();
		if (!this.isAiCop)
		{
			// Cop cars get no combo manager, so every use of it below is guarded by isAiCop.
			this.manager = ComboManager.getInstance();
		}
        this.collideCopProgress = WellalorConfig.Get<float>("collideCopProgress", 0.25f);
    }

    private void Update()
    {
        lastRigidBodyVelocity = rigidbody.velocity;

		if (!this.isAiCop && this.isInScratch)
		{
			if (rigidbody.velocity.magnitude > 10f)
			{
				// Drains 3 health per second while scraping faster than 10 units per second.
				GamePlayManager.instance.DecHealth(3f * Time.deltaTime);
			}
		}
		// The IsGameOver check keeps GameOver from firing again on every later frame.
		if (!this.isAiCop && DataModel.RaceManager.CurrentRace.Health <= 0f && !GamePlayManager.instance.IsGameOver() && this.enabled)
		{
			this.isTotal = true;
			GamePlayManager.instance.GameOver();
		}
    }

    private void OnCollisionStay(Collision collision)
    {
        if (GamePlayManager.instance.IsGameOver())
		{
			return;
		}
		// Squared relative speed, used only to scale the spark emission.
		float relativeSpeedSqr = collision.relativeVelocity.sqrMagnitude;
		if (collision.gameObject.layer == this.roadlayer)
		{
			Vector3 velocity = this.rigidbody.velocity;
			// Upward velocity and spin are removed and roll is zeroed, so a scraping car cannot
			// climb the border or tip over.
			if (velocity.y > 0f)
			{
				velocity.y = 0f;
			}
			this.rigidbody.velocity = velocity;
			this.rigidbody.angularVelocity = Vector3.zero;
			this.transform.localRotation = Quaternion.Euler(this.transform.localRotation.eulerAngles.x, this.transform.localRotation.eulerAngles.y, 0f);
			// Starts the effects only when the scrape is not already flagged.
			if (!this.isInScratch)
			{
				this.isInScratch = true;
				this.carvisual.sparksStayEffect.gameObject.SetActive(true);
				this.carvisual.sparksStayEffect.Play();
				if (!this.isAiCop)
				{
					this.ScratchBodyAudio.volume = MasterAudio.MasterVolumeLevel;
					this.ScratchBodyAudio.Play();
				}
			}
			if (!this.isAiCop)
			{
				foreach (ContactPoint contactPoint in collision.contacts)
				{
					if (contactPoint.thisCollider == this.bodyCollider)
					{
						this.carvisual.sparksStayEffect.transform.position = contactPoint.point;
						// Emission grows with squared speed: a relative speed of 30 gives 900 / 30
						// = 30. It reaches the cap of 100 at about 54.8.
						this.carvisual.sparksStayEffect.emissionRate = Mathf.Min(relativeSpeedSqr / 30f, 100f);
					}
				}
			}
		}
    }

    private void OnCollisionEnter(Collision collision)
	{
		float impactMagnitudeSqr = 0f;
		float velocityDot = 0f;
		if (collision.gameObject.layer == this.moblayer || collision.gameObject.layer == this.player_layer)
		{
			// The base strength is squared angular speed, not linear speed.
			impactMagnitudeSqr = this.rigidbody.angularVelocity.sqrMagnitude;
			float forwardDot = Vector3.Dot(collision.transform.forward, this.transform.forward);
			velocityDot = Vector3.Dot(this.lastRigidBodyVelocity.normalized, this.rigidbody.velocity.normalized);
			float contactDot = Vector3.Dot(this.transform.forward, collision.contacts[0].normal);
			// The player gets a heavy penalty when facing the same way as the other car and the
			// contact normal points almost straight against its forward. Example: squared angular
			// speed 1 becomes 25 + 1 * 5 = 30.
			if (!this.isAiCop && forwardDot > 0.8f && contactDot < -0.85f)
			{
				impactMagnitudeSqr = 25f + impactMagnitudeSqr * 5f;
			}
            // Every traffic or car-layer hit raises cop progress, for cop cars too.
            InstancePool.Get<CopUISystem>().AddCopProgress(this.collideCopProgress);
        }
		if (collision.gameObject.layer == this.moblayer)
		{
			if (this.rigidbody.velocity.sqrMagnitude > 4f)
			{
				MasterAudio.PlaySoundAndForget("Hit", 1f, Time.timeScale, 0f, null);
			}
			if (this.isAiCop)
			{
				this.carvisual.sparksEffect.transform.position = collision.contacts[0].point;
				this.carvisual.sparksEffect.Play();
			}
			else
			{
				this.manager.breakNearMissCombo();
				// Costs at least 5 health per traffic hit.
				GamePlayManager.instance.DecHealth(Mathf.Max(impactMagnitudeSqr, 5f));
				if (DataModel.RaceManager.CurrentRace.Health <= 60f)
				{
					// At 60 health or less the player's lights go out.
					GamePlayManager.instance.DisablePlayerLights();
				}
				if (DataModel.RaceManager.CurrentRace.Health <= 0f)
				{
					this.isTotal = true;
					if (this.enabled)
					{
						GamePlayManager.instance.GameOver();
					}
				}
				// A direction flipped by more than 120 degrees (dot below -0.5) also ends the run,
				// even with health left.
				if (!this.isTotal && velocityDot < -0.5f)
				{
					this.isTotal = true;
					if (this.enabled)
					{
						GamePlayManager.instance.GameOver();
					}
				}
				if (this.isTotal)
				{
					if (this.carvisual != null && this.carvisual.crashEffect != null)
					{
						this.carvisual.crashEffect.transform.position = collision.contacts[0].point;
						this.carvisual.crashEffect.Play();
					}
				}
				else if (this.carvisual != null && this.carvisual.sparksEffect != null)
				{
					this.carvisual.sparksEffect.transform.position = collision.contacts[0].point;
					this.carvisual.sparksEffect.Play();
				}
				this.isTotal = false;
			}
		}
		else if (collision.gameObject.layer == this.roadlayer)
		{
			// Flagged here too, so Update's drain starts before the first stay callback.
			this.isInScratch = true;
			if (!this.isAiCop)
			{
				this.manager.breakNearMissCombo();
			}
			this.carvisual.sparksStayEffect.gameObject.SetActive(true);
			this.carvisual.sparksStayEffect.Play();
			if (!this.isAiCop)
			{
				this.ScratchBodyAudio.volume = MasterAudio.MasterVolumeLevel;
				this.ScratchBodyAudio.Play();
			}
		}
		else if (collision.gameObject.layer == this.propslayer)
		{
			MasterAudio.PlaySoundAndForget("road_conus_hit_01", 1f, Time.timeScale, 0f, null);
		}
		else if (this.isAiCop && collision.gameObject.layer == this.player_layer)
		{
			MasterAudio.PlaySoundAndForget("Hit", 1f, Time.timeScale, 0f, null);
			Debug.Log("impactMagnitudeSqr " + impactMagnitudeSqr);
			this.carvisual.sparksEffect.transform.position = collision.contacts[0].point;
			this.carvisual.sparksEffect.Play();
			// Only cop cars reach this branch. The damage goes to GamePlayManager's health, and
			// strengths of 2 or less cause none. A player car hitting a car-layer object only adds
			// cop progress above.
			if (impactMagnitudeSqr > 2f)
			{
				GamePlayManager.instance.DecHealth(Mathf.Max(impactMagnitudeSqr, 2f));
			}
		}
	}

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == this.crashlayer)
        {
            MasterAudio.PlaySoundAndForget("wood_road_blocker_crash_01", 1f, Time.timeScale, 0f, null);
        }
    }

    private void OnCollisionExit(Collision collision)
	{
		// Only leaving a road border ends the scrape; the sparks object stays active but stopped.
		if (collision.gameObject.layer == this.roadlayer)
		{
			this.isInScratch = false;
			this.carvisual.sparksStayEffect.Stop();
			if (!this.isAiCop)
			{
				this.ScratchBodyAudio.Stop();
			}
		}
	}
}
