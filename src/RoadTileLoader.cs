using System.Collections.Generic;
using UnityEngine;

// Holds the level's road tiles in driving order and the traffic lanes. currentTile is the tile the
// player is on; it moves on once the player passes its endPoint. The last tile stays current.
public class RoadTileLoader : InstanceBehaviour
{
	public List<RoadTile> tiles = new List<RoadTile>();
	public List<BezierSplineComponent> splineTracks = new List<BezierSplineComponent>();
	// Speed of each lane, by the index of splineTracks; negative for oncoming lanes.
	public float[] tracksSpeed;

	int index;

	public RoadTile currentTile
	{
		get { return tiles[index]; }
	}

	public RoadTile nextTile
	{
		get { return tiles[Mathf.Min(index + 1, tiles.Count - 1)]; }
	}

	void Update()
	{
		PlayerControl player = PlayerControl.instance;
		if (player == null)
			return;
		while (index < tiles.Count - 1 && Passed(currentTile, player.transform.position))
		{
			index++;
		}
	}

	static bool Passed(RoadTile tile, Vector3 position)
	{
		Vector3 end = tile.endPoint.position;
		return Vector3.Dot(position - end, end - tile.startPoint.position) > 0f;
	}
}
