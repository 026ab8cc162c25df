// Stand-in for UnityEngine's Component (engine host): the part of a GameObject, with the message state.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject mGameObject;
		internal bool mAwoken, mStarted, mEnabledState;   // mEnabledState: OnEnable sent, OnDisable not yet

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name
		{
			get { return mGameObject == null ? base.name : mGameObject.name; }
			set { if (mGameObject == null) base.name = value; else mGameObject.name = value; }
		}
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }

		internal virtual bool isEnabled { get { return true; } }

		// Brings the messages up to date with the object's state: Awake at the first activation,
		// then OnEnable/OnDisable as active-and-enabled changes; coroutines stop with the object.
		internal void Refresh()
		{
			if (mDestroyed || mDestroying || mGameObject == null || mGameObject.mIsAsset) return;
			bool active = mGameObject.activeInHierarchy;
			if (active && !mAwoken)
			{
				mAwoken = true;
				EngineLoop.sPendingStart.Add(this);
				EngineLoop.Send(this, "Awake");
				active = !mDestroyed && !mDestroying && mGameObject.activeInHierarchy;
			}
			bool want = active && isEnabled;
			if (want != mEnabledState && mAwoken)
			{
				mEnabledState = want;
				EngineLoop.Send(this, want ? "OnEnable" : "OnDisable");
			}
			if (!active && this is MonoBehaviour mb) mb.StopAllCoroutines();
		}

		#region Components
		public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }
		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return mGameObject.GetComponent(type); }
		public Component[] GetComponents(Type type) { return mGameObject.GetComponents(type); }
		public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }
		public Component GetComponentInChildren(Type type) { return mGameObject.GetComponentInChildren(type); }
		public Component GetComponentInChildren(Type type, bool includeInactive) { return mGameObject.GetComponentInChildren(type, includeInactive); }
		public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return mGameObject.GetComponentInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return mGameObject.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }
		#endregion

		#region Messages
		public void SendMessage(string methodName, SendMessageOptions options) { mGameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { mGameObject.SendMessage(methodName, value, options); }
		#endregion

		#region Unity 4 shortcuts
		public Renderer renderer { get { return mGameObject.renderer; } }
		public Collider collider { get { return mGameObject.collider; } }
		public Animation animation { get { return mGameObject.animation; } }
		public Camera camera { get { return mGameObject.camera; } }
		public Rigidbody rigidbody { get { return mGameObject.rigidbody; } }
		public ParticleSystem particleSystem { get { return mGameObject.particleSystem; } }
		#endregion
	}
}
