// Stand-in for UnityEngine's GameObject (engine host): components, activation, Find, messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// The tag and layer setters store any value as given, whereas Unity throws for a tag not
	/// defined in the project and logs an error for a layer outside 0 to 31.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal static int sSuspend;       // > 0 while Instantiate builds a copy: no messages yet
		internal static bool sAssetMode;    // objects made now are assets (prefab loader)
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true, mIsAsset, mDontDestroy;
		readonly Transform mTransform;

		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			mIsAsset = sAssetMode;
			mTransform = new Transform();
			mTransform.mGameObject = this;
			mComponents.Add(mTransform);
			if (!mIsAsset) EngineLoop.Register(this, mTransform);
			foreach (Type t in components) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return mTransform; } }

		#region Activation
		public bool activeSelf { get { return mActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return mActiveSelf && !mIsAsset && (mTransform.mParent == null || mTransform.mParent.mGameObject.activeInHierarchy); }
		}
		public void SetActive(bool value)
		{
			if (mActiveSelf == value) return;
			bool was = activeInHierarchy;
			mActiveSelf = value;
			if (was != activeInHierarchy) EngineLoop.RefreshTree(this);
		}
		#endregion

		#region Components
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
			{
				Debug.LogError("AddComponent: " + componentType + " is not a component type");
				return null;
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.mGameObject = this;
			mComponents.Add(c);
			if (!mIsAsset)
			{
				EngineLoop.sComponents.Add(c);
				if (sSuspend == 0) c.Refresh();
			}
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in mComponents) if (c.GetType().Name == type || c.GetType().FullName == type) return c;
			return null;
		}
		public Component[] GetComponents(Type type) { return Collect<Component>(type, false, false); }
		public T[] GetComponents<T>() { return Collect<T>(typeof(T), false, false); }

		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			Component[] all = Collect<Component>(type, true, includeInactive);
			return all.Length > 0 ? all[0] : null;
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return Collect<Component>(type, true, includeInactive); }
		public T[] GetComponentsInChildren<T>() { return Collect<T>(typeof(T), true, false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(typeof(T), true, includeInactive); }

		T[] Collect<T>(Type type, bool children, bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(type, children, includeInactive, list);
			return list.ToArray();
		}
		void Collect<T>(Type type, bool children, bool includeInactive, List<T> list)
		{
			if (children && !includeInactive && !activeInHierarchy && !mIsAsset) return;
			foreach (Component c in mComponents) if (type.IsInstanceOfType(c)) list.Add((T)(object)c);
			if (children) foreach (Transform t in mTransform.mChildren) t.mGameObject.Collect(type, true, includeInactive, list);
		}
		#endregion

		#region Messages
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			if (activeInHierarchy)
				foreach (Component c in mComponents.ToArray())
					if (c && EngineLoop.Send(c, methodName, value)) any = true;
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		#endregion

		#region Find
		public static GameObject Find(string name) { return EngineLoop.FindGameObject(name); }
		#endregion

		#region Unity 4 shortcuts
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		#endregion
	}
}
