// Stand-in for Unity (UnityEngine): coroutines (YieldInstruction, WaitForSeconds, Coroutine, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// isDone is true from the start here; in Unity it stays false until the operation
		/// finishes.
		/// </summary>
		internal AsyncOperation() { isDone = true; }
	}

	// Runs at once to its first yield; then resumes each frame after Update once what it waits for is over.
	public sealed class Coroutine : YieldInstruction
	{
		static List<Coroutine> sAll = new List<Coroutine>();
		MonoBehaviour mOwner;
		IEnumerator mRoutine;
		object mWait;
		double mDue;
		int mFrame;
		bool mDone;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { mOwner = owner, mRoutine = routine };
			sAll.Add(co);
			co.Step();
			return co;
		}

		bool Alive { get { return mOwner != null && mOwner.gameObject.activeInHierarchy; } }

		bool Ready
		{
			get {
				if (mWait is WaitForSeconds) return Time.sTime + 1e-5 >= mDue;
				if (mWait is Coroutine) return ((Coroutine)mWait).mDone;
				if (mWait is AsyncOperation) return ((AsyncOperation)mWait).isDone;
				return true;
			}
		}

		void Step()
		{
			mFrame = Time.frameCount;
			bool more = false;
			try { more = mRoutine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e.ToString()); }
			if (!more || mOwner == null) { End(); return; }
			mWait = mRoutine.Current;
			if (mWait is WaitForSeconds) mDue = Time.sTime + ((WaitForSeconds)mWait).mSeconds;
			else if (mWait is IEnumerator) mWait = Start(mOwner, (IEnumerator)mWait);
		}

		// Ends this coroutine; those waiting for it go on at once.
		void End()
		{
			if (mDone) return;
			mDone = true;
			sAll.Remove(this);
			foreach (Coroutine co in sAll.ToArray())
				if (co.mWait == this && !co.mDone && co.Alive) co.Step();
		}

		internal static void Pass()
		{
			foreach (Coroutine co in sAll.ToArray()) {
				if (co.mDone) continue;
				if (!co.Alive) co.End();
				else if (co.mFrame != Time.frameCount && co.Ready) co.Step();
			}
		}

		internal static void StopOwnedBy(GameObject g)
		{
			foreach (Coroutine co in sAll.ToArray())
				if (ReferenceEquals(co.mOwner.mGameObject, g)) co.End();
		}

		internal static void Clear() { sAll.Clear(); }
	}
}
