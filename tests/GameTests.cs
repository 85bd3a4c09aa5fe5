using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scenes;
using static UnityEngine.GameObject;

// The stand-in's state is static: the tests share one class, which runs them in turn.
public class GameTests
{
	static void Load(string scene)
	{
		Register();
		Input.mouseHeld = false;
		Input.touches.Clear();
		SceneManager.LoadScene(scene);
	}

	[Fact]
	public void BubbleGrowsAtTheSpawnPointThenGetsAMover()
	{
		Load("Level");
		Wait(0.75f);
		var bubble = Find("Bubble(Clone)");
		Assert.Equal(new Vector3(0, -3, 0), bubble.transform.position);
		Assert.Equal(0.5f, bubble.transform.localScale.x, 0.02f);
		Assert.Null(bubble.GetComponent<BubbleMover>());
		Wait(0.8f);
		Assert.Equal(Vector3.one, bubble.transform.localScale);
		Assert.NotNull(bubble.GetComponent<BubbleMover>());
	}
}
