// Stand-in for the game engine (UnityEngine): animation is plain; the Animator keeps the
// parameters and triggers it is given (GetBool also reads a trigger, as the engine does) and the
// state last played.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		HashSet<string> triggers = new HashSet<string>();

		public string playingState { get; private set; }

		public void SetTrigger(string name)
		{
			triggers.Add(name);
		}

		public void ResetTrigger(string name)
		{
			triggers.Remove(name);
		}

		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
		}

		public bool GetBool(string name)
		{
			object value;
			return triggers.Contains(name) || (parameters.TryGetValue(name, out value) && value is bool b && b);
		}

		public void SetFloat(string name, float value)
		{
			parameters[name] = value;
		}

		public float GetFloat(string name)
		{
			object value;
			return parameters.TryGetValue(name, out value) && value is float f ? f : 0f;
		}

		public void SetInteger(string name, int value)
		{
			parameters[name] = value;
		}

		public int GetInteger(string name)
		{
			object value;
			return parameters.TryGetValue(name, out value) && value is int i ? i : 0;
		}

		public void Play(string stateName)
		{
			playingState = stateName;
		}

		internal override void AfterCloned()
		{
			parameters = new Dictionary<string, object>(parameters);
			triggers = new HashSet<string>(triggers);
		}
	}
}
