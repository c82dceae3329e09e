// Stand-in for the game engine's UI (UnityEngine.UI): an on/off switch; setting isOn to a new value
// raises onValueChanged, as the engine does.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		public ToggleEvent onValueChanged = new ToggleEvent();
		bool on = true;

		public bool isOn
		{
			get { return on; }
			set {
				if (on == value) {
					return;
				}
				on = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}
