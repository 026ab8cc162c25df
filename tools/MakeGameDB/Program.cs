using System;
using System.IO;
using System.Text.Json;

/// <summary>
/// Builds the shipped game database: reads the JSON source into GameDatabase and writes it with
/// SerializeUtility (MySerializer), then reads the bytes back to check them.
/// Usage: dotnet run --project tools/MakeGameDB [source.json] [target.bytes] (run from the repo root).
/// </summary>
public static class Program
{
	public static int Main(string[] pArgs)
	{
		string lSource = pArgs.Length > 0 ? pArgs[0] : "Resources/Data/gameDB.json";
		string lTarget = pArgs.Length > 1 ? pArgs[1] : "Resources/Data/gameDB.bytes";

		GameDatabase lData = JsonSerializer.Deserialize<GameDatabase>(File.ReadAllText(lSource),
			new JsonSerializerOptions { IncludeFields = true, ReadCommentHandling = JsonCommentHandling.Skip });
		byte[] lBytes = SerializeUtility.Serialize(lData);
		File.WriteAllBytes(lTarget, lBytes);

		// The written bytes must load back and serialize to the same bytes.
		GameDatabase lBack = (GameDatabase) SerializeUtility.Deserialize(typeof (GameDatabase), lBytes);
		bool lSame = SerializeUtility.BytesToString(SerializeUtility.Serialize(lBack)) == SerializeUtility.BytesToString(lBytes);
		Console.WriteLine(lTarget + ": " + lBytes.Length + " bytes, " + lBack.stageList.Length + " stages, "
			+ lBack.charactersSets.Length + " character sets, round trip " + (lSame ? "ok" : "FAILED"));
		return lSame ? 0 : 1;
	}
}
