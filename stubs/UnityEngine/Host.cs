// Stand-in for Unity (UnityEngine), not the engine itself: only the members that the game's scripts
// call, as shared/DESIGN.md says. This file: the input that the player sets for each frame, GUI,
// Resources, PlayerPrefs and Application.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Input {

		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		internal static bool pressed, released;
		internal static float scroll;
		internal static string typed = "";

		public static bool GetMouseButtonDown(int button) => button == 0 && pressed;

		public static bool GetMouseButtonUp(int button) => button == 0 && released;

		public static Touch GetTouch(int index) => touches[index];

		public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scroll : 0;
	}

	public class GUIStyle {
		public int fontSize;
	}

	public static class GUI {

		// The text with what was typed in this frame added, cut at maxLength.
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) {
			string entered = text + Input.typed;
			return entered.Length > maxLength ? entered.Substring(0, maxLength) : entered;
		}
	}

	// Reads Resources/ from the build output: a .txt as a TextAsset, a .png as a Sprite as large as
	// the picture, else a prefab that the player built.
	public static class Resources {

		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		public static Object Load(string path) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".txt")) return new TextAsset { text = File.ReadAllText(file + ".txt") };
			if (!File.Exists(file + ".png")) return prefabs.GetValueOrDefault(path);
			byte[] header = new byte[24];
			using (FileStream png = File.OpenRead(file + ".png")) png.ReadExactly(header);
			return new Sprite { texture = new Texture2D { width = BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(16)), height = BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(20)) } };
		}

		public static Object Load(string path, Type systemTypeInstance) => Load(path);

		public static T Load<T>(string path) where T : Object => Load(path) as T;
	}

	// Kept in the text file that PLAYERPREFS names (default PlayerPrefs.txt), one key and value a line.
	public static class PlayerPrefs {

		private static string FileName => Environment.GetEnvironmentVariable("PLAYERPREFS") is string name && name != "" ? name : "PlayerPrefs.txt";

		private static Dictionary<string, string> Read() => File.Exists(FileName)
			? File.ReadAllLines(FileName).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static string GetString(string key, string defaultValue = "") => Read().GetValueOrDefault(key, defaultValue);

		public static int GetInt(string key, int defaultValue = 0) => Read().TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;

		public static void SetString(string key, string value) {
			Dictionary<string, string> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(FileName, prefs.Select(p => p.Key + "\t" + p.Value));
		}

		public static void SetInt(string key, int value) => SetString(key, value.ToString());
	}

	public static class Application {

		// The player loads it after the current frame.
		internal static string levelToLoad;

		public static void LoadLevel(string name) => levelToLoad = name;
	}
}
