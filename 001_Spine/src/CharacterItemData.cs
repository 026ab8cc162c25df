using UnityEngine;
using ProtoBuf;

/// <summary>
/// One character in the player's inventory: its type, level and EXP, and the deploy button it is
/// equipped on (1-based, 0 when not equipped).
/// </summary>
[ProtoContract]
public struct CharacterItemData
{
	[ProtoMember(1)] public string		characterType;
	[ProtoMember(2)] public float		exp;
	[ProtoMember(3)] public int			level;
	[ProtoMember(4)] public int			deployButtonID;
	
	public CharacterItemData(string pType, int pLevel, float pExp = 0)
	{
		characterType = pType;
		level = pLevel;
		exp = pExp;
		deployButtonID = 0;
	}
	
	/// <summary>
	/// EXP needed for the next level: the character's baseExperience for each level, e.g. 100 at
	/// level 0 and 200 at level 1.
	/// </summary>
	public float maxExp
	{
		get { return GetCharacterData().baseExperience * (level + 1) * Constant.fusionExpLvl1; }
	}
	
	/// <summary>
	/// Overflowing EXP raises the level, up to the character's last upgrade level.
	/// </summary>
	public void AddEXP(float pExp)
	{
		exp += pExp;
		while(!IsMaxLevel() && exp >= maxExp)
		{
			exp -= maxExp;
			level++;
		}
		if(IsMaxLevel())
			exp = Mathf.Min(exp, maxExp);
	}
	
	public bool IsMaxLevel()
	{
		return level >= GetCharacterData().GetMaxUpgradeLevel();
	}
	
	/// <summary>
	/// One star per level, at most 3; a 3-star character is evolved.
	/// </summary>
	public int GetStars()
	{
		return Mathf.Min(level + 1, 3);
	}
	
	public bool IsEvolved()
	{
		return GetStars() >= 3;
	}
	
	public Texture GetAvatar()
	{
		return CharacterData.GetAvatarTexture(characterType, IsEvolved());
	}
	
	public CharacterData GetCharacterData()
	{
		return PlayerData.defaultData.GetCharacterData(characterType, Constant.protagonistType);
	}
}
