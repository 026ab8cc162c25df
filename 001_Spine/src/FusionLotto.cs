/*
 * Static lotto draw and fusion EXP rule: Fuse adds 85% of the materials' summed maxExp to the
 * target, e.g. maxExp 100 and 60 give 136.
 */
using UnityEngine;

public class FusionLotto 
{
	public static LottoData lottoData = new LottoData(5.0f);
	
	public FusionLotto () {  }
	
	public static CharacterItemData Lotto()
	{
		return lottoData.GetRandomData();
	}
	
	public static CharacterItemData Fuse(CharacterItemData pTarget, CharacterItemData[] pMaterials)
	{
		float exp = 0.0f;
		
		foreach(CharacterItemData material in pMaterials)
		{
			exp += material.maxExp;
		}
		
		exp = exp * 0.85f;
		
		pTarget.AddEXP(exp);
		
		return pTarget;
	}
}
