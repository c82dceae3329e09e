// Stand-in for the game engine (UnityEngine): drawing is plain: a renderer is enabled or not and
// has a material. Reading material gives this renderer its own copy first, as the engine does.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		bool ownsMaterial;

		public Material sharedMaterial
		{
			get { return shared; }
			set {
				shared = value;
				ownsMaterial = false;
			}
		}

		public Material material
		{
			get {
				if (!ownsMaterial) {
					shared = shared is null ? new Material((Shader)null) : new Material(shared);
					ownsMaterial = true;
				}
				return shared;
			}
			set {
				shared = value;
				ownsMaterial = true;
			}
		}

		internal override void AfterCloned()
		{
			ownsMaterial = false;
		}
	}
}
