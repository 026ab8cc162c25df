/*
 * Protobuf record of one tower upgrade level: hitpoints, deploy limit, coin and cash costs, and
 * upgrade time.
 */
using UnityEngine;
using ProtoBuf;

[ProtoContract]
public struct TowerUpgradeData
{
	[ProtoMember(1)] public float		hitpoints;
	[ProtoMember(2)] public int			deployLimit;
	[ProtoMember(3)] public int			requiredCoins;
	[ProtoMember(4)] public int			requiredCash;
	[ProtoMember(5)] public float		upgradeTime;
}
