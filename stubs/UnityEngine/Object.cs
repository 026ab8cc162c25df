// Stand-in for UnityEngine's Object (engine host): names, fake-null, Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// A destroyed object compares equal to null, as in Unity, and Instantiate copies a GameObject
	/// tree component by component before refreshing it once, but the copy differs from Unity's in
	/// which fields it carries and in how it copies assets.
	/// </summary>
	public class Object
	{
		static int sNextId;
		int mId = ++sNextId;
		string mName = string.Empty;
		internal bool mDestroyed, mDestroying;

		public virtual string name { get { return mName; } set { mName = value; } }
		public int GetInstanceID() { return mId; }
		/// <summary>
		/// Unity writes the full type name here, as in Cube (UnityEngine.GameObject), while this
		/// stub writes only the short name, giving Cube (GameObject).
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override int GetHashCode() { return mId; }
		public override bool Equals(object o) { return (o == null || o is Object) && this == (Object)o; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.mDestroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		#region Destroy
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj)) EngineLoop.QueueDestroy(obj, t);
		}
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			if (!IsNull(g)) g.transform.root.gameObject.mDontDestroy = true;
		}
		#endregion

		#region Find
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in EngineLoop.FindActive(type)) return o;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		/// <summary>An array of the asked type, so `as Collider[]` works as in the engine.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>(EngineLoop.FindActive(type));
			Object[] array = (Object[])Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
			found.CopyTo(array);
			return array;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in EngineLoop.FindActive(typeof(T))) list.Add((T)o);
			return list.ToArray();
		}
		#endregion

		#region Instantiate
		public static Object Instantiate(Object original) { return Clone(original, false, default(Vector3), default(Quaternion)); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }

		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				// An object outside any hierarchy is copied shallowly, so a copied Material keeps
				// the same colour and texture maps as its source and a SetColor on either shows in
				// both, whereas Unity's copy is independent.
				Object copy = (Object)original.MemberwiseClone();
				copy.mId = ++sNextId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<Component> comps = new List<Component>();
			GameObject root;
			GameObject.sSuspend++;
			try
			{
				root = CloneTree(src, null, map, comps);
				foreach (Component c in comps) CopyFields(c, (Component)map[c], map);
			}
			finally { GameObject.sSuspend--; }
			root.name = src.name + "(Clone)";
			root.transform.localPosition = place ? position : src.transform.position;
			root.transform.localRotation = place ? rotation : src.transform.rotation;
			EngineLoop.RefreshTree(root);
			return original is Component ? (Object)map[original] : root;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> comps)
		{
			GameObject g = new GameObject(src.name);
			g.mActiveSelf = src.mActiveSelf;
			g.tag = src.tag;
			g.layer = src.layer;
			Transform t = g.transform, st = src.transform;
			t.AttachTo(parent);
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			map[src] = g;
			map[st] = t;
			foreach (Component c in src.mComponents.ToArray())
			{
				if (c is Transform) continue;
				map[c] = g.AddComponent(c.GetType());
				comps.Add(c);
			}
			foreach (Transform child in st) CloneTree(child.gameObject, t, map, comps);
			return g;
		}

		static readonly Type[] sCoreTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };
		static readonly object sKeep = new object();

		// Every instance field is copied; references into the copied hierarchy are remapped,
		// arrays and lists are copied element-wise, delegates and other collections keep the copy's own value.
		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			if (src is Behaviour b) ((Behaviour)dst).mEnabled = b.mEnabled;
			for (Type t = src.GetType(); t != null && Array.IndexOf(sCoreTypes, t) < 0; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields without SerializeField are copied too, whereas Unity's
					// Instantiate carries over only serialized fields, so private runtime state
					// reaches the copy here.
					if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					object v = CopyValue(f.GetValue(src), map);
					if (v != sKeep) f.SetValue(dst, v);
				}
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object) return map.TryGetValue(v, out object m) ? m : v;
			if (v is Delegate) return sKeep;
			if (v is Array a)
			{
				Array copy = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyElement(a.GetValue(i), map), i);
				return copy;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) list.Add(CopyElement(e, map));
				return list;
			}
			if (v is IEnumerable && t.Namespace != null && t.Namespace.StartsWith("System")) return sKeep;
			// A [Serializable] class of the game is copied too, its references remapped, as the engine does.
			if (t.IsSerializable && (t.Namespace == null || !t.Namespace.StartsWith("System")))
			{
				object c = sMemberwiseClone.Invoke(v, null);
				for (; t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(c, CopyElement(f.GetValue(v), map));
				return c;
			}
			return v;
		}

		static readonly MethodInfo sMemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static object CopyElement(object e, Dictionary<object, object> map)
		{
			object v = CopyValue(e, map);
			return v == sKeep ? e : v;
		}
		#endregion
	}
}
