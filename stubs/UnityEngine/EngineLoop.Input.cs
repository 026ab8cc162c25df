// Stand-in engine driver, input part (not an engine API): queued touches (with mouse emulation), axes,
// IMGUI clicks, keys and typing, screen size and PlayerPrefs reload, for the start program and tests.
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class EngineLoop
	{
		/// <summary>One entry a frame: the touch that frame shows.</summary>
		static readonly Queue<Touch> mTouchQueue = new Queue<Touch>();
		static Vector2 mLastTouch;
		static bool mFingerDown;
		static readonly List<string> mClicks = new List<string>(), mFrameClicks = new List<string>();
		static readonly List<KeyValuePair<string, string>> mTyping = new List<KeyValuePair<string, string>>(), mFrameTyping = new List<KeyValuePair<string, string>>();
		static KeyCode mKey;
		static readonly List<string> mGuiTexts = new List<string>();

		/// <summary>Queues one touch (finger 0) for the next frame that has no touch queued yet.
		/// Between Began and Ended, frames with nothing queued show a Stationary touch.</summary>
		public static void Touch(Vector2 pScreenPos, TouchPhase pPhase) { mTouchQueue.Enqueue(new Touch { position = pScreenPos, phase = pPhase, tapCount = 1 }); }
		/// <summary>Began on one frame, Ended on the next.</summary>
		public static void Tap(Vector2 pScreenPos) { Touch(pScreenPos, TouchPhase.Began); Touch(pScreenPos, TouchPhase.Ended); }
		/// <summary>Began at pFrom, pFrames Moved steps ending at pTo, then Ended at pTo, one frame each.</summary>
		public static void Drag(Vector2 pFrom, Vector2 pTo, int pFrames)
		{
			Touch(pFrom, TouchPhase.Began);
			for (int i = 1; i <= pFrames; i++) Touch(Vector2.Lerp(pFrom, pTo, i / (float)pFrames), TouchPhase.Moved);
			Touch(pTo, TouchPhase.Ended);
		}
		/// <summary>Input.GetAxis(pName) returns pValue until changed or Reset.</summary>
		public static void SetAxis(string pName, float pValue) { Input.mAxes[pName] = pValue; }
		/// <summary>The next frame's IMGUI event (Event.current) is a KeyDown of pKey.</summary>
		public static void PressKey(KeyCode pKey) { mKey = pKey; }
		/// <summary>A GUI/GUILayout Button or Toggle with this label is clicked during the next frame (once).</summary>
		public static void ClickButton(string pLabel) { mClicks.Add(pLabel); }
		/// <summary>During the next frame, the first TextField/TextArea showing pText returns pNewText (the event is then Used).</summary>
		public static void TypeText(string pText, string pNewText) { mTyping.Add(new KeyValuePair<string, string>(pText, pNewText)); }
		/// <summary>Texts of the labels, buttons and fields drawn by IMGUI in the last frame.</summary>
		public static IReadOnlyList<string> guiTexts => mGuiTexts;
		public static void SetScreenSize(int pWidth, int pHeight) { Screen.SetSize(pWidth, pHeight); }
		/// <summary>Makes PlayerPrefs read its file again (after Application.persistentDataPath changes).</summary>
		public static void ReloadPlayerPrefs() { PlayerPrefs.Reload(); }

		internal static void DrawGui(string pText) { mGuiTexts.Add(pText); }
		internal static bool GuiClick(string pLabel) { DrawGui(pLabel); return mFrameClicks.Remove(pLabel); }
		internal static string GuiText(string pText)
		{
			DrawGui(pText);
			int i = mFrameTyping.FindIndex(p => p.Key == pText);
			if (i < 0) return pText;
			string s = mFrameTyping[i].Value;
			mFrameTyping.RemoveAt(i);
			Event.current.Use();
			return s;
		}

		static partial void ResetInput()
		{
			mTouchQueue.Clear(); mClicks.Clear(); mFrameClicks.Clear(); mTyping.Clear(); mFrameTyping.Clear(); mGuiTexts.Clear();
			mKey = KeyCode.None; mLastTouch = Vector2.zero;
			ClearFrameInput();
			mFingerDown = false;
			Input.mAxes.Clear();
			Input.mousePosition = Vector3.zero;
			Event.current = new Event();
			PlayerPrefs.Reload();
		}

		static partial void BeginFrameInput()
		{
			ClearFrameInput();
			// A finger that is down with nothing queued stays Stationary where it was.
			if (mTouchQueue.Count > 0 || mFingerDown)
			{
				Touch t = mTouchQueue.Count > 0 ? mTouchQueue.Dequeue() : new Touch { position = mLastTouch, phase = TouchPhase.Stationary, tapCount = 1 };
				t.deltaPosition = t.phase == TouchPhase.Began ? Vector2.zero : t.position - mLastTouch;
				t.deltaTime = Time.deltaTime;
				mLastTouch = t.position;
				Input.mTouches = new[] { t };
				Input.mousePosition = t.position;
				mFingerDown = t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled;
			}
			mFrameClicks.AddRange(mClicks); mClicks.Clear();
			mFrameTyping.AddRange(mTyping); mTyping.Clear();
			Event.current = new Event { type = mKey != KeyCode.None ? EventType.KeyDown : EventType.Repaint, keyCode = mKey };
			mKey = KeyCode.None;
			mGuiTexts.Clear();
		}

		static partial void EndFrameInput() { ClearFrameInput(); }

		static void ClearFrameInput()
		{
			Input.mTouches = new Touch[0];
			mFrameClicks.Clear(); mFrameTyping.Clear();
		}
	}
}
