// Stand-in for Boomlagoon JSON's JSONObject, handing on to System.Text.Json.
using System;
using System.Text.Json.Nodes;

namespace Boomlagoon.JSON
{
	public class JSONObject
	{
		private JsonObject mNode;

		/// <summary>Null when the text is not a JSON object.</summary>
		public static JSONObject Parse(string pText)
		{
			try
			{
				var node = JsonNode.Parse(pText) as JsonObject;
				return node == null ? null : new JSONObject { mNode = node };
			}
			catch(Exception)
			{
				return null;
			}
		}

		/// <summary>Null when the key is missing or not a string.</summary>
		public string GetString(string pKey)
		{
			var value = mNode[pKey] as JsonValue;
			string text;
			return value != null && value.TryGetValue(out text) ? text : null;
		}

		/// <summary>NaN when the key is missing or not a number.</summary>
		public double GetNumber(string pKey)
		{
			var value = mNode[pKey] as JsonValue;
			double number;
			return value != null && value.TryGetValue(out number) ? number : double.NaN;
		}

		public void Clear()
		{
			mNode.Clear();
		}
	}
}
