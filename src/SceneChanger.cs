/*
 * Loads the named scene on ChangeScene and does nothing if Unity cannot load it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneChanger : MonoBehaviour
{
	public string sceneName;

	public void ChangeScene()
	{
		if (Application.CanStreamedLevelBeLoaded(sceneName))
		{
			SceneManager.LoadScene(sceneName);
		}
	}
}
