using UnityEngine;

/// <summary>
/// Ends a case in "Test": four pieces of evidence solve it and open the next case; the buttons of the
/// end panels lead back to the menu or to the store page.
/// </summary>
public class GameControlScript : MonoBehaviour {

	/// <summary>
	/// Set when leaving a case, so the main menu opens on the case selection panel.
	/// </summary>
	public static bool Selection_check;

	/// <summary>
	/// True once the case is solved; PointerScript then points at the hospital.
	/// </summary>
	public static bool check;

	public GameObject LevelComplete_panel;
	public TimerScript Timer;

	// Use this for initialization
	void Start () {

		check = false;
		// Count is static, so a finished case would otherwise solve the next one at once.
		ObjectCollectionScript.Count = 0;
	}
	
	// Update is called once per frame
	void Update () {

		if(check == false && ObjectCollectionScript.Count == 4)
		{
			check = true;
			Timer.startime = false;
			LevelComplete_panel.SetActive(true);

			// Saved Task N opens cases 1 to N in the menu; replaying an earlier case lowers nothing.
			if(PlayerPrefs.GetInt("Task") < MainMenuScript.Task + 1)
			{
				PlayerPrefs.SetInt("Task", MainMenuScript.Task + 1);
			}
		}
	}

	public void Menu_FNC()
	{
		Selection_check = true;
		Application.LoadLevelAsync("MainMenu");
	}

	/// <summary>
	/// Stores Review 1, so TimerScript stops offering the review panel, and opens the store page.
	/// </summary>
	public void Review_FNC()
	{
		PlayerPrefs.SetInt("Review",1);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.detectivegame");
	}
}
