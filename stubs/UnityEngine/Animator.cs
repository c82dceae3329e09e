// Stand-in for the game engine (UnityEngine): animation is plain; the Animator keeps the triggers
// it is given (GetBool reads a trigger, as the engine does).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		HashSet<string> triggers = new HashSet<string>();

		public void SetTrigger(string name)
		{
			triggers.Add(name);
		}

		public void ResetTrigger(string name)
		{
			triggers.Remove(name);
		}

		public bool GetBool(string name)
		{
			return triggers.Contains(name);
		}

		internal override void AfterCloned()
		{
			triggers = new HashSet<string>(triggers);
		}
	}
}
