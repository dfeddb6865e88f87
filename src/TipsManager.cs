/*
 * Shows localized tips in rotation and stores the next index in PlayerPrefs. The first Awake
 * counts the consecutive Tip0, Tip1… keys once for all instances, and Start wraps a saved index at
 * or past that count back to zero.
 */
using System;
using UnityEngine;
using TMPro;
using Random = UnityEngine.Random;

public class TipsManager : MonoBehaviour
{
	public TextMeshProUGUI text;
	private static int lastTipNum = 0;
	private void Awake()
	{
		if(tipsCount!=-1)
			return;
		tipsCount = 0;
		while (true)
		{
			string key = "Tip" + tipsCount;
			if(!Localization.Exists(key))
				break;
			tipsCount++;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		lastTipNum = PlayerPrefs.GetInt("LastTipNum", 0);
		if(lastTipNum >= tipsCount)
			lastTipNum = 0;
		
		ShowNextTip();
	}
	
	static int tipsCount = -1;
	public void ShowNextTip()
	{
		text.text = Localization.Get("Tip" + lastTipNum);
		
		lastTipNum ++;
		
		PlayerPrefs.SetInt("LastTipNum", lastTipNum);
	}
}
