// Stand-in for the game engine (UnityEngine): the base of the game's scripts. The engine calls
// their messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnTrigger...,
// OnCollisionEnter) by name, private ones included; coroutines and Invokes run on its frames.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		// Lifecycle state kept by the engine.
		internal bool awakened;
		internal bool enabledState;
		internal bool started;
		internal bool startQueued;
		// Which of Update (1) and LateUpdate (2) the script has; -1 until looked up.
		internal int frameMessages = -1;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Coroutines.Start(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			object result = Runtime.CallMessage(this, methodName, null, false, true);
			if (result is IEnumerator routine) {
				return Coroutines.Start(this, routine);
			}
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started on " + GetType().Name);
			return null;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && routine.owner == this) {
				routine.done = true;
			}
		}

		public void StopAllCoroutines()
		{
			Coroutines.StopAll(this);
		}

		public void Invoke(string methodName, float time)
		{
			Invokes.Add(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Invokes.Add(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			Invokes.Cancel(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			Invokes.Cancel(this, methodName);
		}
	}
}
