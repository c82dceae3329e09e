// Stand-in for the game engine (UnityEngine): a camera. Camera.main is the first active scene
// object tagged MainCamera that has an enabled Camera.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

		public static Camera main
		{
			get {
				foreach (GameObject go in Runtime.SceneObjectsSnapshot()) {
					if (go.CompareTag("MainCamera") && go.activeInHierarchy) {
						Camera camera = go.GetComponent<Camera>();
						if (camera != null && camera.enabled) {
							return camera;
						}
					}
				}
				return null;
			}
		}

		// A ray from the camera along its view (the scene is not drawn, so the point is not used).
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position, transform.forward);
		}
	}
}
