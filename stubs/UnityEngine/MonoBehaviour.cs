// Stand-in for the Unity engine's MonoBehaviour, coroutines and WaitForSeconds: timed calls by name and coroutines run by the loop.
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
		// A negative rate means once.
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Loop.invokes.Add(new Loop.Call { owner = this, method = methodName, due = Loop.now + time, rate = repeatRate, frame = Time.frameCount });
		}
		public void CancelInvoke() { Loop.invokes.RemoveAll(c => c.owner == (object)this); }
		public void CancelInvoke(string methodName) { Loop.invokes.RemoveAll(c => c.owner == (object)this && c.method == methodName); }

		// Runs at once up to the first yield, as Unity does.
		public Coroutine StartCoroutine(IEnumerator routine) {
			var co = new Coroutine { owner = this, routine = routine };
			if (Loop.step(co)) Loop.routines.Add(co);
			return co;
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine((IEnumerator)Loop.method(GetType(), methodName).Invoke(this, null)); }
		public void StopCoroutine(IEnumerator routine) { Loop.routines.RemoveAll(c => c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { Loop.routines.Remove(routine); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		// The coroutine goes on after this frame, once the time passes until.
		internal int frame;
		internal double until;
	}
}
