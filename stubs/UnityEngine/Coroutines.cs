// Stand-in for the Unity engine's coroutine types: what a coroutine may yield and the handle
// StartCoroutine gives back. The host's frame resumes them.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal bool done;
		object waitFor;
		double resumeAt;
		int yieldFrame, endOfFrame = -1;

		internal bool Ready(bool endOfFramePhase)
		{
			if (done) return false;
			if (endOfFrame >= 0) return endOfFramePhase && Host.frameCount >= endOfFrame;
			if (endOfFramePhase || Host.frameCount <= yieldFrame) return false;
			if (waitFor is AsyncOperation op) return op.isDone;
			return Host.time + 1e-6 >= resumeAt;
		}

		// Runs the routine up to its next yield and records what it waits for.
		internal void Step()
		{
			waitFor = null;
			resumeAt = 0;
			endOfFrame = -1;
			yieldFrame = Host.frameCount;
			bool more;
			try { more = routine.MoveNext(); }
			catch (System.Exception e) { Host.Report(e); more = false; }
			if (!more) { done = true; return; }
			object current = routine.Current;
			if (current is WaitForSeconds wait) resumeAt = Host.time + wait.m_Seconds;
			else if (current is WaitForEndOfFrame) endOfFrame = Host.inFrame && !Host.inEndOfFrame ? Host.frameCount : Host.frameCount + 1;
			else waitFor = current;
		}
	}
}
