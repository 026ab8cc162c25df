/*
 * Protobuf records listing the characters to spawn, in four separate arrays of spawn entries that
 * ObjectArrayViewer2 shows in the inspector; each entry gives a character id, spawn counts, start
 * and end rates and a limit.
 */
using UnityEngine;
using ProtoBuf;

[ProtoContract]
public struct AIData
{
	/// <summary>
	/// Protobuf encodes each field by its ProtoMember number, so changing or reusing a number
	/// breaks data already serialized.
	/// </summary>
	[ProtoMember(1)] public string				id;
	[ProtoMember(2)] public string				description;
	
	[Viewer(typeof(ObjectArrayViewer2))]
	[ProtoMember(3)] public AISpawnData[]		preparationAI;
	
	[Viewer(typeof(ObjectArrayViewer2))]
	[ProtoMember(4)] public AISpawnData[]		earlyAI;
	
	[Viewer(typeof(ObjectArrayViewer2))]
	[ProtoMember(5)] public AISpawnData[]		midAI;
	
	[Viewer(typeof(ObjectArrayViewer2))]
	[ProtoMember(6)] public AISpawnData[]		criticalAI;
}

[ProtoContract]
public struct AISpawnData
{
	[ProtoMember(1)] public string 		characterID;
	[ProtoMember(2)] public int			minSpawn;
	[ProtoMember(3)] public int			maxSpawn;
	[ProtoMember(4)] public float		startRate;
	[ProtoMember(5)] public float		endRate;
	[ProtoMember(6)] public int			spawnLimit;
}
