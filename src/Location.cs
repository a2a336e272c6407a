/*
 * Runs one hidden-object location: it reads the location's text asset into lists of special,
 * hidden, cover and trigger objects, places their sprites as children of the background, and keeps
 * a side list of the names still to find. Update turns touch pinches and the scroll wheel into
 * background zoom, turns a mouse drag into panning, and treats a release near the press point as a
 * click that is raycast into buttons and objects. Progress is shared through PlayerPrefs keys
 * built from the active player and location names, so found objects, hints and skips persist
 * between visits. Finding the last listed object shows the farewell dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Location : MonoBehaviour {
	private string player;
	private string location;
	private string welcome;
	private string bye;
	private float height;
	private float width;
	private float centerX;
	private float centerY;
	/// <summary>
	/// Holds half the background height in world units, derived in loadLocationFile from the
	/// background sprite size.
	/// </summary>
	private float ortho;
	private float maxOrtho;
	private float minOrtho;
	/// <summary>
	/// Despite the names, minX is the largest x the background centre may take and maxX the
	/// smallest; likewise maxY caps y from above and minY from below.
	/// </summary>
	private float minX;
	private float minY;
	private float maxX;
	private float maxY;
	private Camera cam;
	private Vector3 backgroundStartPosition;

	private Vector3 clickPoint;
	private Vector3 backgroundStartZoomScale;

	/// <summary>
	/// Working copy of the level file's lines, consumed from the front as each section is parsed.
	/// </summary>
	private List<string> locLines=new List<string>();
	private List<HiddenObject> specials=new List<HiddenObject>();
	private List<HiddenObject> hiddenObjects=new List<HiddenObject>();
	private List<HiddenObject> coverObjects=new List<HiddenObject>();
	private List<HiddenObject> triggerObjects=new List<HiddenObject>();
	/// <summary>
	/// Pinch and scroll zoom only apply when the new x scale lies strictly between these two
	/// values.
	/// </summary>
	private float minZoom = 1;
	private float maxZoom = 4;
	
	private int specialCount;
	private int hiddenCount;
	private int coverCount;
	private int triggerCount;
	
	private float mouseScroll;
	private string[] lines;
	private TextAsset levelText;
	/// <summary>
	/// Touch positions captured when a pinch begins; later frames measure finger spread against
	/// them.
	/// </summary>
	private Touch tOne;
	private Touch tTwo;

    private Vector3 startMouse;
    private Vector3 presentMouse;
    /// <summary>
    /// canScroll is true while a mouse drag is in progress; canZoom is true from the start of a
    /// pinch until every finger lifts, and blocks dragging and clicks meanwhile.
    /// </summary>
    private bool canScroll;
	private bool canZoom;
    private GameObject background;
	// Use this for initialization
	void Start () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		player=PlayerPrefs.GetString("ActivePlayer");
		location=PlayerPrefs.GetString("ActiveLocation");
		// The file must be parsed first: it sets the background sprite and fills the object lists
		// that the graphics and the side list read.
		loadLocationFile();
		loadLocationGraphics();
		addUIText();
	    loadWelcome();
	    GameObject cameraObject=GameObject.Find("Camera");
	    cam = cameraObject.camera;
	    if(cam==null){
		    // Falls back to the second camera in the scene when the object named "Camera" carries
		    // none.
		    cam=Camera.allCameras[1];
	    }
		background.transform.position = new Vector3(3.125f,0,0);
		updateBackgroundBounds();
	}
	/// <summary>
	/// Pins listBack to the screen's left edge and computes the range for the background centre, so
	/// the background's edges never pull inside the area between listBack and the right screen
	/// edge. Sizes assume 100 pixels per world unit. Example: orthographic size 5 at aspect 1.6
	/// puts the right edge at 8; a 256-pixel listBack at scale 1 has half width 1.28, moving
	/// screenStart.x from -8 to -5.44; a 2048-pixel background has half width 10.24, so x is held
	/// between maxX = -2.24 and minX = 4.8.
	/// </summary>
	private void updateBackgroundBounds(){
		Vector3 screenStart = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
		GameObject listBack=GameObject.Find("listBack");
	
		float lWidth = listBack.GetComponent<SpriteRenderer>().sprite.texture.width/2f;
		 
		lWidth=(lWidth/100f) * listBack.transform.localScale.x;

		screenStart.x+=lWidth;
		listBack.transform.position = new Vector3(screenStart.x,0,listBack.transform.position.z);
		cam.orthographicSize=Camera.main.orthographicSize;
		
		// Moves screenStart from listBack's centre to its right edge, where the background's
		// visible area begins.
		screenStart.x+=lWidth;
		 
		float bWidth=background.GetComponent<SpriteRenderer>().sprite.texture.width/2f / 100f * background.transform.localScale.x;
		float bHeight=background.GetComponent<SpriteRenderer>().sprite.texture.height/2f/ 100f* background.transform.localScale.y;

		minX = screenStart.x + bWidth;
		minY = -(screenStart.y + bHeight);
		Debug.Log("Camera: "+Camera.main.orthographicSize*Camera.main.aspect);
		Debug.Log("Background: "+bWidth);
		Debug.Log("MinX: "+minX);
		maxX = (Camera.main.orthographicSize*Camera.main.aspect) - bWidth;
		maxY = -(Camera.main.orthographicSize - bHeight);
		Debug.Log("maxX: "+maxX+", "+maxY);
		if (background.transform.position.x > minX) {
			background.transform.position = new Vector3(minX,background.transform.position.y,background.transform.position.z);
		}			
		if (background.transform.position.y < minY) {
			background.transform.position = new Vector3(background.transform.position.x,minY,background.transform.position.z);
		}
		// When the background is narrower or shorter than the visible area the two limits cross,
		// and these later checks win, so the result is maxX or maxY.
		if (background.transform.position.x < maxX) {
			background.transform.position = new Vector3(maxX,background.transform.position.y,background.transform.position.z);
		}			
		if (background.transform.position.y > maxY) {
			background.transform.position = new Vector3(background.transform.position.x,maxY,background.transform.position.z);
		}
	}
	// Update is called once per frame
	void Update () {
		if(Input.touches.Length==0&&canZoom){
			canZoom=false;
			canScroll=false;
		}
		// A second finger starts a pinch: the starting touches and scale are stored once, and the
		// pinch lasts until no touches remain.
		if(Input.touches.Length>1&&!canZoom){
			tOne=Input.GetTouch(0);	
			tTwo=Input.GetTouch(1);	
			canZoom=true;
            backgroundStartZoomScale=background.transform.localScale;
		}
		if(Input.touches.Length>1&&canZoom){
			Touch tOneNow=Input.GetTouch(0);	
			Touch tTwoNow=Input.GetTouch(1);	
			
			float distanceStart=Vector2.Distance(tOne.position,tTwo.position);
			float distanceNow=Vector2.Distance(tOneNow.position,tTwoNow.position);
			// Every 100 pixels of added finger spread adds 1 to the scale: spreading from 200 to
			// 350 pixels at a start scale of 1 gives 2.5, which is applied because it lies inside
			// (1, 4); a step out of range leaves the last scale in place.
			float zScale=(distanceNow-distanceStart)/100;
			if(backgroundStartZoomScale.x+zScale > minZoom  && backgroundStartZoomScale.x+zScale < maxZoom){
				background.transform.localScale=new Vector3(backgroundStartZoomScale.x+zScale,backgroundStartZoomScale.y+zScale,1);
			}
			// Bounds depend on the background's scaled size, so they are recomputed after any zoom
			// step.
			updateBackgroundBounds();
		}else if((mouseScroll=Input.GetAxis("Mouse ScrollWheel")) != 0){
			if(background.transform.localScale.x+mouseScroll > minZoom  && background.transform.localScale.x+mouseScroll < maxZoom){
				background.transform.localScale=new Vector3(background.transform.localScale.x+mouseScroll,background.transform.localScale.y+mouseScroll,1);
			}
			updateBackgroundBounds();
		}

		 if(Input.GetMouseButtonDown(0) && !canZoom){
            startMouse = cam.ScreenToWorldPoint(Input.mousePosition);
            canScroll = true;
            backgroundStartPosition = background.transform.position;
        }
        // presentMouse was last set by the drag block in an earlier frame, so a release counts as
        // a click when the pointer had moved under 0.05 world units from the press point by then.
        if(Input.GetMouseButtonUp(0) && !canZoom){
            canScroll=false;
            if (Vector3.Distance(startMouse, presentMouse) < 0.05f) {
					clickPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					RaycastHit2D hit = Physics2D.Raycast(clickPoint,Vector2.zero);
					if(hit.collider!=null ){
						Debug.Log("Hit: "+hit.transform.name);
						// Each button name is checked in turn and processHit runs after them for
						// any collider hit, so a button click is also matched against the object
						// lists.
						if(hit.transform.name.Equals("btnBack")){
							Application.LoadLevel("Launcher");
						}
						if(hit.transform.name.Equals("btnHelp")){
							loadHelp();
						}
						if(hit.transform.name.Equals("btnCancel")){
							Destroy(GameObject.Find("helpDialog(Clone)"));
						}
						if(hit.transform.name.Equals("btnSkip")){
							PlayerPrefs.SetString(player+"_"+location+"_skipped","true");
							Application.LoadLevel("Launcher");
						}
						if(hit.transform.name.Equals("btnHint")){
							Destroy(GameObject.Find("helpDialog(Clone)"));
							processHint();
						}
						if(hit.transform.name.Equals("btnOk")){
							Destroy(GameObject.Find("messageDialog(Clone)"));
						}
						if(hit.transform.name.Equals("btnEnd")){
							Application.LoadLevel("Launcher");
						}
						processHit(hit);
					}
				}
        }
        if (canScroll && !canZoom){
            presentMouse = cam.ScreenToWorldPoint(Input.mousePosition);
            float deltaX = startMouse.x - presentMouse.x;
            float deltaY = startMouse.y - presentMouse.y;
            // Only horizontal movement past 0.05 world units starts moving the background;
            // vertical movement alone leaves it where it is.
            if ((deltaX > 0.05f)||(deltaX < -0.05f))
            {
                background.transform.position = new Vector3(backgroundStartPosition.x - deltaX, backgroundStartPosition.y - deltaY, backgroundStartPosition.z);
			
				if (background.transform.position.x > minX) {
					background.transform.position = new Vector3(minX,background.transform.position.y,background.transform.position.z);
				}			
				if (background.transform.position.y < minY) {
					background.transform.position = new Vector3(background.transform.position.x,minY,background.transform.position.z);
				}
				if (background.transform.position.x < maxX) {
					background.transform.position = new Vector3(maxX,background.transform.position.y,background.transform.position.z);
				}			
				if (background.transform.position.y > maxY) {
					background.transform.position = new Vector3(background.transform.position.x,maxY,background.transform.position.z);
				}
            }
        }
	}
	private void loadWelcome(){
		GameObject md=(GameObject)Instantiate(Resources.Load("messageDialog"));
		md.GetComponentInChildren<SmartTextMesh>().UnwrappedText=welcome;
 		// The dialog's first child shows the location name with its first letter upper-cased.
 		md.transform.GetChild(0).GetComponent<TextMesh>().text=location[0].ToString().ToUpper()+location.Substring(1);
	}
	private void loadBye(){
		GameObject md=(GameObject)Instantiate(Resources.Load("messageDialogEnd"));
		md.GetComponentInChildren<SmartTextMesh>().UnwrappedText=bye;
 		md.transform.GetChild(0).GetComponent<TextMesh>().text=location[0].ToString().ToUpper()+location.Substring(1);
	}
	private void loadHelp(){
		Instantiate(Resources.Load("helpDialog"));
		// A player with no stored hint count starts with 3 hints.
		GameObject.Find("btnHint").GetComponentInChildren<TextMesh>().text="Hint("+PlayerPrefs.GetInt(player+"_hints",3).ToString()+")";
	}
	/// <summary>
	/// Rebuilds the side list of names still to find: every UIText-tagged object except the
	/// "Hidden" template is destroyed, then the template is cloned once per unfound hidden object
	/// at y = 2.5, 2.0, 1.5 and so on. With nothing left to find the location ends, even when
	/// called from Start.
	/// </summary>
	private void addUIText(){
		GameObject[] tObjects=GameObject.FindGameObjectsWithTag("UIText");
		
		foreach(GameObject tObject in tObjects){
			if(!tObject.name.Equals("Hidden")){
				Destroy(tObject);
			}
		}
		float count=0;
		foreach(HiddenObject hiddenObject in hiddenObjects){
			if(!hiddenObject.found){
				GameObject tGameObject=GameObject.Find("Hidden");
				GameObject goTxt=(GameObject)Instantiate(tGameObject);
				goTxt.GetComponent<TextMesh>().text=hiddenObject.name;
				goTxt.transform.parent=tGameObject.transform.parent;
				goTxt.transform.position= new Vector3(tGameObject.transform.position.x,2.5f-(.5f*count),-7f);
				goTxt.transform.localScale=tGameObject.transform.localScale;
				count++;
			}
		}
		if(count==0){
			endLocation();
		}
	}
	private void endLocation(){
		// Stores 100 under the player name joined directly to the location name, with no
		// separator.
		PlayerPrefs.SetInt(player+location,100);
		loadBye();
	}
	private void processHint(){
		int hints=PlayerPrefs.GetInt(player+"_hints",3);
		// With every object found there is nothing left to hint, and a marker still out is not doubled.
		if((hints>0||player.Equals("MasterTester")) && hiddenObjects.Exists(o=>!o.found) && !hiddenObjects.Exists(o=>o.hinted)){
			GameObject hintMarker=(GameObject)Instantiate(Resources.Load("Hinter"));
			int t=0;
			HiddenObject hintedObject=hiddenObjects[t];
			// Takes the first unfound object in file order; the Exists check above means this loop
			// stops before it runs past the list.
			while(hintedObject.found){
				t++;
				hintedObject=hiddenObjects[t];
			}
			hintedObject.hinted=true;
			GameObject hintedGameObject=GameObject.Find(hintedObject.name);
			hintMarker.transform.position=new Vector3(hintedGameObject.transform.position.x,hintedGameObject.transform.position.y,-2);
			float scale=hintedGameObject.GetComponent<SpriteRenderer>().sprite.texture.width;
			if(hintedGameObject.GetComponent<SpriteRenderer>().sprite.texture.height>scale){
				scale=hintedGameObject.GetComponent<SpriteRenderer>().sprite.texture.height;
			}
			// The marker is sized from the sprite's larger side: a 500-pixel side gives a scale of
			// 2.
			scale=scale/25f/10f;
			hintMarker.transform.localScale=new Vector3(scale,scale,scale);
			// Parenting to the background makes the marker pan and zoom with the scene.
			hintMarker.transform.parent=background.transform;
			PlayerPrefs.SetInt(player+"_hints",hints-1);
		}
	}
	private void processHit(RaycastHit2D hit){
		foreach(HiddenObject special in specials){
			// Specials match when the lower-cased hit name plus ".png" equals their sprite string;
			// each shows its message once and does not stop the search.
			if(special.sprite.Equals(hit.transform.name.ToLower()+".png") && !special.found){
				GameObject md=(GameObject)Instantiate(Resources.Load("messageDialog"));
				md.GetComponentInChildren<SmartTextMesh>().UnwrappedText=special.message;
 				md.transform.GetChild(0).GetComponent<TextMesh>().text=hit.transform.name;
 				special.found=true;
			}
		}
		foreach(HiddenObject hiddenObject in hiddenObjects){
			if(hiddenObject.name.Equals(hit.transform.name) && !hiddenObject.found){
				PlayerPrefs.SetString(player+"_"+location+"_"+hit.transform.name,"Found");
				hiddenObject.visible=false;
				hiddenObject.found=true;
				// The found object stays in the scene but moves to z 11, outside every z value
				// that trigger clicks toggle.
				hit.transform.position= new Vector3(hit.transform.position.x,hit.transform.position.y,11);
				addUIText();
				if(hiddenObject.hinted){
					hiddenObject.hinted=false;
					// Only one marker exists at a time because processHint refuses while any
					// object is hinted.
					GameObject hinter=GameObject.Find("Hinter(Clone)");
					Destroy(hinter);
				}
				return;
			}
		}
		foreach(HiddenObject triggerObject in triggerObjects){
			if(triggerObject.name.Equals(hit.transform.name)){
				foreach(string triggeredObjectName in triggerObject.triggeredObjects){
					// Tries the name before the first dot, then the full string, since cover and
					// trigger objects are named after their full sprite string while hidden
					// objects use their listed name.
					GameObject go=GameObject.Find(triggeredObjectName.Split('.')[0]);
					if(go==null){
						go=GameObject.Find(triggeredObjectName);
					}
					// A hidden object found on an earlier visit has no GameObject to show or hide.
					if(go==null){
						continue;
					}
					// Each pair swaps a positive z with a negative one: 1 and -1 for triggers, 3
					// and -2 for hidden objects, 2 and -3 for covers. The pairs share no value, so
					// each object moves at most once per click.
					if(go.transform.position.z == 1){
						go.transform.position= new Vector3(go.transform.position.x,go.transform.position.y,-1);
					}else if(go.transform.position.z == -1){
						go.transform.position= new Vector3(go.transform.position.x,go.transform.position.y,1);
					}
					if(go.transform.position.z == 3){
						go.transform.position= new Vector3(go.transform.position.x,go.transform.position.y,-2);
					}else if(go.transform.position.z == -2){
						go.transform.position= new Vector3(go.transform.position.x,go.transform.position.y,3);
					}
					if(go.transform.position.z == 2){
						go.transform.position= new Vector3(go.transform.position.x,go.transform.position.y,-3);
					}else if(go.transform.position.z == -3){
						go.transform.position= new Vector3(go.transform.position.x,go.transform.position.y,2);
					}
				}
				return;
			}
		}
	}
	private void loadLocationGraphics(){
		foreach(HiddenObject ho in hiddenObjects){
			// Hidden objects already stored as found get no GameObject.
			if(PlayerPrefs.GetString(player+"_"+location+"_"+ho.name,"NotFound").Equals("NotFound")){
				GameObject go=new GameObject();
				go.AddComponent<SpriteRenderer>();
				go.GetComponent<SpriteRenderer>().sprite=Resources.Load<Sprite>("Level Graphics/"+ho.sprite.Split('.')[0]);
				float x=ho.x;
				float y=ho.y;
				float z=1;
				// File coordinates give the sprite's top-left pixel in the background image with y
				// pointing down; adding half the texture size gives its centre. Integer division
				// drops the odd pixel.
				x+=go.GetComponent<SpriteRenderer>().sprite.texture.width/2;
				y+=go.GetComponent<SpriteRenderer>().sprite.texture.height/2;
				// Converts to world units around the background centre with y flipped: on a 2048
				// by 1536 background, a 100 by 50 sprite listed at (1000, 700) has its centre at
				// (1050, 725) and lands at (0.26, 0.43).
				x=(x-centerX)/100;
				y=(centerY-y)/100;
				if(ho.visible){
					z=-1;
				}else{
					z=3;
				}
				go.transform.position= new Vector3(x,y,z);
				go.name=ho.name;
				go.AddComponent<PolygonCollider2D>();
				go.tag="HiddenObject";
				go.transform.parent=background.transform;
			}
		}
		// Cover objects get no collider, so the click raycast never reports them.
		foreach(HiddenObject ho in coverObjects){
			GameObject go=new GameObject();
			go.AddComponent<SpriteRenderer>();
			go.GetComponent<SpriteRenderer>().sprite=Resources.Load<Sprite>("Level Graphics/"+ho.sprite.Split('.')[0]);
			float x=ho.x;
			float y=ho.y;
			float z=1;
			x+=go.GetComponent<SpriteRenderer>().sprite.texture.width/2;
			y+=go.GetComponent<SpriteRenderer>().sprite.texture.height/2;
			x=(x-centerX)/100;
			y=(centerY-y)/100;
			if(ho.visible){
				z=-3;
			}else{
				z=2;
			}
			go.transform.position= new Vector3(x,y,z);
			if(ho.name==null){
				// Unnamed objects take their sprite string, extension included, with its first
				// letter upper-cased.
				ho.name=ho.sprite[0].ToString().ToUpper()+ho.sprite.Substring(1);
			}
			go.name=ho.name;
			go.transform.parent=background.transform;
		}
		foreach(HiddenObject ho in triggerObjects){
			GameObject go=new GameObject();
			go.AddComponent<SpriteRenderer>();
			go.GetComponent<SpriteRenderer>().sprite=Resources.Load<Sprite>("Level Graphics/"+ho.sprite.Split('.')[0]);
			float x=ho.x;
			float y=ho.y;
			float z=1;
			x+=go.GetComponent<SpriteRenderer>().sprite.texture.width/2;
			y+=go.GetComponent<SpriteRenderer>().sprite.texture.height/2;
			x=(x-centerX)/100;
			y=(centerY-y)/100;
			if(ho.visible){
				z=-3;
			}else{
				z=1;
			}
			go.transform.position= new Vector3(x,y,z);
			if(ho.name==null){
				ho.name=ho.sprite[0].ToString().ToUpper()+ho.sprite.Substring(1);
			}
			go.name=ho.name;
			go.transform.parent=background.transform;
			// The collider lets clicks reach the trigger; processHit matches it by the name set
			// above.
			go.AddComponent<PolygonCollider2D>();
		}
	}
	private void loadLocationFile(){
		levelText=Resources.Load<TextAsset>("Level Texts/"+location);
		// Windows line endings are normalised so each entry is one list element without a trailing
		// carriage return.
		lines=levelText.text.Replace("\r\n", "\n").Split(new char[1] {'\n'});
		locLines=new List<string>(lines);
		// The first line of the file is dropped unread; each section below likewise starts by
		// dropping one line before reading its count or value.
		locLines.RemoveAt(0);
		Debug.Log("Loading: "+locLines.Count);
		background=GameObject.Find("background");
		background.GetComponent<SpriteRenderer>().sprite=Resources.Load<Sprite>("Level Graphics/"+locLines[0].Split('.')[0]);
		locLines.RemoveAt(0);
		locLines.RemoveAt(0);
		width=background.GetComponent<SpriteRenderer>().sprite.texture.width;
		height=background.GetComponent<SpriteRenderer>().sprite.texture.height;
		Debug.Log(width+", "+height);
		centerX=width/2;
		centerY=height/2f;
		ortho=((height/2f)/100f);
		// Sets the main camera so the background's full height fills the screen at scale 1: a
		// 1536-pixel-high image gives 7.68.
		Camera.main.orthographicSize=maxOrtho=ortho;
		minOrtho=maxOrtho/4f;
		welcome=locLines[0];
		locLines.RemoveAt(0);
		locLines.RemoveAt(0);
		bye=locLines[0];
		locLines.RemoveAt(0);
		locLines.RemoveAt(0);
		specialCount=int.Parse(locLines[0]);
		locLines.RemoveAt(0);
		int t;
		HiddenObject ho;
		for(t=0;t<specialCount;t++){
			ho=new HiddenObject();
			ho.sprite=locLines[0];
			locLines.RemoveAt(0);
			ho.message=locLines[0];
			locLines.RemoveAt(0);
			specials.Add(ho);
			Debug.Log(ho.sprite+": "+ho.message);
		}
		locLines.RemoveAt(0);
		hiddenCount=int.Parse(locLines[0]);
		locLines.RemoveAt(0);
		HiddenObject hob;
		// Each hidden object takes five lines: name, sprite, x, y and a "True" or "False"
		// visibility, which bool.Parse requires.
		for(t=0;t<hiddenCount;t++){
			hob=new HiddenObject();
			hob.name=locLines[0];
			hob.sprite=locLines[1];
			hob.x=float.Parse(locLines[2]);
			hob.y=float.Parse(locLines[3]);
			hob.visible=bool.Parse(locLines[4]);
			hiddenObjects.Add(hob);
			// The found flag is restored from PlayerPrefs so the side list and hints skip objects
			// found on earlier visits.
			if(PlayerPrefs.GetString(player+"_"+location+"_"+hob.name,"NotFound").Equals("Found")){
				hob.found=true;
			}
			locLines.RemoveRange(0,5);
		}
		locLines.RemoveAt(0);
		coverCount=int.Parse(locLines[0]);
		locLines.RemoveAt(0);
		HiddenObject coverObj;
		for(t=0;t<coverCount;t++){
			coverObj=new HiddenObject();
			coverObj.sprite=locLines[0];
			coverObj.x=float.Parse(locLines[1]);
			coverObj.y=float.Parse(locLines[2]);
			coverObj.visible=bool.Parse(locLines[3]);
			coverObjects.Add(coverObj);
			locLines.RemoveRange(0,4);
		}
		locLines.RemoveAt(0);
		triggerCount=int.Parse(locLines[0]);
		locLines.RemoveAt(0);
		HiddenObject triggerObj;
		int count; 
		int u;
		string triggeredName;
		// Each trigger takes five fixed lines (sprite, x, y, visibility, target count) followed by
		// that many target names.
		for(t=0;t<triggerCount;t++){
			triggerObj=new HiddenObject();
			triggerObj.sprite=locLines[0];
			triggerObj.x=float.Parse(locLines[1]);
			triggerObj.y=float.Parse(locLines[2]);
			triggerObj.visible=bool.Parse(locLines[3]);
			count=int.Parse(locLines[4]);
			for(u=0;u<count;u++){
				triggeredName=locLines[5+u];
				// Target names get an upper-case first letter so they match the GameObject names
				// given to the objects they toggle.
				triggeredName=triggeredName[0].ToString().ToUpper()+triggeredName.Substring(1);
				triggerObj.triggeredObjects.Add(triggeredName);
			}
			triggerObjects.Add(triggerObj);
			locLines.RemoveRange(0,5+count);
		}
		Debug.Log("Hidden Objects: "+hiddenObjects.Count);
		Debug.Log("Cover Objects: "+coverObjects.Count);
		Debug.Log("Trigger Objects: "+triggerObjects.Count);
	}
}
