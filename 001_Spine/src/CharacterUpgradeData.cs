/*
 * Protobuf record of one character's upgrade count and unlocked flag.
 */
using UnityEngine;
using ProtoBuf;

[ProtoContract]
public struct CharacterUpgradeData
{
	[ProtoMember(1)] public string			characterID;
	[ProtoMember(2)] public int				upgradeCount;
	[ProtoMember(3)] public bool			isUnLocked;
}
