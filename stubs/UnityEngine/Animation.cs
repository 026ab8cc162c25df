// Stand-in for UnityEngine's legacy Animation: clips are placeholders that play for their length.
// Prefab fields (non-engine): "clips" (names; the first is the default clip) and optional "lengths"
// (seconds, default 1). The default clip plays when the component is enabled (playAutomatically).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Animation : Behaviour, IEnumerable
	{
		public string[] clips;
		public float[] lengths;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		AnimationClip mClip;
		[NonSerialized] List<AnimationState> mStates;
		[NonSerialized] Queue<string> mQueue;

		List<AnimationState> States { get { Build(); return mStates; } }
		/// <summary>Makes the states from clips/lengths on first use (a copy makes its own).</summary>
		void Build()
		{
			if (mStates != null) return;
			mStates = new List<AnimationState>();
			mQueue = new Queue<string>();
			for (int i = 0; clips != null && i < clips.Length; i++)
			{
				var c = new AnimationClip { name = clips[i], length = lengths != null && i < lengths.Length ? lengths[i] : 1 };
				mStates.Add(new AnimationState(c, clips[i], wrapMode));
				if (i == 0 && mClip == null) mClip = c;
			}
		}

		public AnimationClip clip { get { Build(); return mClip; } set { mClip = value; } }
		public AnimationState this[string name] => States.FirstOrDefault(s => s.name == name);
		public bool isPlaying => States.Any(s => s.enabled);
		public bool IsPlaying(string name) => this[name]?.enabled == true;
		public void AddClip(AnimationClip clip, string newName)
		{
			States.RemoveAll(s => s.name == newName);
			States.Add(new AnimationState(clip, newName, wrapMode));
		}
		public IEnumerator GetEnumerator() => States.ToList().GetEnumerator();

		public bool Play(PlayMode mode = PlayMode.StopSameLayer) => clip != null && (this[clip.name] != null || AddState(clip)) && Play(clip.name, mode);
		bool AddState(AnimationClip pClip) { AddClip(pClip, pClip.name); return true; }
		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState state = this[animation];
			if (state == null) return false;
			foreach (AnimationState s in States) if (s != state) { s.enabled = false; s.time = 0; }
			state.enabled = true; state.time = 0;
			return true;
		}
		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) { Play(animation, mode); }
		/// <summary>Plays now, or after every playing clip has ended (CompleteOthers).</summary>
		public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
		{
			if (queue == QueueMode.PlayNow || !isPlaying) Play(animation, mode);
			else mQueue.Enqueue(animation);
			return this[animation];
		}
		public AnimationState CrossFadeQueued(string animation, float fadeLength = 0.3f, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer) => PlayQueued(animation, queue, mode);
		public void Stop() { Build(); mQueue.Clear(); foreach (AnimationState s in States) { s.enabled = false; s.time = 0; } }

		private void OnEnable()
		{
			if (playAutomatically) Play();
		}

		/// <summary>Advances the playing clips by the frame time; a clip that is not looped stops at its end.</summary>
		private void Update()
		{
			foreach (AnimationState s in States)
			{
				if (!s.enabled) continue;
				s.time += Time.deltaTime * s.speed;
				if (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong) continue;
				if (s.time >= s.length && s.wrapMode != WrapMode.ClampForever) { s.enabled = false; s.time = 0; }
			}
			if (!isPlaying && mQueue.Count > 0) Play(mQueue.Dequeue());
		}
	}
}
