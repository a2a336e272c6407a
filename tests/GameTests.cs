/*
 * Drives the game end to end through Player, as a user would. Each test loads a scene, directly or
 * through Enter, and sends tap, drag, scroll, pinch or type commands built from object positions.
 * It then reads the results back from the running scene by object name and from PlayerPrefs. All
 * of this rests on static state (the scene list, Input, the PLAYERPREFS variable), so the tests
 * must run one at a time, as the assembly attribute in SmartTextMeshTests sets.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test drives the game through the player, as a user would, with a fresh PlayerPrefs file.
public class GameTests {

	private const string Status = "statusDarken/Status";

	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets its own prefs file;
	/// GetTempFileName creates it empty, which PlayerPrefs reads as holding no keys.
	/// </summary>
	public GameTests() => Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());

	/// <summary>
	/// Taps the named object's world centre. The raycast then picks the collider with the lowest z
	/// at that pixel, which may be another object in front. Invariant formatting keeps the decimal
	/// point that Run parses.
	/// </summary>
	private static void Tap(string name) {
		Vector2 at = Player.ToScreen(At(name));
		Player.Run(FormattableString.Invariant($"tap {at.x} {at.y}"));
	}

	private static Vector3 At(string name) => GameObject.Find(name).transform.position;

	private static string Text(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;

	private static string Card(string card, string child) => GameObject.Find(card).transform.FindChild(child).GetComponent<TextMesh>().text;

	private static string[] Rows() => GameObject.FindGameObjectsWithTag("UIText").Select(r => r.GetComponent<TextMesh>().text).Where(t => t != "").ToArray();

	private static float Scale() => GameObject.Find("background").transform.localScale.x;

	/// <summary>
	/// The prefs must be set before Load, since Load runs each behaviour's Start.
	/// </summary>
	private static void Enter(string scene, string location = "attic", string player = "Anna") {
		PlayerPrefs.SetString("ActivePlayer", player);
		PlayerPrefs.SetString("ActiveLocation", location);
		Player.Load(scene);
	}

	[Fact]
	public void CreatePlayer() {
		Player.Load("Login");
		Player.Run("type Bob");
		// A name typed before the sign is first tapped, followed by a second tap with nothing
		// newly typed, must leave PlayerCount at 0.
		Tap("createplayersign");
		Tap("createplayersign");
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerCount"));
		Tap("createplayersign");
		Player.Run("type " + new string('x', 30));
		Tap("createplayersign");
		// Thirty typed characters come back as 25, and this first player shows in the Player5 row.
		Assert.Equal(new string('x', 25), Text("Player5"));
		Tap("createplayersign");
		Tap("createplayersign");
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerCount"));
	}

	[Fact]
	public void ChoosePlayer() {
		PlayerPrefs.SetInt("PlayerCount", 1);
		PlayerPrefs.SetString("PlayerName1", "Anna");
		Player.Load("Login");
		// With one player the name sits in Player5; with six, Player1 holds P6, the sixth name.
		Tap("Player5");
		Assert.Equal("Launcher", Player.scene);
		Assert.Equal("Anna", PlayerPrefs.GetString("ActivePlayer"));
		for (int i = 2; i <= 6; i++) PlayerPrefs.SetString("PlayerName" + i, "P" + i);
		PlayerPrefs.SetInt("PlayerCount", 6);
		Player.Load("Login");
		Tap("Player1");
		Assert.Equal("P6", PlayerPrefs.GetString("ActivePlayer"));
	}

	[Fact]
	public void LevelSelect() {
		Enter("Launcher");
		Assert.Equal(new[] { "#1 Attic", "Open", "#2 Garden", "Locked" },
			new[] { Card("attic", "Title"), Card("attic", Status), Card("garden", "Title"), Card("garden", Status) });
		Assert.Equal(0, At("attic").x);
	}

	[Fact]
	public void SkippedOrCompletedLocationsLetTheNextOpen() {
		PlayerPrefs.SetString("Anna_attic_skipped", "true");
		Enter("Launcher");
		Assert.Equal("Open", Card("attic", Status));
		Assert.Equal("Open", Card("garden", Status));
		Assert.Equal(0, At("garden").x);
		// Score keys have no separator, as in Annaattic, unlike the underscored skip and found
		// keys; a score of 100 shows as Completed.
		PlayerPrefs.SetInt("Annaattic", 100);
		PlayerPrefs.SetInt("Annagarden", 100);
		Player.Load("Launcher");
		Assert.Equal("Completed", Card("attic", Status));
		Assert.Equal("Completed", Card("garden", Status));
	}

	[Fact]
	public void SwipeMovesTheCardsByTheDrag() {
		Enter("Launcher");
		// Camera size 5 on an 800 pixel screen gives 80 pixels a unit. A 200 pixel drag left moves
		// the cards 2.5 units, then 80 pixels right moves them back 1, leaving garden 8.5 units
		// right of attic.
		Player.Run("drag 640 400 440 400");
		Assert.Equal(-2.5, At("attic").x, 3);
		Player.Run("drag 640 400 720 400");
		Assert.Equal(-1.5, At("attic").x, 3);
		Assert.Equal(7, At("garden").x, 3);
	}

	[Fact]
	public void StartLocation() {
		Enter("Launcher");
		Tap("garden");
		Assert.Equal("Launcher", Player.scene);
		Tap("attic");
		Assert.Equal("Location", Player.scene);
		Assert.Equal("attic", PlayerPrefs.GetString("ActiveLocation"));
		Enter("Launcher", player: "LevelTester");
		Tap("garden");
		Assert.Equal("Location", Player.scene);
	}

	[Fact]
	public void FindObjects() {
		Enter("Location");
		Assert.Equal("Attic", Text("Title"));
		// SmartTextMesh breaks the message with newlines, so they are turned back into spaces
		// before comparing.
		Assert.Equal("Welcome to the attic. Find what the old owner left behind.", Text("Message").Replace("\n", " "));
		Tap("btnOk");
		Assert.Null(GameObject.Find("messageDialog(Clone)"));
		Assert.Equal(new[] { "Key", "Owl", "Coin" }, Rows());
		Tap("Key");
		Assert.Equal(new[] { "Owl", "Coin" }, Rows());
		Tap("btnBack");
		Assert.Equal("Launcher", Player.scene);
		Player.Load("Location");
		Assert.Null(GameObject.Find("Key"));
		Assert.Equal(new[] { "Owl", "Coin" }, Rows());
	}

	[Fact]
	public void CompleteLocation() {
		// Marking Owl and Coin found beforehand makes Key the last object, so one tap completes
		// the attic.
		PlayerPrefs.SetString("Anna_attic_Owl", "Found");
		PlayerPrefs.SetString("Anna_attic_Coin", "Found");
		Enter("Location");
		Tap("btnOk");
		Tap("Key");
		Assert.Equal("Well done: the attic is tidy again.", Text("Message").Replace("\n", " "));
		Assert.Equal(100, PlayerPrefs.GetInt("Annaattic"));
		Tap("btnEnd");
		Assert.Equal("Completed", Card("attic", Status));
		Assert.Equal("Open", Card("garden", Status));
	}

	[Fact]
	public void SpecialShowsItsMessage() {
		Enter("Location");
		Tap("btnOk");
		Tap("Owl");
		Assert.Equal("Owl", Text("Title"));
		Assert.Equal("An old owl lives up here and watches everything you do.", Text("Message").Replace("\n", " "));
	}

	[Fact]
	public void TriggerShowsAndHidesWhatItNames() {
		Enter("Location");
		// A tap on Coin before the lamp is tapped leaves it in the list. Once the lamp trigger
		// brings Coin to z -2 and sends Rug.png to z 2, the same tap removes it.
		Tap("Coin");
		Assert.Contains("Coin", Rows());
		Tap("Lamp.png");
		Assert.Equal(-2, At("Coin").z);
		Assert.Equal(2, At("Rug.png").z);
		Tap("Coin");
		Assert.DoesNotContain("Coin", Rows());
		Player.Load("Location");
		Tap("Lamp.png");
		Assert.Equal(2, At("Rug.png").z);
	}

	[Fact]
	public void Help() {
		Enter("Location");
		Tap("btnHelp");
		// A player starts with 3 hints. A used hint places Hinter(Clone) at Key's x and y and
		// lowers the count shown on the next help to 2.
		Assert.Equal("Hint(3)", Text("btnHint"));
		Tap("btnCancel");
		Assert.Null(GameObject.Find("helpDialog(Clone)"));
		Tap("btnHelp");
		Tap("btnHint");
		Assert.Equal(At("Key").x, At("Hinter(Clone)").x);
		Assert.Equal(At("Key").y, At("Hinter(Clone)").y);
		Tap("btnHelp");
		Assert.Equal("Hint(2)", Text("btnHint"));
		Tap("btnSkip");
		Assert.Equal("Launcher", Player.scene);
		Assert.Equal("true", PlayerPrefs.GetString("Anna_attic_skipped"));
	}

	[Fact]
	public void HintsRunOutExceptForTheMasterTester() {
		PlayerPrefs.SetInt("Anna_hints", 0);
		Enter("Location");
		Tap("btnHelp");
		Tap("btnHint");
		Assert.Null(GameObject.Find("Hinter(Clone)"));
		PlayerPrefs.SetInt("MasterTester_hints", 0);
		Enter("Location", player: "MasterTester");
		Tap("btnHelp");
		Tap("btnHint");
		Assert.NotNull(GameObject.Find("Hinter(Clone)"));
		Tap("Key");
		Assert.Null(GameObject.Find("Hinter(Clone)"));
	}

	[Fact]
	public void ZoomAndPan() {
		Enter("Location");
		Player.Run("scroll 0.5");
		// Scroll 0.5 gives scale 1.5. The pinch then moves two touches from 200 to 300 pixels
		// apart, and the scale rises to 2.5.
		Assert.Equal(1.5, Scale(), 3);
		Player.Run("pinch 100");
		Assert.Equal(2.5, Scale(), 3);
		float x = At("background").x;
		Player.Run("drag 640 400 560 400");
		Assert.Equal(x - 1.2, At("background").x, 3);
	}

	[Fact]
	public void PictureStaysWithinItsBounds() {
		Enter("Location");
		Player.Run("scroll -0.5");
		Player.Run("scroll 3");
		Assert.Equal(1, Scale());
		Player.Run("scroll 1");
		Player.Run("drag 200 400 1000 -100");
		// listBack is 250 pixels, 2.5 units, wide, so x + 1.25 is its right edge. The picture's
		// side at background x - 20 must meet that edge after a drag past the limit.
		Assert.Equal(At("listBack").x + 1.25, At("background").x - 20, 3);
		Assert.Equal(6, At("background").y + 12, 3);
		Player.Run("drag 1270 400 10 400");
		Player.Run("drag 1270 400 10 400");
		Assert.Equal(9.6, At("background").x + 20, 3);
	}

	// A level of its own, with Windows line endings, two specials, an invisible cover and two triggers.
	private static void EnterCellar() {
		// Written with Windows line endings into the build output's Resources, where
		// Resources.Load reads it. It is deleted once Enter has run the scene's Start.
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Level Texts", "cellar.txt");
		File.WriteAllText(file, string.Join("\r\n", "The cellar", "attic.png", "-", "Welcome", "-", "Bye", "-",
			"2", "key.png", "A key.", "owl.png", "An owl.", "-",
			"2", "Key", "key.png", "0", "0", "true", "Owl", "owl.png", "1000", "600", "true", "-",
			"1", "rug.png", "100", "100", "false", "-",
			"2", "lamp.png", "300", "300", "false", "1", "key", "coin.png", "400", "100", "true", "2", "owl", "rug.png"));
		Enter("Location", "cellar");
		File.Delete(file);
	}

	[Fact]
	public void LevelFileIsReadInItsLineOrder() {
		EnterCellar();
		Assert.Equal("Welcome", Text("Message"));
		Assert.Equal(new[] { "Key", "Owl" }, Rows());
		Vector3 background = At("background");
		Assert.Equal(new Vector3(background.x - 9.5f, 5.7f, -1), At("Key"));
		Assert.Equal(new Vector3(background.x + 0.6f, -0.8f, -1), At("Owl"));
		Assert.Equal(2, At("Rug.png").z);
		Assert.Equal(1, At("Lamp.png").z);
		Assert.Equal(-3, At("Coin.png").z);
	}

	[Fact]
	public void TriggerTogglesEachZPair() {
		EnterCellar();
		Tap("Coin.png");
		// Coin's trigger names owl and rug.png. Each tap swaps Owl between z -1 and 1 and Rug.png
		// between 2 and -3.
		Assert.Equal(1, At("Owl").z);
		Assert.Equal(-3, At("Rug.png").z);
		Tap("Coin.png");
		Assert.Equal(-1, At("Owl").z);
		Assert.Equal(2, At("Rug.png").z);
	}
}
