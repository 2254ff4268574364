using UnityEngine;
using System.Collections;

public class Task2MoveCar : MonoBehaviour {
	
	public float MovingSpeed;
	private bool CollisionCheck;
	public GameObject Exp;
	private bool check;
	
	// Use this for initialization
	void Start () {
		
		CollisionCheck = false;
		check = false;
		StartCoroutine(WaitBeforeMoving());
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Moves after the 5-second delay while CollisionCheck is false.
		if(CollisionCheck == false && check == true)
		{
			transform.Translate(Vector3.forward*MovingSpeed*Time.deltaTime);
		}
		
	}
	
	
	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag == "Player")
		{
			// Hitting the Player stops this car, shows the explosion and plays this object's audio.
			CollisionCheck = true;
			Exp.SetActive(true);
			gameObject.GetComponent<AudioSource>().Play();
		}
	}



	IEnumerator WaitBeforeMoving()
	{
		yield return new WaitForSeconds(5);
		check = true;
	}



}
