// Stand-in for UnityEngine's yield instructions and Coroutine (engine host): what a coroutine may wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float mSeconds;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : 0f; } }
		public int priority { get; set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	// A coroutine waits on it while keepWaiting is true (WWW derives from it).
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour mOwner;
		internal readonly IEnumerator mRoot;
		internal bool mDone;
		readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		int mFrame;             // frame of the last step
		double mResumeTime;     // WaitForSeconds
		object mWait;           // WaitForEndOfFrame, Coroutine, AsyncOperation or CustomYieldInstruction

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			mOwner = owner;
			mRoot = routine;
			mStack.Push(routine);
		}

		internal void Stop() { mDone = true; }

		internal bool IsReady(bool endOfFrame)
		{
			if (mWait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (mWait is Coroutine co) return co.mDone;
			if (mWait is AsyncOperation op) return op.isDone;
			// A custom instruction such as WWW resumes on a later frame, once it stops waiting.
			if (mWait is CustomYieldInstruction cy) return Time.frameCount > mFrame && !cy.keepWaiting;
			return Time.frameCount > mFrame && Time.sTime + 1e-5 >= mResumeTime;
		}

		// Runs the routine up to its next yield; a yielded IEnumerator runs nested.
		internal void Advance()
		{
			mFrame = Time.frameCount;
			mWait = null;
			mResumeTime = 0;
			while (!mDone)
			{
				IEnumerator e = mStack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception x)
				{
					Stop();
					EngineLoop.Report(x);
					return;
				}
				if (mDone) return;
				if (!more)
				{
					mStack.Pop();
					if (mStack.Count > 0) continue;
					Stop();
					// A routine waiting on this one (yield return StartCoroutine(...)) resumes at once.
					foreach (Coroutine co in EngineLoop.sCoroutines.ToArray())
						if (co.mWait == this && !co.mDone) co.Advance();
					return;
				}
				object y = e.Current;
				if (y is CustomYieldInstruction) { mWait = y; return; }
				if (y is IEnumerator nested && !mStack.Contains(nested)) { mStack.Push(nested); continue; }
				if (y is Coroutine c && c.mDone) continue;
				if (y is WaitForSeconds w) mResumeTime = Time.sTime + w.mSeconds;
				else if (y is WaitForEndOfFrame || y is Coroutine || y is AsyncOperation) mWait = y;
				return;
			}
		}
	}
}
