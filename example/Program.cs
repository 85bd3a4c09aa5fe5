// The host's part: builds the game's scenes, as Unity would load them, and plays them from typed lines.
using UnityEngine;
using UnityEngine.SceneManagement;

// Fills Engine.build first, since LoadScene looks each scene's builder up there by name.
Scenes.Register();
var quit = false;
// Application.Quit raises this event, and the loop then stops before it reads another line.
Application.quitting += () => quit = true;
SceneManager.LoadScene("Menu");
// Ends on quit, or when ReadLine gives null at the end of input.
while (!quit && Console.ReadLine() is string line)
{
	var word = line.Split(' ');
	// The last space splits an object name, which may hold spaces, from a message name, so "Play
	// ChangeScene" becomes Find("Play").SendMessage("ChangeScene").
	var last = line.LastIndexOf(' ');
	if (word[0] == "mouse")
	{
		// "mouse x y" holds the mouse button at screen point x, y.
		Input.mouseHeld = true;
		Input.mousePosition = new(float.Parse(word[1]), float.Parse(word[2]), 0);
	}
	else if (word[0] == "touch")
		Input.touches = [new Touch { position = new(float.Parse(word[1]), float.Parse(word[2])) }];
	else if (word[0] == "release")
	{
		Input.mouseHeld = false;
		// Release drops both the mouse and any touch.
		Input.touches.Clear();
	}
	else if (word[0] == "wait")
	{
		// Runs round(seconds × 60) frames, then prints every object in the scene, hidden ones too.
		Scenes.Wait(float.Parse(word[1]));
		foreach (var g in Engine.scene)
			Console.WriteLine($"{g.name}: {(g.activeSelf ? "shown" : "hidden")} at {g.transform.position} scale {g.transform.localScale} turn {g.transform.eulerAngles.z:F2}");
	}
	else if (last > 0)
		GameObject.Find(line[..last])?.SendMessage(line[(last + 1)..]);
}

public static class Scenes
{
	public static void Register()
	{
		Engine.build["Menu"] = () =>
		{
			new GameObject("Menu").AddComponent<StartGameChange>().Panel = new GameObject("Start Panel");
			new GameObject("Play").AddComponent<SceneChanger>().sceneName = "Level";
			new GameObject("Quit").AddComponent<QuitGame>();
		};
		Engine.build["Level"] = () =>
		{
			At("Main Camera", new(0, 0, -10), "MainCamera").AddComponent<Camera>();
			var bubble = At("Bubble", new(100, 0, 0), "Bubble"); // the prefab, kept off-screen
			bubble.AddComponent<Rigidbody2D>();
			bubble.AddComponent<Collider2D>();
			var inflator = new GameObject("Inflator").AddComponent<BubbleInflator>();
			inflator.bubblePrefab = bubble;
			inflator.spawnPoint = At("Spawn Point", new(0, -3, 0));
			var burst = At("Burst", new(100, 10, 0));
			var panel = new GameObject("Game Over");
			var saw = At("Saw", new(-2, 3, 0));
			saw.AddComponent<RotatingObstacle>();
			var crab = new GameObject("Crab");
			var mover = crab.AddComponent<ObjectMover>();
			mover.startPoint = new(3, 8);
			mover.endPoint = new(-3, 8);
			foreach (var g in new[] { saw, crab })
			{
				var obstacle = g.AddComponent<Obstacle>();
				obstacle.destroyEffect = burst;
				obstacle.gameOverPanel = panel;
				g.AddComponent<Collider2D>();
			}
			// A strip 20 units wide and 1 high across the level at y 14.
			At("Finish", new(0, 14, 0), "Finish").AddComponent<Collider2D>().size = new(20, 1);
			new GameObject("Retry").AddComponent<SceneChanger>().sceneName = "Level";
		};
	}

	public static void Wait(float seconds)
	{
		// Steps 1/60 s at a time, so Wait(0.75f) runs 45 frames.
		for (var i = 0; i < MathF.Round(seconds * 60); i++)
			Engine.Frame(1 / 60f);
	}

	static GameObject At(string name, Vector3 position, string tag = null)
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.position = position;
		return g;
	}
}
