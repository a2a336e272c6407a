// Stand-in for the Unity player, the host that runs the game's scripts; not Unity. It loads the
// scenes that Scenes builds, runs the frames (each behaviour's Start once, then Update and OnGUI),
// turns the typed commands into input and prints what is on screen (shared/DESIGN.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Player {

	public static string scene;

	private const string Usage = "commands (screen pixels, origin bottom left): tap X Y | drag X1 Y1 X2 Y2 | scroll D | pinch D | type TEXT";

	public static void Main() {
		Load("Login");
		Frame();
		Console.WriteLine(Show());
		string line;
		while ((line = Console.ReadLine()) != null) Console.WriteLine(Run(line));
	}

	// Replaces the running scene and starts its behaviours.
	public static void Load(string name) {
		GameObject.scene.Clear();
		Application.levelToLoad = null;
		scene = name;
		Scenes.Build(name);
		Call("Start");
	}

	// Runs one command's frames and returns the screen, or the usage for a command it does not know.
	public static string Run(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float[] n = new float[words.Length];
		bool numbers = words.Skip(1).Select((w, i) => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out n[i])).All(ok => ok);
		string command = words.FirstOrDefault() + " " + (words.Length - 1);
		if (words.Length > 1 && words[0] == "type") {
			Input.typed = line.TrimStart().Substring(5);
			Frame();
		} else if (numbers && command == "tap 2") {
			Press(n[0], n[1]);
			Release();
		} else if (numbers && command == "drag 4") {
			Press(n[0], n[1]);
			Input.mousePosition = new Vector3(n[2], n[3], 0);
			Frame();
			Release();
		} else if (numbers && command == "scroll 1") {
			Input.scroll = n[0];
			Frame();
		} else if (numbers && command == "pinch 1") {
			Touches(540, 740);
			Touches(540 - n[0] / 2, 740 + n[0] / 2);
			Input.touches = new Touch[0];
			Frame();
		} else {
			return Usage;
		}
		return Show();
	}

	// Screen pixels of a world point through Camera.main.
	public static Vector2 ToScreen(Vector3 world) {
		Camera camera = Camera.main;
		float pixels = Screen.height / (2 * camera.orthographicSize);
		return new Vector2(Screen.width / 2f + (world.x - camera.transform.position.x) * pixels, Screen.height / 2f + (world.y - camera.transform.position.y) * pixels);
	}

	// The scene's name, then each object with a TextMesh, a sprite or a collider.
	public static string Show() {
		StringBuilder screen = new StringBuilder(scene);
		foreach (GameObject g in GameObject.scene) {
			TextMesh text = g.GetComponent<TextMesh>();
			if (text == null && g.GetComponent<SpriteRenderer>()?.sprite == null && g.GetComponent<Collider2D>() == null) continue;
			Vector2 at = ToScreen(g.transform.position);
			screen.Append(FormattableString.Invariant($"\n  {g.name} at {at.x:0},{at.y:0} z {g.transform.position.z:0.##}"));
			if (text != null) screen.Append(": " + text.text.Replace("\n", " / "));
		}
		return screen.ToString();
	}

	private static void Press(float x, float y) {
		Input.mousePosition = new Vector3(x, y, 0);
		Input.pressed = true;
		Frame();
	}

	private static void Release() {
		Input.released = true;
		Frame();
	}

	private static void Touches(float left, float right) {
		Input.touches = new[] { new Touch { position = new Vector2(left, 400) }, new Touch { position = new Vector2(right, 400) } };
		Frame();
	}

	private static void Frame() {
		Call("Start");
		Call("Update");
		Call("OnGUI");
		Input.pressed = Input.released = false;
		Input.scroll = 0;
		Input.typed = "";
		if (Application.levelToLoad != null) Load(Application.levelToLoad);
	}

	// Like Unity, finds the behaviour's own method by name and logs what it throws.
	private static void Call(string method) {
		bool start = method == "Start";
		foreach (MonoBehaviour behaviour in GameObject.scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()) {
			// Start runs once, before the first Update; a behaviour destroyed in this frame is skipped.
			if (!GameObject.scene.Contains(behaviour.gameObject) || behaviour.started == start) continue;
			behaviour.started = true;
			try {
				behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
		}
	}
}
