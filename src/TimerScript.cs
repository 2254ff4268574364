/*
 * Counts down a minutes-and-seconds clock while startime is true. When minutes drop below zero it
 * freezes time, hides the current level's object panel and shows game over. On even levels it also
 * shows the review panel if no review is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerScript : MonoBehaviour {

	public GameObject InGame_panel;
	public GameObject GameOver_panel;
	public GameObject Review_Panel;
	private string timedis;
	public static float sec;
	private int min;
	public Text Timer_Text;
	
	public bool startime;

	public GameObject[] Object_Panels;
	
	// Use this for initialization
	void Start () {
	
		// Levels up to 5 start at 60 s with 1 min, which gives about two minutes. Later levels
		// start at 30 s, which gives about ninety seconds.
		if(MainMenuScript.Task<=5)
		{
			sec = 60f;
			min = 1;
		}

		else
		{
			sec = 30f;
			min = 1;
		}
	}
	
	// Update is called once per frame
	void Update () {


		if(startime == true)
		{
			sec -= Time.deltaTime;
			// Floor reaches 0 once sec falls below 1, so each minute rolls over about a second
			// early. At that point sec refills to 60 and min drops by one.
			if(Mathf.Floor(sec)<=0)
			{
				sec=60;
				min= min-1;	
			}
			
			timedis = min.ToString()+":"+Mathf.Floor(sec).ToString();
			Timer_Text.text = timedis;
		}

		// This check runs even when startime is false. Setting timeScale to 0 makes deltaTime 0,
		// which halts time-based motion until timeScale is reset.
		if(min<0)
		{
			Time.timeScale = 0;

			if(MainMenuScript.Task == 1)
			{
				Object_Panels[0].SetActive(false);
			}
			
			else if(MainMenuScript.Task == 2)
			{
				Object_Panels[1].SetActive(false);
			}
			
			else if(MainMenuScript.Task == 3)
			{
				Object_Panels[2].SetActive(false);
			}
			
			else if(MainMenuScript.Task == 4)
			{
				Object_Panels[3].SetActive(false);
			}
			
			else if(MainMenuScript.Task == 5)
			{
				Object_Panels[4].SetActive(false);
			}
			
			else if(MainMenuScript.Task == 6)
			{
				Object_Panels[5].SetActive(false);
			}
			
			else if(MainMenuScript.Task == 7)
			{
				Object_Panels[6].SetActive(false);
			}
			
			else if(MainMenuScript.Task == 8)
			{
				Object_Panels[7].SetActive(false);
			}
			
			else if(MainMenuScript.Task == 9)
			{
				Object_Panels[8].SetActive(false);
			}
			
			else if(MainMenuScript.Task == 10)
			{
				Object_Panels[9].SetActive(false);
			}

			InGame_panel.SetActive(false);
			GameOver_panel.SetActive(true);

			if(MainMenuScript.Task%2==0 && PlayerPrefs.GetInt("Review")==0)
			{
				Review_Panel.SetActive(true);
			}
			
		}
	}
}
