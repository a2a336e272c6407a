// Stand-in for the game's Unity scenes and prefabs, which are not rebuilt: only the objects that the
// scripts look up, built in code the way the scenes hold them (shared/DESIGN.md). Blank sprites give
// buttons and cards their size; nothing is drawn.
using System.Linq;
using UnityEngine;

public static class Scenes {

	static Scenes() {
		Prefab(Dialog("messageDialog", "btnOk"));
		Prefab(Dialog("messageDialogEnd", "btnEnd"));
		GameObject help = Make("helpDialog", null, 0, 0, -8);
		Button("btnHint", help.transform, 0, 1, 0).AddComponent<TextMesh>();
		Button("btnCancel", help.transform, 0, 0, 0);
		Button("btnSkip", help.transform, 0, -1, 0);
		Prefab(help);
		GameObject hinter = Make("Hinter", null, 0, 0, 0);
		Blank(hinter, 250, 250);
		Prefab(hinter);
	}

	public static void Build(string name) {
		GameObject camera = Make("Main Camera", null, 0, 0, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		if (name == "Login") {
			Make("Login", null, 0, 0, 0).AddComponent<Login>().username_Style = new GUIStyle();
			Text("Welcome", null, 0, 5, -1, "Tap your name, or the sign to add a player");
			Text("NewP1", null, 0, 4.5f, 1, "Type your name,");
			Text("NewP2", null, 0, 4, 1, "then tap the sign again");
			for (int i = 1; i <= 5; i++) Text("Player" + i, null, 0, 5 - 0.7f * i, -1).AddComponent<PolygonCollider2D>();
			Button("createplayersign", null, 0, -2, -1);
		} else if (name == "Launcher") {
			Make("Launcher", null, 0, 0, 0).AddComponent<Launcher>();
			foreach (string location in Resources.Load<TextAsset>("Level Texts/locs").text.Replace("\r\n", "\n").Split('\n').Where(l => l != "")) {
				GameObject card = Button(location.ToLower(), null, 0, 0, 0, 600, 400);
				Text("Title", card.transform, 0, 1.5f, -1);
				Text("Status", Make("statusDarken", card.transform, 0, 0, -1).transform, 0, -1, 0, "Locked");
			}
		} else if (name == "Location") {
			Make("Camera", null, 0, 0, -10).AddComponent<Camera>();
			Make("Location", null, 0, 0, 0).AddComponent<Location>();
			GameObject background = Make("background", null, 0, 0, 0);
			background.AddComponent<SpriteRenderer>();
			background.AddComponent<PolygonCollider2D>();
			Blank(Make("listBack", null, -8.35f, 0, -4), 250, 1200);
			Text("Hidden", Make("list", null, -8.35f, 0, -5).transform, 0, 3.5f, 0).tag = "UIText";
			Button("btnHelp", null, -8.35f, -4, -5);
			Button("btnBack", null, -8.35f, -5, -5);
		}
	}

	private static GameObject Make(string name, Transform parent, float x, float y, float z) {
		GameObject made = new GameObject { name = name };
		made.transform.parent = parent;
		made.transform.localPosition = new Vector3(x, y, z);
		return made;
	}

	private static GameObject Text(string name, Transform parent, float x, float y, float z, string text = "") {
		GameObject made = Make(name, parent, x, y, z);
		made.AddComponent<TextMesh>().text = text;
		return made;
	}

	private static GameObject Button(string name, Transform parent, float x, float y, float z, int width = 200, int height = 60) {
		GameObject made = Make(name, parent, x, y, z);
		Blank(made, width, height);
		made.AddComponent<PolygonCollider2D>();
		return made;
	}

	private static void Blank(GameObject made, int width, int height) =>
		made.AddComponent<SpriteRenderer>().sprite = new Sprite { texture = new Texture2D { width = width, height = height } };

	private static GameObject Dialog(string name, string button) {
		GameObject dialog = Make(name, null, 0, 0, -8);
		Text("Title", dialog.transform, 0, 2, 0);
		Text("Message", dialog.transform, 0, 0.5f, 0).AddComponent<SmartTextMesh>();
		Button(button, dialog.transform, 0, -2, 0);
		return dialog;
	}

	// Kept out of the scene, for Resources.Load and Instantiate.
	private static void Prefab(GameObject prefab) {
		GameObject.Destroy(prefab);
		Resources.prefabs[prefab.name] = prefab;
	}
}
