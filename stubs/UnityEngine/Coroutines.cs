// Stand-in for the Unity engine API, written for this project: what a coroutine may yield.
// EngineHost advances the coroutines once a frame, after Update.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator root;
		internal readonly List<IEnumerator> stack = new List<IEnumerator>();
		internal bool done;

		// What the routine waits for since its last yield.
		internal int waitFrame;
		internal double waitTime = -1;
		internal Coroutine waitOn;

		internal Coroutine()
		{
		}
	}

	// Game time.
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	// Yielded as a nested routine: it is asked each frame whether to keep waiting.
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public virtual void Reset()
		{
		}
	}

	// Unscaled time: the frame loop's real-time clock (Time.realtimeSinceStartup).
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		double waitUntil = -1;

		public WaitForSecondsRealtime(float time)
		{
			waitTime = time;
		}

		public float waitTime { get; set; }

		public override bool keepWaiting
		{
			get
			{
				if (waitUntil < 0)
				{
					waitUntil = Time.realD + waitTime;
				}
				if (Time.realD + 1e-6 < waitUntil)
				{
					return true;
				}
				waitUntil = -1;
				return false;
			}
		}
	}
}
