// Stand-in for UnityEngine's Resources (engine host): loads the repo's Resources/ folder (env GAME_RESOURCES).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Resources
	{
		static string sRoot;
		static bool sRootFound;
		static readonly Dictionary<string, Object> sCache = new Dictionary<string, Object>();

		/// <summary>The Resources folder: env GAME_RESOURCES, else the first folder up from the program, the
		/// current directory or this source file's build place that holds both Resources/ and 001_Spine/.</summary>
		internal static string root
		{
			get
			{
				if (sRootFound) return sRoot;
				sRootFound = true;
				sRoot = Environment.GetEnvironmentVariable("GAME_RESOURCES");
				if (!string.IsNullOrEmpty(sRoot)) return sRoot;
				sRoot = null;
				foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory(), SourceDir() })
					for (DirectoryInfo d = new DirectoryInfo(start); d != null && sRoot == null; d = d.Parent)
						if (Directory.Exists(Path.Combine(d.FullName, "Resources")) && Directory.Exists(Path.Combine(d.FullName, "001_Spine")))
							sRoot = Path.Combine(d.FullName, "Resources");
				return sRoot;
			}
		}

		public static Object Load(string path) { return Load(path, null); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		// A prefab (<path>.prefab.json) for GameObjects, a TextAsset (.bytes/.txt), else a blank
		// placeholder of an art type; null for a missing prefab or text.
		public static Object Load(string path, Type type)
		{
			bool any = type == null || type == typeof(Object);
			string file = root == null ? null : Path.Combine(root, path);
			if (any || type == typeof(GameObject))
			{
				GameObject prefab = Cached("prefab:" + path, () => file != null && File.Exists(file + ".prefab.json") ? PrefabLoader.Load(file + ".prefab.json", Leaf(path)) : null) as GameObject;
				if (prefab != null || !any) return prefab;
			}
			if (any || type == typeof(TextAsset))
			{
				foreach (string ext in new[] { ".bytes", ".txt" })
					if (file != null && File.Exists(file + ext)) return new TextAsset(Leaf(path), File.ReadAllBytes(file + ext));
				return null;
			}
			return Cached(type.FullName + ":" + path, () => Placeholder(type, Leaf(path)));
		}

		static Object Cached(string key, Func<Object> make)
		{
			if (!sCache.TryGetValue(key, out Object o) || !o)
			{
				o = make();
				if (o != null) sCache[key] = o;
			}
			return o;
		}

		static Object Placeholder(Type type, string name)
		{
			try
			{
				Object o = (Object)Activator.CreateInstance(type, true);
				o.name = name;
				return o;
			}
			catch (Exception) { return null; }
		}

		static string SourceDir([CallerFilePath] string file = "") { return Path.GetDirectoryName(file); }
		static string Leaf(string path) { return path.Substring(path.LastIndexOf('/') + 1); }

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

		internal static void Reset()
		{
			sCache.Clear();
			sRootFound = false;
		}
	}
}
