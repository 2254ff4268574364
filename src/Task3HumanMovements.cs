/*
 * Keeps this character idle for five seconds, then walks it forward at MovingSpeed. Once
 * ExplosionScript reports an explosion, it shows DeadPerson and deactivates itself, which also
 * stops this Update.
 */
using UnityEngine;
using System.Collections;

public class Task3HumanMovements : MonoBehaviour {
	
	public float MovingSpeed;
	public GameObject DeadPerson;
	
	private Animator Anim;
	private bool check;
	
	// Use this for initialization
	void Start () {
		
		Anim = gameObject.GetComponent<Animator>();
		Anim.SetFloat ("speed", 0);
		Anim.SetInteger ("randomint", 75);
		check = false;
		StartCoroutine(WaitBeforeMoving());
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(check == true)
		{
			if(ExplosionScript.ExplosionCheck == false)
			{
				transform.Translate(Vector3.forward*MovingSpeed*Time.deltaTime);
			}
			
			else
			{
				DeadPerson.SetActive(true);
				gameObject.SetActive(false);
			}
		}
		
	}
	
	
	
	IEnumerator WaitBeforeMoving()
	{
		yield return new WaitForSeconds(5);
		check = true;

		// Switches the animator from the idle values set in Start to walking.
		Anim.SetFloat ("speed", 0.3f);
		Anim.SetInteger ("randomint", 0);
	}
}
