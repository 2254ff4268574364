using UnityEngine;

public class PoliceManScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Moves forward 2 units per second in local space.
		transform.Translate(Vector3.forward*2*Time.deltaTime);
	}
}
