using ProtoBuf;

/// <summary>
/// The texts of one language.
/// </summary>
[ProtoContract]
public struct TranslationData
{
	[ProtoMember(1)] public string			language;
	[ProtoMember(2)] public string[]		translations;
}
