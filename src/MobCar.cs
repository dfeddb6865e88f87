using UnityEngine;

// A traffic car. It drives its target along its track's spline at m_speed (oncoming tracks the other
// way); a hinge joint ties the car to the target until CarCollideJoint frees it (isAlive false).
// The player passing close at its side without touching it is a near miss.
public class MobCar : MonoBehaviour
{
	public float m_speed;
	// Distance driven since the car was placed at startedOffset.
	public float distance;
	public float startedOffset;
	public float storedOffset;
	public bool isAlive = true;
	public Transform target;
	public TrafficTrack myTrack;

	// Side gap within which passing the player counts as a near miss.
	public float nearMissDistance = 1.5f;
	// Box of the car when it has no MECollider (also used for a player without one).
	public Vector3 size = new Vector3(2f, 1.5f, 4.5f);
	// How far the player may leave the car behind before it goes back to the pool.
	public float despawnDistance = 30f;

	BezierSpline path;
	bool reversed;
	float storedDistance;
	ME.MECollider box;
	mobCarVisuals visuals;
	bool besidePlayer;
	bool touchedPlayer;
	bool nearMissDone;

	public float getOffset()
	{
		return reversed ? startedOffset - distance : startedOffset + distance;
	}

	public void init()
	{
		isAlive = true;
		distance = 0f;
		besidePlayer = touchedPlayer = nearMissDone = false;
		box = GetComponent<ME.MECollider>();
		if (target == null)
		{
			target = new GameObject(name + " target").transform;
		}
		if (rigidbody != null)
		{
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
		}
		// A pooled car freed by an earlier crash gets its joint back, so it can be freed again.
		if (GetComponent<CarCollideJoint>() != null && GetComponent<HingeJoint>() == null)
		{
			gameObject.AddComponent<HingeJoint>();
		}
		if (!myTrack.cars.Contains(this))
		{
			myTrack.cars.Add(this);
		}
	}

	public void reposition(BezierSplineComponent spline, float offset, bool reversed)
	{
		path = spline.Spline;
		this.reversed = reversed;
		startedOffset = offset;
		distance = 0f;
		Place(offset);
	}

	void Place(float offset)
	{
		Vector3 forward = path.GetForwardVector(offset);
		Quaternion rotation = Quaternion.LookRotation(reversed ? -forward : forward);
		target.position = path.GetPosition(offset);
		target.rotation = rotation;
		// The joint would drag the car after its target; with no joint solver it sits on it.
		transform.position = target.position;
		transform.rotation = rotation;
	}

	void Update()
	{
		if (path == null)
			return;
		if (isAlive)
		{
			distance += m_speed * Time.deltaTime;
		}
		float offset = getOffset();
		PlayerControl player = PlayerControl.instance;
		// Off either end of the track, or left behind by the player: back to the pool.
		if (offset < 0f || offset > path.Length || (player != null && offset < player.carDistance - despawnDistance))
		{
			path = null;
			InstancePool.Get<TrafficGenerator>().DespawnEnd(this);
			return;
		}
		if (!isAlive)
			return;
		Place(offset);
		if (player != null)
		{
			CheckNearMiss(player);
		}
	}

	void CheckNearMiss(PlayerControl player)
	{
		if (nearMissDone)
			return;
		MathX.Bounds own = Box(box, transform);
		MathX.Bounds playerBox = Box(player.mecollider, player.transform);
		MathX.Bounds wide = new MathX.Bounds(playerBox.center, playerBox.size + new Vector3(2f * nearMissDistance, 0f, 0f), playerBox.rotation);
		if (playerBox.Contains(own))
		{
			touchedPlayer = true;
		}
		else if (wide.Contains(own))
		{
			besidePlayer = true;
		}
		else if (besidePlayer && !touchedPlayer && Vector3.Dot(transform.position - player.transform.position, player.transform.forward) < 0f)
		{
			// The player went by at the side, close but clear, and left this car behind.
			nearMissDone = true;
			int combo = ComboManager.getInstance().AddNearMissCombo();
			guiEffectsManager gui = guiEffectsManager.getInstance();
			if (gui != null)
			{
				gui.NearMiss(combo);
			}
		}
	}

	MathX.Bounds Box(ME.MECollider col, Transform t)
	{
		return col != null ? col.bounds : new MathX.Bounds(t.position, size, t.rotation);
	}

	public void setupVisuals(GamePlayManager.EnvironmentSitation environment, bool reversed)
	{
		if (visuals == null)
		{
			visuals = GetComponentInChildren<mobCarVisuals>();
		}
		if (visuals == null)
			return;
		bool night = environment == GamePlayManager.EnvironmentSitation.NIGHT_DRY || environment == GamePlayManager.EnvironmentSitation.NIGHT_RAIN;
		bool rain = environment == GamePlayManager.EnvironmentSitation.SUN_RAIN || environment == GamePlayManager.EnvironmentSitation.NIGHT_RAIN;
		// At night oncoming cars show the player their headlights, cars ahead their tail lights;
		// a wet road adds the reflections.
		SetActive(visuals.lightBeam, night);
		SetActive(visuals.frontFlares, night && reversed);
		SetActive(visuals.frontFlaresReflections, night && reversed && rain);
		SetActive(visuals.backFlares, night && !reversed);
		SetActive(visuals.backFlaresReflections, night && !reversed && rain);
		SetActive(visuals.reflectionLOD, rain);
	}

	public void disableLight()
	{
		if (visuals == null)
			return;
		SetActive(visuals.lightBeam, false);
		SetActive(visuals.frontFlares, false);
		SetActive(visuals.frontFlaresReflections, false);
		SetActive(visuals.backFlares, false);
		SetActive(visuals.backFlaresReflections, false);
	}

	public void StoreData()
	{
		storedOffset = getOffset();
		storedDistance = distance;
	}

	public void RestoreData()
	{
		distance = storedDistance;
		if (isAlive && path != null)
		{
			Place(getOffset());
		}
	}

	static void SetActive(GameObject go, bool active)
	{
		if (go != null)
			go.SetActive(active);
	}

	static void SetActive(GameObject[] objects, bool active)
	{
		if (objects == null)
			return;
		foreach (GameObject go in objects)
			SetActive(go, active);
	}
}
