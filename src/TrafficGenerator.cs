/*
 * Spawns pooled traffic cars ahead of the player on spline tracks from RoadTileLoader, split into
 * forward and reversed lanes. Update decides when to spawn by comparing the last car placed on
 * each side with the player's carDistance. SpawnMob picks a random prefab, rerolls the shared
 * spawnOffset gap and hands the car to PlaceMobOnTrack. The class also creates one chasing cop
 * when CopUISystem raises onCopAppears, and can store, restore or prune every car held in carList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TrafficGenerator: InstanceBehaviour {
	public SpawnPool pool;
	public List<MobCar> carList;
	public MobCar lastFrontMobCar;
	public MobCar lastMobCar;

	List<BezierSplineComponent> splineTracks;
	public List<TrafficTrack> trafficTracks;

	List<TrafficTrack> fwd_trafficTracks;
	List<TrafficTrack> rev_trafficTracks;
	MobCar lastSpawnedCar;
	RoadTileLoader tileLoader;
	PlayerControl car;
	public CopBotAi copPrefab;
	CopBotAi currentActiveCop;
	public bool isActive = true;
	public float spawnInterval = 200f;
	public float spawnOffset = 50f;
	public bool backTrafficEnabled = true;

	// Use this for initialization
	void Start() {
		tileLoader = InstancePool.Get<RoadTileLoader>();
		car = PlayerControl.instance;

		splineTracks = tileLoader.splineTracks;
		trafficTracks = new List<TrafficTrack>();
		fwd_trafficTracks = new List<TrafficTrack>();
		rev_trafficTracks = new List<TrafficTrack>();

		// Tracks and speeds are paired by index, so tracksSpeed needs at least as many entries as
		// splineTracks.
		for (int i = 0; i < splineTracks.Count; i++) {
			var spline = splineTracks[i];
			trafficTracks.Add(new TrafficTrack(spline, tileLoader.tracksSpeed[i]));
		}

		foreach (var track in trafficTracks) {
			if (track.isReversed) {
				rev_trafficTracks.Add(track);
			}
			else {
				fwd_trafficTracks.Add(track);
			}
		}

		pool = PoolManager.Pools["Traffic"];
		carList = new List<MobCar>();
		// This subscription is removed in OnDestroy.
		InstancePool.Get<CopUISystem>().onCopAppears += this.SpawnCop;
	}

	public void Activate () {
		isActive = true;
	}

	public void ActivateBackTraffic () {
		backTrafficEnabled = true;
	}

    [ContextMenu("Spawn Fwd")]
	public void spawnMobForward() {
		if (fwd_trafficTracks.Count < 1) return;

		int id = GameSystem.RandomRange(0, fwd_trafficTracks.Count);
		SpawnMob(car.carDistance + spawnInterval, fwd_trafficTracks[id]);
	}

    [ContextMenu("Spawn Back")]
	public void spawnMobBackward() {
		if (rev_trafficTracks.Count < 1) return;

		int id = GameSystem.RandomRange(0, rev_trafficTracks.Count, "backMobs" , 1);
		SpawnMob(car.carDistance + spawnInterval, rev_trafficTracks[id]);
	}

	// Update is called once per frame
	void Update () {
		if (PlayerControl.instance == null) return;
		if (!isActive) return;

		car.rigidbodySpeed = car.rigidbody.velocity.magnitude;

		if (car.rigidbodySpeed > 40f) {
			if (lastMobCar == null) {
				spawnMobForward();
			}
			else if (lastMobCar.getOffset() < car.carDistance + spawnInterval - spawnOffset) {
				spawnMobForward();
			}
		}

		if (backTrafficEnabled) {
			if (lastFrontMobCar == null) {
				spawnMobBackward();
			}
			else {
				// Example: distance 10, interval 200, startedOffset 1150 and carDistance 1000 give
				// 10 + 50 = 60, which triggers a spawn when spawnOffset is 50.
				float disTraveledSinceLastBackGen = lastFrontMobCar.distance + (spawnInterval - (lastFrontMobCar.startedOffset - car.carDistance));
				if (disTraveledSinceLastBackGen > spawnOffset) {
					spawnMobBackward();
				}
			}
		}
	}

	void SpawnMob(float offset, TrafficTrack track) {
		// The keys are copied into a list so that one prefab can be picked by random index.
		List<string> keys = new List<string>();
		foreach (var key in pool.prefabs.Keys) keys.Add(key);

		int id = GameSystem.RandomRange(0, keys.Count);

		Transform spawnedMob = pool.Spawn(pool.prefabs[ keys[id] ]);
		// A null spawn leaves carList, spawnOffset and the last-car fields unchanged.
		if (spawnedMob == null)
			return;

		MobCar mob = spawnedMob.gameObject.GetComponent<MobCar>();

		carList.Add(mob);

		// spawnOffset is shared with Update, so this reroll sets the gap before the next spawn.
		// Rolls above 90 take RandomRange(20, 40) and the rest take RandomRange(70, 90).
		int roll = GameSystem.RandomRange(0, 100);
		if (roll > 90) {
			spawnOffset = GameSystem.RandomRange(20, 40);
		}
		else {
			spawnOffset = GameSystem.RandomRange(70, 90);
		}

		float raceDistance = (float)DataModel.RaceManager.CurrentRace.Distance;

		if (raceDistance > 20f) {
			// Longer races shrink the gap, with a floor of 25: gap 80 gives 60 at distance 60 and
			// 25 at distance 300.
			spawnOffset = Mathf.Max(25, spawnOffset - raceDistance / 3f);
		}

		PlaceMobOnTrack(track, mob, offset);
	}

	void PlaceMobOnTrack(TrafficTrack track , MobCar mob, float offset) {
		// Update measures against the last car placed in each direction.
		if (track.isReversed)
			lastFrontMobCar = mob;
		else
			lastMobCar = mob;

		mob.m_speed = Mathf.Abs(track.trackSpeed);

		if (!track.isReversed) {
			// Forward cars move at half the track speed: trackSpeed -30 gives 30 on a reversed
			// track and 15 on a forward one.
			mob.m_speed = Mathf.Abs(track.trackSpeed) / 2f;
		}

		mob.setupVisuals(GamePlayManager.instance.environment, track.isReversed);
		// DespawnEnd and restoreValues later reach the car's list through myTrack.cars.
		mob.myTrack = track;
		mob.init();
		mob.reposition(track.spline, offset, track.isReversed);

		return;
	}

	public void DespawnEnd(MobCar mob) {
		mob.myTrack.cars.Remove(mob);
		carList.Remove(mob);
		pool.Despawn(mob.transform);
	}


	[ContextMenu("COP")]
	public void SpawnCop () {
		// Only one live cop exists at a time; a destroyed or zero-health cop gets replaced.
		if (currentActiveCop != null && currentActiveCop.Health > 0)
			return;

		// The cop is placed 15 units behind along world Z, given the player's velocity and one
		// more motorPerformancePeak.
		currentActiveCop = UnityEngine.Object.Instantiate(copPrefab, car.transform.position - Vector3.forward * 15f, Quaternion.identity);
		currentActiveCop.transform.parent = pool.transform;
		currentActiveCop.rigidbody.velocity = car.rigidbody.velocity;
		currentActiveCop.plCtrtl.control.motorPerformancePeak = car.control.motorPerformancePeak + 1f;
		PlayerControl.instance.ExtractShooter(currentActiveCop.plCtrtl.transform);
	}

	public void DespawnCop() {

	}

	public void storeValues() {
		foreach (var mb in carList) {
			mb.StoreData();
		}
	}

	public override void OnDestroy() {
		base.OnDestroy();
		var system = InstancePool.Get<CopUISystem>();
		if (system != null) {
			system.onCopAppears -= this.SpawnCop;
		}
	}

	public void restoreValues() {
		foreach (var mb in carList) {
			mb.RestoreData();
		}
	}

	public void restoreValues(float delta) {
		// Removals are collected first because carList cannot change while the foreach enumerates
		// it.
		List<MobCar> deletes = new List<MobCar>();

		foreach (var mb in carList) {
			var newOffset = mb.storedOffset + delta;
			// Example: storedOffset 30 with delta -40 gives -10, so the car is dropped instead of
			// restored.
			if (newOffset <= 0) {
				deletes.Add(mb);
				mb.myTrack.cars.Remove(mb);
			}
			else {
				mb.RestoreData();
			}
		}

		foreach (var cr in deletes) {

			// Only cars still spawned in the pool have their target destroyed and are despawned,
			// but every collected car leaves carList.
			if (pool.IsSpawned(cr.transform) ) {
				UnityEngine.Object.Destroy(cr.target.gameObject);
				pool.Despawn(cr.transform);
			}

			carList.Remove(cr);
		}
	}
}
