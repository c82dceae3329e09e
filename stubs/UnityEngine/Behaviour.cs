// Stand-in for the game engine (UnityEngine): a component that can be enabled or disabled;
// enabling a script runs its OnEnable, disabling its OnDisable.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set {
				if (enabledFlag == value) {
					return;
				}
				enabledFlag = value;
				if (this is MonoBehaviour script) {
					Runtime.EnabledChanged(script);
				}
			}
		}
	}
}
