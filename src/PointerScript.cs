using UnityEngine;

public class PointerScript : MonoBehaviour {

	public GameObject Target;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	
		// Points at the tag "Accd" until GameControlScript.check is true, then at "Hosp".
		if(GameControlScript.check == false)
		{
			Target = GameObject.FindGameObjectWithTag("Accd");
		}
		
		else 
		{
			Target = GameObject.FindGameObjectWithTag("Hosp");
		}

		// Runs a tag search every frame.
		transform.LookAt(Target.transform);
		}
}
