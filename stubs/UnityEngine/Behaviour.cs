// Stand-in for UnityEngine's Behaviour (engine host): a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				if (mGameObject != null && GameObject.sSuspend == 0) Refresh();
			}
		}
		public bool isActiveAndEnabled { get { return mEnabled && mGameObject.activeInHierarchy; } }
		internal override bool isEnabled { get { return mEnabled; } }
	}
}
