/*
 * Returns the level prefab at the index given by the static map value's integer.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelToLoadProvider : MonoBehaviour
{
	[SerializeField]
    List<GameObject>	levels;
	
	public static RaceMap map = RaceMap.Desert;
	
	public GameObject GetLevel()
	{
		return levels[(int)map];
	}
}
