// Stand-in for UnityEngine's MonoBehaviour (engine host): script component with coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout = true;

		public static void print(object message) { Debug.Log(message); }

		#region Coroutines
		public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			EngineLoop.Method m = EngineLoop.FindMethod(GetType(), methodName);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.info.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Begin((IEnumerator)EngineLoop.Call(this, m, value), methodName);
		}

		Coroutine Begin(IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!mGameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine, methodName);
			EngineLoop.sCoroutines.Add(co);
			co.Advance();
			return co;
		}

		// As the engine does, stopping by name only stops coroutines started by name.
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in EngineLoop.sCoroutines.ToArray()) if (ReferenceEquals(co.mOwner, this) && co.mName == methodName) co.Stop();
		}
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in EngineLoop.sCoroutines.ToArray()) if (ReferenceEquals(co.mOwner, this) && co.mRoot == routine) co.Stop();
		}
		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && ReferenceEquals(routine.mOwner, this)) routine.Stop();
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
		public bool IsInvoking() { return IsInvoking(null); }
		public bool IsInvoking(string methodName)
		{
			foreach (EngineLoop.Invocation i in EngineLoop.sInvokes)
				if (ReferenceEquals(i.target, this) && !i.cancelled && (methodName == null || i.method == methodName)) return true;
			return false;
		}
		#endregion
	}
}
