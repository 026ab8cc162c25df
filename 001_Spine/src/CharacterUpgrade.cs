using ProtoBuf;

/// <summary>
/// Character stats and costs for one upgrade level; CharacterData.GetUpgradeData copies the stats
/// over the base values.
/// </summary>
[ProtoContract]
public struct CharacterUpgrade
{
	[ProtoMember(1)] public int			requiredExperience;
	[ProtoMember(2)] public int			requiredCash;
	[ProtoMember(3)] public int			baseDeployValue;
	[ProtoMember(4)] public int			baseAttack;
	[ProtoMember(5)] public float		baseHitpoints;
	[ProtoMember(6)] public float		basedAttackSpeed;
	[ProtoMember(7)] public float		baseMovementSpeed;
	[ProtoMember(8)] public float		generationRate;
	[ProtoMember(9)] public float		baseAttackRange;
	[ProtoMember(10)] public float		baseAttackDelay;
}
