// Part of the Resources stand-in (engine host): builds an asset GameObject from a <path>.prefab.json file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Load parses the JSON tree and builds every object with the asset flag on, so none is
	/// registered with EngineLoop, and restores the flag even on failure. Fields are set only after
	/// the whole tree exists, so a reference by path to a later sibling or child still resolves.
	/// Values are converted by target type: enums by name or number, engine objects by child path
	/// or else Resources path, float arrays through a constructor with that many float parameters,
	/// other classes member by member. Component types are found by full or short name and cached,
	/// misses included.
	/// </summary>
	internal static class PrefabLoader
	{
		static readonly Dictionary<string, Type> sTypes = new Dictionary<string, Type>();
		const BindingFlags kMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// {"name","active","layer","tag","position","scale","euler","components":[{"type","fields"}],"children":[...]}
		internal static GameObject Load(string file, string name)
		{
			using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
			bool was = GameObject.sAssetMode;
			GameObject.sAssetMode = true;
			try
			{
				List<KeyValuePair<Component, JsonElement>> fields = new List<KeyValuePair<Component, JsonElement>>();
				GameObject root = Build(doc.RootElement, null, name, fields);
				foreach (KeyValuePair<Component, JsonElement> f in fields) SetMembers(f.Key, f.Value, root);
				return root;
			}
			finally { GameObject.sAssetMode = was; }
		}

		static GameObject Build(JsonElement e, Transform parent, string name, List<KeyValuePair<Component, JsonElement>> fields)
		{
			GameObject g = new GameObject(e.TryGetProperty("name", out JsonElement n) ? n.GetString() : name);
			Transform t = g.transform;
			t.AttachTo(parent);
			if (e.TryGetProperty("active", out JsonElement a)) g.mActiveSelf = a.GetBoolean();
			if (e.TryGetProperty("layer", out JsonElement l)) g.layer = l.GetInt32();
			if (e.TryGetProperty("tag", out JsonElement tag)) g.tag = tag.GetString();
			if (e.TryGetProperty("position", out JsonElement p)) t.localPosition = (Vector3)Convert(p, typeof(Vector3), g);
			if (e.TryGetProperty("scale", out JsonElement s)) t.localScale = (Vector3)Convert(s, typeof(Vector3), g);
			if (e.TryGetProperty("euler", out JsonElement r)) t.localEulerAngles = (Vector3)Convert(r, typeof(Vector3), g);
			if (e.TryGetProperty("components", out JsonElement comps))
				foreach (JsonElement c in comps.EnumerateArray())
				{
					string typeName = c.GetProperty("type").GetString();
					Type type = FindType(typeName);
					if (type == null) { Debug.LogError("Prefab " + name + ": no component type " + typeName); continue; }
					Component comp = type == typeof(Transform) ? t : g.AddComponent(type);
					if (c.TryGetProperty("fields", out JsonElement f)) fields.Add(new KeyValuePair<Component, JsonElement>(comp, f));
				}
			if (e.TryGetProperty("children", out JsonElement children))
				foreach (JsonElement c in children.EnumerateArray()) Build(c, t, "GameObject", fields);
			return g;
		}

		// Fields (any access, inherited) or else settable properties, by name.
		static void SetMembers(object target, JsonElement members, GameObject root)
		{
			foreach (JsonProperty m in members.EnumerateObject())
			{
				FieldInfo f = null;
				PropertyInfo p = null;
				for (Type t = target.GetType(); t != null && f == null && p == null; t = t.BaseType)
				{
					f = t.GetField(m.Name, kMembers | BindingFlags.DeclaredOnly);
					PropertyInfo pi = f == null ? t.GetProperty(m.Name, kMembers | BindingFlags.DeclaredOnly) : null;
					if (pi != null && pi.CanWrite) p = pi;
				}
				try
				{
					if (f != null) f.SetValue(target, Convert(m.Value, f.FieldType, root));
					else if (p != null) p.SetValue(target, Convert(m.Value, p.PropertyType, root));
					else Debug.LogError("Prefab " + root.name + ": no field " + m.Name + " on " + target.GetType().Name);
				}
				catch (Exception x) when (!(x is TargetInvocationException)) { Debug.LogError("Prefab " + root.name + ": field " + m.Name + ": " + x.Message); }
			}
		}

		static object Convert(JsonElement e, Type t, GameObject root)
		{
			if (e.ValueKind == JsonValueKind.Null) return null;
			if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
			if (t == typeof(bool)) return e.GetBoolean();
			if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString(), true) : Enum.ToObject(t, e.GetInt64());
			if (t.IsPrimitive || t == typeof(decimal)) return System.Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
			if (typeof(Object).IsAssignableFrom(t)) return Reference(e.GetString(), t, root);
			if (t.IsArray)
			{
				Array array = Array.CreateInstance(t.GetElementType(), e.GetArrayLength());
				int i = 0;
				foreach (JsonElement x in e.EnumerateArray()) array.SetValue(Convert(x, t.GetElementType(), root), i++);
				return array;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (JsonElement x in e.EnumerateArray()) list.Add(Convert(x, t.GetGenericArguments()[0], root));
				return list;
			}
			if (e.ValueKind == JsonValueKind.Array)
			{
				// Vector2/3/4, Color, Rect, Quaternion...: the constructor taking that many floats.
				object[] args = new object[e.GetArrayLength()];
				for (int i = 0; i < args.Length; i++) args[i] = e[i].GetSingle();
				foreach (ConstructorInfo c in t.GetConstructors())
				{
					ParameterInfo[] ps = c.GetParameters();
					if (ps.Length == args.Length && Array.TrueForAll(ps, x => x.ParameterType == typeof(float))) return c.Invoke(args);
				}
				throw new ArgumentException("no " + args.Length + "-float constructor on " + t.Name);
			}
			object o = Activator.CreateInstance(t, true);
			SetMembers(o, e, root);
			return o;
		}

		// A child path ("" or "." is the root) for GameObjects and components, else a Resources path.
		static object Reference(string path, Type t, GameObject root)
		{
			Transform found = path == "" || path == "." ? root.transform : root.transform.Find(path);
			if (found != null && t == typeof(GameObject)) return found.gameObject;
			if (found != null && typeof(Component).IsAssignableFrom(t)) return found.GetComponent(t);
			return Resources.Load(path, t);
		}

		internal static Type FindType(string name)
		{
			if (sTypes.TryGetValue(name, out Type found)) return found;
			for (int pass = 0; pass < 2 && found == null; pass++)
			{
				if (pass == 1)
					foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
						foreach (AssemblyName r in a.GetReferencedAssemblies())
							try { Assembly.Load(r); } catch (Exception) { }
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] types;
					try { types = a.GetTypes(); } catch (ReflectionTypeLoadException x) { types = x.Types; }
					foreach (Type t in types)
						if (t != null && (t.FullName == name || t.Name == name) && typeof(Component).IsAssignableFrom(t)) found = t;
				}
			}
			sTypes[name] = found;
			return found;
		}
	}
}
