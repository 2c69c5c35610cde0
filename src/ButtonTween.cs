using UnityEngine;

/// <summary>
/// Only holds a settings button reference. Start and Update are empty.
/// </summary>
public class ButtonTween : MonoBehaviour {
	
	public GameObject buttonSettings;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
