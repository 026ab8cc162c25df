/*
 * A map location drawn with a Spine animation. Awake gives the last unlocked stage the
 * current_stage animation and an arrow, gives every other stage the pot animation, and attaches a
 * star prefab when the stage has stars. When it has stars, Start waits in proportion to the stage
 * number, plays that star count's one-shot evolution, then switches to a looping animation for
 * that count.
 */
using UnityEngine;
using System.Collections;

public class VegewarLocation : MapLocation
{
	public tk2dSpineAnimation mAnimation;
	
	protected override void Awake()
	{
		base.Awake();
		if (stageNum != PlayerData.defaultData.lastUnlockedStage)
		{
			mAnimation.animationName = "pot";	
		}
		else
		{
			mAnimation.animationName = "current_stage";
			LoadArrow();
		}
		
		if (star > 0)
		{
			LoadStar(star);
		}
	}
	
	IEnumerator Start()
	{
		if (star > 0)
		{
			// The waits are staggered by stage: stage 4 waits 4 × 0.3 = 1.2 seconds.
			yield return new WaitForSeconds(stageNum*0.3f);
			// A star count above 3 matches no case, so the animation chosen in Awake stays.
			switch (star)
			{
			case 1: mAnimation.animationName = "pot_evo1"; break;
			case 2: mAnimation.animationName = "pot_evo2"; break;
			case 3: mAnimation.animationName = "pot_evo3"; break;
			}
			mAnimation.loop = false;
			
			yield return new WaitForSeconds(mAnimation.state.Animation.Duration);
			switch (star)
			{
			case 1: mAnimation.animationName = "seed"; mAnimation.loop = true; break;
			case 2: mAnimation.animationName = "sapling"; mAnimation.loop = true; break;
			case 3: mAnimation.animationName = "sunflower"; mAnimation.loop = true; break;
			}
		}
	}
	
	void LoadArrow()
	{
		GameObject obj = Instantiate(Resources.Load("Utilities/Prefabs/Arrow")) as GameObject;
		Transform arrow = obj.transform;
		arrow.parent = mAnimation.transform;
		arrow.localPosition = new Vector3(0, 274, -0.2f);
	}
	
	void LoadStar(int pStar)
	{
		// Star prefabs are named by count, so two stars load Stars/2.
		GameObject obj = Instantiate(Resources.Load("Utilities/Prefabs/Stars/"+pStar)) as GameObject;
		Transform starTransform = obj.transform;
		starTransform.parent = mAnimation.transform;
		starTransform.localPosition = new Vector3(0, 205, -0.2f);
	}
}
