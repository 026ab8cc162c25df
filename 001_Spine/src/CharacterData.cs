using UnityEngine;
using ProtoBuf;

/// <summary>
/// A character's base stats; upgrades[n-1] holds the stats of level n.
/// </summary>
[ProtoContract]
public struct CharacterData : IData
{
	[ProtoMember(1)] public string				id;
	[ProtoMember(2)] public string				name;
	[ProtoMember(3)] public string				description;
	[ProtoMember(4)] public int					baseDeployValue;
	[ProtoMember(5)] public float				baseAttack;
	[ProtoMember(6)] public float				baseHitpoints;
	[ProtoMember(7)] public float				baseMoveSpeed;
	[ProtoMember(8)] public float				baseAttackSpeed;
	[ProtoMember(9)] public float				refreshRate;
	[ProtoMember(10)] public CharacterUpgrade[]	upgrades;
	[ProtoMember(11)] public float				baseAttackRange;
	[ProtoMember(12)] public int				rank;
	[ProtoMember(13)] public int				baseExperience;
	[ProtoMember(14)] public int				points;
	[ProtoMember(15)] public string				towerSpawner;
	[ProtoMember(16)] public float				gatherRange;
	[ProtoMember(17)] public bool				multipleAttacking;
	[ProtoMember(18)] public string				punchSFX;
	[ProtoMember(19)] public float				attackDelay;
	
	public int GetMaxUpgradeLevel()
	{
		if(upgrades == null)
			return 0;
		return upgrades.Length;
	}
	
	/// <summary>
	/// Level 0 is the base character; level n takes its stats from upgrades[n-1], as TowerData does.
	/// </summary>
	public CharacterData GetUpgradeData(int pLevel)
	{
		if(pLevel > 0)
		{
			// A struct copy, so the stored character data is never changed.
			CharacterData l = this;
			CharacterUpgrade u = upgrades[pLevel - 1];
			l.baseDeployValue = u.baseDeployValue;
			l.baseAttack = u.baseAttack;
			l.baseHitpoints = u.baseHitpoints;
			l.baseAttackSpeed = u.basedAttackSpeed;
			l.baseMoveSpeed = u.baseMovementSpeed;
			l.refreshRate = u.generationRate;
			l.baseAttackRange = u.baseAttackRange;
			l.attackDelay = u.baseAttackDelay;
			return l;
		}
		return this;
	}
	
	/// <summary>
	/// The sprite animations of a character, tk/Animations/&lt;type&gt; with "Evo" for the evolved form.
	/// </summary>
	public static tk2dSpriteAnimation GetAnimationData(string pType, bool pIsEvo)
	{
		return GameUtility.LoadUpdate("tk/Animations/" + pType + (pIsEvo ? "Evo" : string.Empty), typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
	}
	
	public static Texture GetAvatarTexture(string pType, bool pIsEvo)
	{
		return GameUtility.LoadUpdate("Characters/Icon/" + pType + (pIsEvo ? "Evo" : string.Empty), typeof(Texture)) as Texture;
	}
}
