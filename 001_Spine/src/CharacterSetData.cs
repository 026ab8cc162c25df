/*
 * Protobuf record grouping an array of CharacterData under a string id.
 */
using UnityEngine;
using ProtoBuf;

[ProtoContract]
public struct CharacterSetData
{
	[ProtoMember(1)] public string 				id;
	
	[Viewer(typeof(ObjectArrayViewer2))]
	[ProtoMember(2)] public CharacterData[] 	characters;
}
