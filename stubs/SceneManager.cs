// Stand-in for Unity's scene loading: a scene is built by its builder in the host's build list.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
	public static void LoadScene(string sceneName)
	{
		Engine.scene.Clear();
		Engine.build[sceneName]();
	}
}
