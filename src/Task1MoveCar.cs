/*
 * Waits five seconds after start, then moves this object forward along its local axis at
 * MovingSpeed units per second, and destroys it on entering any trigger.
 */
using UnityEngine;
using System.Collections;

public class Task1MoveCar : MonoBehaviour {
	
	public float MovingSpeed;
	private bool check;

	// Use this for initialization
	void Start () {

		check = false;
		StartCoroutine(WaitBeforeMoving());
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(check == true)
		{
			transform.Translate(Vector3.forward*MovingSpeed*Time.deltaTime);
		}

	}

	void OnTriggerEnter(Collider other)
	{
		Destroy (gameObject);
	}

	IEnumerator WaitBeforeMoving()
	{
		yield return new WaitForSeconds(5);
		check = true;
	}

}
