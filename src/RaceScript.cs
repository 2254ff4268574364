/*
 * While Fire1 is held, sets the car speed to 1 if the speed button is pressed and to 0 otherwise;
 * without Fire1 the speed is left unchanged.
 */
using UnityEngine;

public class RaceScript : MonoBehaviour {

	private bool SpeedBtn;
	public jCar car;

	// Use this for initialization
	void Start () {

	
	}
	
	
	void FixedUpdate() {

		if (Input.GetButton("Fire1") && SpeedBtn)
		{
			car.speed = 1f;
		} 

		else if(Input.GetButton("Fire1") && !SpeedBtn)
		{

			car.speed = 0f;
		}
	}


	public void OnSpeedBtn(bool btnIsPressed) {
		SpeedBtn = btnIsPressed;
	}




}
