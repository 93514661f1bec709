// Stand-in for UnityEngine.SceneManagement: a load takes effect at the end of the frame, through
// the host's builder for that scene. Not Unity's code.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Host.RequestScene(sceneName); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Host.RequestScene(sceneName); }
	}
}
