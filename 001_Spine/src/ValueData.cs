/*
 * Protobuf record of a named, described entry that holds a float, an int and a string value side
 * by side.
 */
using UnityEngine;
using ProtoBuf;

[ProtoContract]
public struct ValueData
{
	[ProtoMember(1)] public string 		name;
	[ProtoMember(2)] public string		description;
	[ProtoMember(3)] public float		fltValue;
	[ProtoMember(4)] public int			intValue;
	[ProtoMember(5)] public string		strValue;
}
