// Stand-in for Unity (UnityEngine), not the engine itself: only the members that the game's scripts
// call, as shared/DESIGN.md says. This file: camera and screen, sprites and texts, 2D colliders and
// the raycast. Nothing is drawn.
using System;
using System.Linq;

namespace UnityEngine {

	public static class Screen {
		public static int width => 1280;
		public static int height => 800;
		public static ScreenOrientation orientation;
	}

	// Orthographic: the screen centre is the camera's x, y and half the screen height is orthographicSize.
	public class Camera : Component {

		public float orthographicSize = 5;

		public float aspect => (float)Screen.width / Screen.height;

		public static Camera main => GameObject.scene.Where(g => g.tag == "MainCamera").Select(g => g.camera).FirstOrDefault(c => c != null);

		public static Camera[] allCameras => GameObject.scene.Select(g => g.camera).Where(c => c != null).ToArray();

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (position.x - Screen.width / 2f) * unit, centre.y + (position.y - Screen.height / 2f) * unit, centre.z + position.z);
		}
	}

	public class Texture2D : Object {
		public int width, height;
	}

	public class Sprite : Object {
		public Texture2D texture;
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class TextAsset : Object {
		public string text;
	}

	public class Collider2D : Component { }

	public class PolygonCollider2D : Collider2D { }

	public struct RaycastHit2D {
		public Collider2D collider;
		public Transform transform => collider?.transform;
	}

	public static class Physics2D {

		// Hits the collider whose rectangle (its sprite's pixels / 100 x world scale, else one unit
		// square, centred on the object) holds the point; the lowest z wins.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
			RaycastHit2D hit = new RaycastHit2D();
			foreach (GameObject g in GameObject.scene) {
				Collider2D collider = g.GetComponent<Collider2D>();
				Vector3 position = g.transform.position, scale = g.transform.lossyScale;
				if (collider == null || (hit.collider != null && hit.transform.position.z <= position.z)) continue;
				Texture2D texture = g.GetComponent<SpriteRenderer>()?.sprite?.texture;
				float width = texture == null ? 1 : texture.width / 100f * scale.x;
				float height = texture == null ? 1 : texture.height / 100f * scale.y;
				if (Math.Abs(origin.x - position.x) <= width / 2 && Math.Abs(origin.y - position.y) <= height / 2) hit.collider = collider;
			}
			return hit;
		}
	}
}
