// Stand-in for Unity (UnityEngine), not the engine itself: only the members that the game's scripts
// call, as shared/DESIGN.md says. This file: vectors, Mathf, Rect, Touch, ScreenOrientation, Debug.
using System;

namespace UnityEngine {

	public struct Vector2 {

		public float x, y;

		public static readonly Vector2 zero = new Vector2(0, 0);

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3 {

		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
	}

	public static class Mathf {
		public static int Min(int a, int b) => Math.Min(a, b);
	}

	public struct Rect {
		public Rect(float x, float y, float width, float height) { }
	}

	public struct Touch {
		public Vector2 position;
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft }

	// Logs go to standard error, so the screen that the player prints stays readable.
	public static class Debug {
		public static void Log(object message) => Console.Error.WriteLine(message);
	}
}
