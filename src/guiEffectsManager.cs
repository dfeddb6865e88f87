/*
 * Shows pop-up labels for near misses and near-miss cash, drawing on two pools of reusable labels.
 * ShowCash is hooked to the current race's money event at start, and NearMiss is public. Each call
 * uses the first label whose alpha is 0 and restarts its animation and effect. If all labels are
 * visible, nothing is shown.
 */
using UnityEngine;
using DG.Tweening;

public class guiEffectsManager : MonoBehaviour
{
	
	
	static guiEffectsManager instance;
	public LabelProvider[] NearMissLabels;
	public LabelProvider[] CoinsLabels;

	void Start()
	{
		instance = this;
        DataModel.RaceManager.CurrentRace.NearMissMoneyChangedEvent += ShowCash;
	}
	
	public static guiEffectsManager getInstance()
	{
		return instance;
	}
	
	public void NearMiss(int comboValue)
	{
		foreach(LabelProvider provider in NearMissLabels)
		{
			if( provider.label.color.a == 0)  //if label is reusable (alpha == 0)
			{
				provider.anim.Stop();
				provider.anim.Play();
                
                provider.effect.Play();

                string text = "NEARMISS! ";

                string colour = "<#ffffff>";
				// Levels 2 to 7 each pick a colour tag, levels above 7 reuse level 7's tag, and 1
				// or less keep white. For example, 5 gives "NEARMISS! <#ff8a00>x5</color>".
				switch(comboValue)
				{
					case 2:
						colour = "<#fff77b>";
						break;
					case 3:
						colour = "<#fff000>";
						break;
					case 4:
						colour = "<#ffa63d>";
						break;
					case 5:
						colour = "<#ff8a00>";
						break;
					case 6:
						colour = "<#ff4e00>";
						break;
					case 7:
						colour = "<#ff0000>";
						break;
					default:
						break;
				}
				if(comboValue > 7)
				{
					colour = "<#ff0000>";
				}
                text += colour + "x" + comboValue  +"</color>";
				provider.label.text = text;
				break;
			}
		}
	}
	public void ShowCash( Race race, int money )
	{
		foreach(LabelProvider provider in CoinsLabels)
		{
			if( provider.label.color.a == 0)  //if label is reusable (alpha == 0)
			{
				provider.anim.Stop();
				provider.anim.Play();
				
				provider.effect.Play();

                provider.label.text = "+" + money;
				
				break;
			}
		}
	}
}
