using UnityEngine;
using System.Collections.Generic;
using RoadCrossing;


public class RACSVReader : MonoBehaviour {


	// Use this for initialization
	void Start () {
		// Rows are keyed by column header, so the CSV needs Name and Cost columns.
		List<Dictionary<string, object>> data = CSVReader.Read ("NorthPoleEscapeCharacter");
		for(var i=0; i < data.Count; i++) {
			print ("name " + data [i] ["Name"] + " cost "+data [i] ["Cost"]);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
