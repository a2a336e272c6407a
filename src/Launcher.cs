/*
 * Shows a horizontal, swipeable row of location cards. The location names come from a text
 * resource. Each name is matched to a scene object, and the card is spaced by its index and
 * labelled. Saved per-player progress marks the card completed or open, and the row is shifted to
 * the first unfinished, unskipped location. Update turns mouse drags into scrolling, measured from
 * the card positions saved when the last drag ended. A near-stationary click on an open card saves
 * its name and loads the Location scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class Launcher : MonoBehaviour {

	private string player;

	private TextAsset locationText;
	private string[] locations;
	private GameObject location;

	private List<Vector3> sliderPositions = new List<Vector3>();
	private List<GameObject> sliders = new List<GameObject>();
	private Vector3 startMouse;
	private Vector3 presentMouse;
	private bool canScroll;
	private bool nextLocked = false;

	// Use this for initialization
	void Start () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		player = PlayerPrefs.GetString("ActivePlayer");

		locationText = Resources.Load("Level Texts/locs", typeof(TextAsset)) as TextAsset;
		// Windows line endings are removed first, so splitting on '\n' gives one name per line.
		locations = locationText.text.Replace("\r\n", "\n").Split("\n"[0]);
		Debug.Log(locations.Length);

		for (int i = 0; i < locations.Length; i++) {
			// Scene objects must be named with the lower-cased location name, or that card is
			// skipped.
			location = GameObject.Find(locations[i].ToLower());
			if(location != null) {
				//location stuff
				location.transform.position = new Vector3(8.5f * i - 4f, 0f, 0f);

				// sliders and sliderPositions are added together, so IndexOf on one finds the
				// matching entry in the other.
				sliders.Add(location);
				sliderPositions.Add(location.transform.position);

				location.transform.FindChild("Title").GetComponent<TextMesh>().text = "#" + (i+1) + " " + locations[i];

				//lock/status logic
				if(!nextLocked) {
					if(PlayerPrefs.GetInt(player + location.name,0) < 100) {
						location.transform.FindChild("statusDarken").transform.localPosition = new Vector3(0,0,1);
						location.transform.FindChild("statusDarken/Status").GetComponent<TextMesh>().text = "Open";
						// The first unfinished location that is not skipped locks every card after
						// it, because nextLocked stops any later status updates.
						if(PlayerPrefs.GetString(player + "_" + location.name + "_skipped", "false").Equals("false")) nextLocked = true;
					}
					else {
						location.transform.FindChild("statusDarken/Status").GetComponent<TextMesh>().text = "Completed";
					}
				}
			}
		}

		//fix initial positioning
		for(int i = 0; i < locations.Length; i++) {
			if(PlayerPrefs.GetInt(player+locations[i].ToLower(),0) < 100) {
				if(PlayerPrefs.GetString(player + "_" + locations[i].ToLower() + "_skipped", "false").Equals("false")) {
					
					// Shifts all cards so the first unfinished, unskipped location sits at x = 0,
					// e.g. index 2 moves by -17 + 4 = -13.
					foreach(GameObject g in sliders) {
						g.transform.position = new Vector3(sliderPositions[sliders.IndexOf(g)].x - 8.5f*i + 4f, 0f, 0f);
					}
					foreach(GameObject g in sliders) {
						sliderPositions[sliders.IndexOf(g)] = g.transform.position;
					}
					break;
				}
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetMouseButtonDown(0)) {
				startMouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				canScroll = true;
		}
		if(Input.GetMouseButtonUp(0)) {
			canScroll = false;
			// A pointer that moved less than 0.1 world units since press counts as a tap, not a
			// drag.
			if(Vector3.Distance(startMouse, presentMouse) < .1f) {
				//found stable start point
					RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
					if(hit.collider != null) {
					PlayerPrefs.SetString("ActiveLocation",hit.collider.name);
						if(hit.collider.transform.FindChild("statusDarken/Status").GetComponent<TextMesh>().text.Equals("Open") || player.Equals("LevelTester"))
							Application.LoadLevel("Location");
					}
			}

			// Saving the dragged positions as the new base lets the next drag continue from here.
			foreach(GameObject g in sliders) {
				sliderPositions[sliders.IndexOf(g)] = g.transform.position;
			}
		}

		if(canScroll) {
			
			presentMouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// For example, a drag from x=3 to x=1 gives mouseDif 2, so every card moves 2 units
			// left, following the pointer.
			float mouseDif = startMouse.x - presentMouse.x;
			if(mouseDif > .1f || mouseDif < -.1f) {
				Debug.Log(mouseDif);
				foreach(GameObject g in sliders) {
					g.transform.position = new Vector3(sliderPositions[sliders.IndexOf(g)].x - mouseDif, 0f, 0f);
				}
			}
			
		}
		
	}
	
}
