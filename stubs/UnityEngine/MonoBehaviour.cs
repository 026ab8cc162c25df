// Stand-in for UnityEngine's MonoBehaviour (engine host): script component with coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Coroutines and invokes live in EngineLoop's shared lists, and StopCoroutine,
	/// StopAllCoroutines and CancelInvoke pick out this script's entries by reference.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout = true;

		#region Coroutines
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			if (!mGameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine);
			EngineLoop.sCoroutines.Add(co);
			co.Advance();
			return co;
		}

		// As the engine does, stopping by name only stops coroutines started by name (none are here).
		public void StopCoroutine(string methodName) { }
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in EngineLoop.sCoroutines.ToArray()) if (ReferenceEquals(co.mOwner, this) && co.mRoot == routine) co.Stop();
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine co in EngineLoop.sCoroutines.ToArray()) if (ReferenceEquals(co.mOwner, this)) co.Stop();
		}
		#endregion

		#region Invoke
		public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { CancelInvoke(null); }
		public void CancelInvoke(string methodName)
		{
			foreach (EngineLoop.Invocation i in EngineLoop.sInvokes)
				if (ReferenceEquals(i.target, this) && (methodName == null || i.method == methodName)) i.cancelled = true;
		}
		#endregion
	}
}
