// Stand-in for the game engine (UnityEngine.SceneManagement): loading a scene runs the build that
// the host registered under its index (Engine.RegisterScene); the operation is done once loaded,
// at the end of the current frame.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			return Engine.LoadSceneAsync(sceneBuildIndex);
		}
	}
}
