/*
 * When the Player enters this trigger, it swaps the police car and vehicle for the police
 * animation and shows the investigation panel two seconds later. Start_Inves_fnc only raises a
 * flag. The next Update switches from the main camera to the crime room camera, opens the current
 * level's objective panel and clears the flag, so the switch happens only once.
 */
using UnityEngine;
using System.Collections;

public class ParkingScript : MonoBehaviour {

	public static bool ParkingCheck;
	public GameObject Police_Car;
	public GameObject Anim_Police;
	public GameObject Criminal_Room;
	public GameObject MainCamera;
	public GameObject Criminal_Camera;

	public GameObject Invesgt_Panel;
	public GameObject Pause_Button;

	public GameObject Vehicle;


	public GameObject[] Level_Obj_Panel;
	/// <summary>
	/// Set by the button handler and consumed in Update.
	/// </summary>
	private bool check;

	// Use this for initialization
	void Start () {
	
		ParkingCheck = false;
		check = false;
	}
	
	// Update is called once per frame
	void Update () {

		if(check == true)
		{
			Invesgt_Panel.SetActive(false);
			MainCamera.SetActive(false);
			Anim_Police.SetActive(false);
			Criminal_Room.SetActive(true);
			Criminal_Camera.SetActive(true);
			Pause_Button.SetActive(false);

			// Level N opens Level_Obj_Panel[N-1], so the array needs ten entries. Other Task
			// values open no panel.
			if(MainMenuScript.Task == 1)
			{
				Level_Obj_Panel[0].SetActive(true);
			}

			else if(MainMenuScript.Task == 2)
			{
				Level_Obj_Panel[1].SetActive(true);
			}

			else if(MainMenuScript.Task == 3)
			{
				Level_Obj_Panel[2].SetActive(true);
			}

			else if(MainMenuScript.Task == 4)
			{
				Level_Obj_Panel[3].SetActive(true);
			}

			else if(MainMenuScript.Task == 5)
			{
				Level_Obj_Panel[4].SetActive(true);
			}

			else if(MainMenuScript.Task == 6)
			{
				Level_Obj_Panel[5].SetActive(true);
			}

			else if(MainMenuScript.Task == 7)
			{
				Level_Obj_Panel[6].SetActive(true);
			}

			else if(MainMenuScript.Task == 8)
			{
				Level_Obj_Panel[7].SetActive(true);
			}

			else if(MainMenuScript.Task == 9)
			{
				Level_Obj_Panel[8].SetActive(true);
			}

			else if(MainMenuScript.Task == 10)
			{
				Level_Obj_Panel[9].SetActive(true);
			}


			check = false;
		}


	}

	/// <summary>
	/// Only objects tagged Player start the sequence. Entering again starts another two-second
	/// wait.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			Police_Car.SetActive(false);
			Vehicle.SetActive(false);
			Anim_Police.SetActive(true);
			StartCoroutine(WaitForPolice());
		}
	}

	IEnumerator WaitForPolice()
	{
		yield return new WaitForSeconds(2);
		Invesgt_Panel.SetActive(true);
	}


	public void Start_Inves_fnc()
	{
		check = true;
	}



}
