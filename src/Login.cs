using UnityEngine;

/// <summary>
/// Drives the login scene through GameObject.Find by exact name, so Welcome, NewP1, NewP2 and
/// Player1 to Player5 must exist in the scene. A missing one makes Find return null and the next
/// member access throw.
/// </summary>
public class Login : MonoBehaviour {
	
	public GUIStyle username_Style;
	private bool newPlayerVisible = false;
	private string newPlayerName = string.Empty;
	
	private float top;
	private float left;
	private float width;
	private float height;
	
	private void Start ()
	{
                //Set the app in portrait mode.
		Screen.orientation = ScreenOrientation.Portrait;
		listPlayers ();
		showPlayers (true);
		
		Debug.Log (Screen.height);
		//adjust symbols relative to screen height
		left = 0.043165468f*Screen.height;
		// These fractions scale with screen height. At 1000 px, left is about 43, top about 312,
		// width about 480, height about 96, and the font size is 57.
		top = 0.3117506f*Screen.height;
		width = 0.4796163f*Screen.height;
		height = 0.09592326f*Screen.height;
		username_Style.fontSize = (int)(0.05755396f*Screen.height);
	}
	
	private void Update ()
	{
		//read touch:
		if(Input.GetMouseButtonUp(0))
		{
			//read if player is clicking on a gameobject
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
			//clicked on an object
			if(hit.collider != null)
			{
				//print which game object it was
				Debug.Log(hit.transform.name);
				
				//"create player" button click, newPlayerVisible is false
				if(hit.transform.name == "createplayersign" && newPlayerVisible == false)
				{
					Debug.Log ("New Player");
					newPlayerVisible = true;
					//show "enter username sign":
					GameObject.Find ("Welcome").transform.position = new Vector3 (0, 5, 1);
					GameObject.Find ("NewP1").transform.position = new Vector3 (0, 4.5f, -1);
					GameObject.Find ("NewP2").transform.position = new Vector3 (0, 4, -1);
					//hide names:
					showPlayers(false);
				}
				////"create player" button click, but newPlayerVisible is true
				else if(hit.transform.name == "createplayersign" && newPlayerVisible == true)
				{
					//hide "enter username" label again
					newPlayerVisible = false;
					//hide "enter username sign":
					GameObject.Find ("Welcome").transform.position = new Vector3 (0, 5, -1);
					GameObject.Find ("NewP1").transform.position = new Vector3 (0, 4.5f, 1);
					GameObject.Find ("NewP2").transform.position = new Vector3 (0, 4, 1);
					// Closing the entry also commits it. A non-empty name raises PlayerCount first
					// and is then saved under the new count, so with count 2 it becomes
					// PlayerName3. Duplicate names get a new entry.
					Debug.Log (newPlayerName);
					//if a name has been entered, create a new player
					if(!newPlayerName.Equals (string.Empty))
					{
						//Just remembering that everytime the player enters a name, even if someone has created it already, the "playerCount" variable increases.
						//Create a new player
						//Increas the player count by 1
						PlayerPrefs.SetInt ("PlayerCount", PlayerPrefs.GetInt ("PlayerCount", 0) + 1);
						//Save the name of the player to be the PlayerName+PlayerCount(=1,2,3..)
						PlayerPrefs.SetString ("PlayerName" + PlayerPrefs.GetInt ("PlayerCount", 1).ToString (), newPlayerName);
						//Clear the field, so the next entry starts empty
						newPlayerName = string.Empty;
					}
					//show players again
					listPlayers ();
					showPlayers (true);
				////player name button click
				}else if (hit.transform.name.StartsWith ("Player"))
				{
					//Write which user is counted
					Debug.Log ("Clicked on: "+hit.transform.GetComponent<TextMesh>().text);
					//Start the app with that user
                    //set Preferences Active player
                    
					PlayerPrefs.SetString ("ActivePlayer", hit.transform.GetComponent<TextMesh>().text);

                    //NextScreen
                    Application.LoadLevel("Launcher");
				}
			}
		}
	}
	//enter a new player name:
	private void OnGUI()
	{
		// The field is drawn only while entry is open, and input is capped at 25 characters.
		if(newPlayerVisible)
			{
				//if pressed, write text
				newPlayerName = GUI.TextField(new Rect (left, top, width, height), newPlayerName, 25, username_Style);
			}
	}
	
	private void listPlayers()
	{
		//get same player count as created before
		int playerCount = PlayerPrefs.GetInt ("PlayerCount", 0);
		Debug.Log ("PlayerCount: " + playerCount);
		//iterate through all possbile player names:
		//There are only 5 cubes available for choosing players, and to find out which one you click on, you must refer to the name of the cube.
		//What the for loop does:  put the names of the newest five players into the player's cube names.
		int olderPlayers = playerCount - Mathf.Min (playerCount, 5);
		for (int i= Mathf.Min (playerCount, 5); i>0; i--)
		{
			// Slots fill from the bottom. With PlayerCount 3, PlayerName3 goes to Player3,
			// PlayerName2 to Player4 and PlayerName1 to Player5. With PlayerCount 7, PlayerName7
			// goes to Player1 and PlayerName3 to Player5. Slots above the count keep their scene text.
			Debug.Log ("Player"+i);
			//Finds the gameobject and sets the name of the gameobject to the PlayerName+playercount
			//write data from the newest players
			GameObject.Find ("Player" + (6-i)).GetComponent<TextMesh> ().text = PlayerPrefs.GetString ("PlayerName" + (olderPlayers + i), string.Empty);
			Debug.Log ("PlayerName: " + PlayerPrefs.GetString ("PlayerName" + (olderPlayers + i), string.Empty));
		}
		
	}
	//show players on or off:
	private void showPlayers(bool visible)
	{
		// Only z changes here. In the shown calls, -1 is used for shown and 1 for hidden, while x
		// and y stay fixed.
		if(visible)
		{
			GameObject.Find ("Player1").transform.position = new Vector3 (0, 4.3f, -1);
			GameObject.Find ("Player2").transform.position = new Vector3 (0, 3.6f, -1);
			GameObject.Find ("Player3").transform.position = new Vector3 (0, 2.9f, -1);
			GameObject.Find ("Player4").transform.position = new Vector3 (0, 2.2f, -1);
			GameObject.Find ("Player5").transform.position = new Vector3 (0, 1.5f, -1);
		}else
		{
			GameObject.Find ("Player1").transform.position = new Vector3 (0, 4.3f, 1);
			GameObject.Find ("Player2").transform.position = new Vector3 (0, 3.6f, 1);
			GameObject.Find ("Player3").transform.position = new Vector3 (0, 2.9f, 1);
			GameObject.Find ("Player4").transform.position = new Vector3 (0, 2.2f, 1);
			GameObject.Find ("Player5").transform.position = new Vector3 (0, 1.5f, 1);
		}
	}
}
