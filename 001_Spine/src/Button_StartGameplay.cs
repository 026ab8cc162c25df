/*
 * Releasing the button starts gameplay at stageToStart, which defaults to 1.
 */
using UnityEngine;

public class Button_StartGameplay : tkButton 
{
    public int stageToStart = 1;
	public override void OnRelase()
	{
		base.OnRelase ();
		
        TowerDefenseGameplay.StartGameplay(stageToStart);

	}
}
