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
		// Cleared because a held mouse or touch left by an earlier test would steer the new
		// bubble.
		Input.mouseHeld = false;
		Input.touches.Clear();
		SceneManager.LoadScene(scene);
	}

	[Fact]
	public void StartPanelShownOnLoadHiddenByStartGameShownByBack()
	{
		Load("Menu");
		var panel = Find("Start Panel");
		panel.SetActive(false);
		// The first frame runs each script's Start, which must show the panel hidden just above.
		Wait(0.1f);
		Assert.True(panel.activeSelf);
		Find("Menu").SendMessage("StartGame");
		Assert.False(panel.activeSelf);
		Find("Menu").SendMessage("Back");
		Assert.True(panel.activeSelf);
	}

	[Fact]
	public void ChangeSceneLoadsABuiltSceneAndIgnoresUnknownOrEmptyNames()
	{
		Load("Menu");
		var play = Find("Play");
		// Both bad names must leave the Menu scene and its Play object in place; Level comes last
		// because loading it removes Play.
		foreach (var name in new[] { "Nowhere", "", "Level" })
		{
			Assert.Same(play, Find("Play"));
			play.GetComponent<SceneChanger>().sceneName = name;
			play.SendMessage("ChangeScene");
		}
		Assert.Null(Find("Play"));
		Assert.NotNull(Find("Inflator"));
	}

	[Fact]
	public void QuitClosesTheGame()
	{
		Load("Menu");
		var quit = false;
		Application.quitting += () => quit = true;
		Find("Quit").SendMessage("Quit");
		Assert.True(quit);
	}

	[Fact]
	public void BubbleGrowsAtTheSpawnPointThenGetsAMover()
	{
		Load("Level");
		// After 45 frames the bubble is at half size; by 1.55 s it is full size and has a
		// BubbleMover.
		Wait(0.75f);
		var bubble = Find("Bubble(Clone)");
		Assert.Equal(new Vector3(0, -3, 0), bubble.transform.position);
		Assert.Equal(0.5f, bubble.transform.localScale.x, 0.02f);
		Assert.Null(bubble.GetComponent<BubbleMover>());
		Wait(0.8f);
		Assert.Equal(Vector3.one, bubble.transform.localScale);
		Assert.NotNull(bubble.GetComponent<BubbleMover>());
	}

	[Fact]
	public void BubbleRisesSteersTowardThePointerTouchFirstAndTheCameraFollows()
	{
		Load("Level");
		Wait(1.6f);
		var bubble = Find("Bubble(Clone)").transform;
		var body = bubble.GetComponent<Rigidbody2D>();
		var camera = Find("Main Camera").transform;
		var y = bubble.position.y;
		Input.mouseHeld = true;
		Input.mousePosition = new(700, 300, 0); // 5 units right of the camera
		Wait(0.5f);
		// Half a second lifts it 1 unit, a rise of 2 units per second.
		Assert.Equal(y + 1, bubble.position.y, 0.01f);
		Assert.True(body.linearVelocity.x > 1);
		Assert.InRange(camera.position.y, 0.1f, bubble.position.y + 3);
		Assert.Equal(-10, camera.position.z);
		Input.mouseHeld = false;
		var speed = body.linearVelocity.x;
		Wait(0.2f);
		Assert.Equal(speed, body.linearVelocity.x);
		Input.mouseHeld = true;
		// The mouse is still held to the right, yet the touch wins: (100 − 400) / 60 puts it 5
		// units left of the camera.
		Input.touches.Add(new Touch { position = new(100, 300) });
		Wait(0.3f);
		Assert.True(body.linearVelocity.x < -1);
	}

	[Fact]
	public void BubbleStopsAndPopsAtTheFinishAndFliesPastAnythingElse()
	{
		Load("Level");
		var burst = Find("Burst");
		Find("Bubble").transform.position = new(0, -1, 0); // the prefab, no Finish, in the path
		Find("Finish").transform.position = new(0, 1, 0);
		Wait(1.6f);
		var bubble = Find("Bubble(Clone)");
		var body = bubble.GetComponent<Rigidbody2D>();
		// The builder leaves popEffect unset; giving it a ParticleSystem on Burst makes the pop
		// clone Burst into Burst(Clone).
		bubble.GetComponent<BubbleMover>().popEffect = burst.AddComponent<ParticleSystem>();
		Wait(0.8f);
		Assert.Equal(2, body.linearVelocity.y);
		Wait(0.65f);
		Assert.NotNull(Find("Burst(Clone)"));
		Wait(0.05f);
		Assert.Equal(Vector2.zero, body.linearVelocity);
		// The pop stops the body first and the bubble goes about 0.05 s later, so the same object
		// is still found in between.
		Assert.Same(bubble, Find("Bubble(Clone)"));
		Wait(0.05f);
		Assert.Null(Find("Bubble(Clone)"));
	}

	[Fact]
	public void ObstacleDestroysOnlyABubbleAndShowsGameOverASecondLater()
	{
		Load("Level");
		var panel = Find("Game Over");
		var saw = Find("Saw");
		saw.transform.position = new(0, 14, 0); // on the Finish line, which is no bubble
		Wait(1.6f);
		Assert.False(panel.activeSelf);
		Assert.NotNull(Find("Finish"));
		saw.transform.position = Vector3.zero;
		Wait(1.1f);
		Assert.Null(Find("Bubble(Clone)"));
		// Both colliders are 1 unit across at scale 1, so they overlap once |dy| × 2 < 2, that is
		// when the rising bubble passes y −1 below the saw at the origin.
		Assert.Equal(-1, Find("Burst(Clone)").transform.position.y, 0.05f);
		Assert.False(panel.activeSelf);
		Wait(1);
		Assert.True(panel.activeSelf);
	}

	[Fact]
	public void CrabPatrolsTurningAtEachEndAndDrawsItsPath()
	{
		Load("Level");
		var crab = Find("Crab").transform;
		// Waits add up: at 1 s the crab is 2 units from x 3, at 3.5 s it has turned at −3 and
		// faces back, and at 6.5 s it has turned again at 3.
		foreach (var (seconds, x, scale) in new[] { (1f, 1f, 1f), (2.5f, -2f, -1f), (3f, 2f, 1f) })
		{
			Wait(seconds);
			Assert.Equal(x, crab.position.x, 0.05f);
			Assert.Equal(new Vector3(scale, 1, 1), crab.localScale);
		}
		var output = new StringWriter();
		Console.SetOut(output);
		crab.gameObject.SendMessage("OnDrawGizmos");
		Assert.Equal("""
			sphere Color { r = 0, g = 1, b = 0 } (3.00, 8.00, 0.00) 0.1
			sphere Color { r = 1, g = 0, b = 0 } (-3.00, 8.00, 0.00) 0.1
			line Color { r = 1, g = 1, b = 0 } (3.00, 8.00, 0.00) (-3.00, 8.00, 0.00)

			""", output.ToString());
	}

	[Fact]
	public void SawTurnsCounterclockwise()
	{
		Load("Level");
		Wait(1);
		// 50 degrees after 60 frames means 50 degrees a second, with z rising.
		Assert.Equal(50, Find("Saw").transform.eulerAngles.z, 0.01f);
	}
}
