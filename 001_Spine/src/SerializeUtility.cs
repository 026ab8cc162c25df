using System;
using System.IO;

/// <summary>
/// Binary (protobuf) reading and writing of the game's data through the precompiled MySerializer.
/// </summary>
public static class SerializeUtility
{
	private static MySerializer mSerializer = new MySerializer();
	
	/// <summary>
	/// Returns null when the file does not exist; an empty file or bad data throws.
	/// </summary>
	public static object LoadObject(string pPath, Type pType)
	{
		if(!File.Exists(pPath))
			return null;
		byte[] lBytes = File.ReadAllBytes(pPath);
		if(lBytes.Length == 0)
			throw new InvalidDataException("empty file: " + pPath);
		return Deserialize(pType, lBytes);
	}
	
	/// <summary>
	/// A null object writes nothing, so an existing file is kept.
	/// </summary>
	public static void SaveObject(string pPath, object pObject)
	{
		if(pObject == null)
			return;
		File.WriteAllBytes(pPath, Serialize(pObject));
	}
	
	public static object Deserialize(Type pType, byte[] pBytes)
	{
		using(MemoryStream lStream = new MemoryStream(pBytes))
			return mSerializer.Deserialize(lStream, null, pType);
	}
	
	public static byte[] Serialize(object pObject)
	{
		using(MemoryStream lStream = new MemoryStream())
		{
			mSerializer.Serialize(lStream, pObject);
			return lStream.ToArray();
		}
	}
	
	/// <summary>
	/// Bytes as Base64 text, for storing them as a cloud string.
	/// </summary>
	public static string BytesToString(byte[] pBytes)
	{
		return Convert.ToBase64String(pBytes);
	}
	
	/// <summary>
	/// Returns null when the text is not Base64.
	/// </summary>
	public static byte[] StringToBytes(string pText)
	{
		try
		{
			return Convert.FromBase64String(pText);
		}
		catch(Exception)
		{
			return null;
		}
	}
}
