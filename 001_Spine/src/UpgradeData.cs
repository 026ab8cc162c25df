/*
 * Protobuf record of an upgrade's experience and cash requirements and a float value.
 */
using ProtoBuf;

[ProtoContract]
public struct UpgradeData
{
	[ProtoMember(1)] public int			expRequired;
	[ProtoMember(2)] public int			cashRequired;
	[ProtoMember(3)] public float		value;
}
