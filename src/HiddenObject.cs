using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Data for one hidden object in a scene; found and hinted start false and visible starts true.
/// </summary>
public class HiddenObject : MonoBehaviour {

	public bool special;
	public string sprite;
	public string message;

	public string name;
	public float x;
	public float y;

	public bool isCover;
	public bool isTrigger;

	public bool found = false;
	public bool hinted = false;

	public bool visible = true;
	public List<string> triggeredObjects = new List<string>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
}
