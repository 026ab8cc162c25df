/*
 * Protobuf record of one wallet level: cash cap, generation time and amount, and experience and
 * food upgrade costs.
 */
using UnityEngine;
using ProtoBuf;

[ProtoContract]
public struct WalletLevel {
	
	[ProtoMember(1)] public int		maxCash;
	[ProtoMember(2)] public float	generationTime;
	[ProtoMember(3)] public int		cashAmount;
	[ProtoMember(4)] public int		upgradeCostExp;
	[ProtoMember(5)] public int		upgradeCostFood;
}
