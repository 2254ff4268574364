/*
 * Runs the main menu. On start it writes first-run defaults to PlayerPrefs, restores the sound and
 * music toggles, unlocks level buttons up to the stored progress and shows the stored dollar
 * total. Button handlers flip the sound and music toggles and save them, open store pages, quit,
 * close the selection panels and show ads. Loading_FNC stores the chosen level in the static Task
 * before loading the game scene, and the gameplay scripts read that static to pick their per-level
 * objects, panels and timer length.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour {

	public GameObject QuitPanel;
	public GameObject SoundON_Btn;
	public GameObject SoundOFF_Btn;
	public GameObject MusicON_Btn;
	public GameObject MusicOFF_Btn;
	
	public Text DollarsText1;
	public Text DollarsText2;
	
	public GameObject Sound;
	public GameObject Music;

	public Button Mark1;
	public Button Mark2;
	public Button Mark3;
	public Button Mark4;
	public Button Mark5;
	public Button Mark6;
	public Button Mark7;
	public Button Mark8;
	public Button Mark9;
	public Button Mark10;
	/// <summary>
	/// Locks[i] is the padlock overlay for button Mark(i+2). Mark1 has no padlock, so full progress
	/// needs at least nine entries.
	/// </summary>
	public GameObject[] Locks;
	
	public GameObject GUI_Canvas;
	public GameObject MainCamera;
	public GameObject Selection_Panel_1;
	public GameObject Selection_Panel_2;
	
	public GameObject LoadingScreen;
	
	/// <summary>
	/// Level chosen from the menu, 1 to 10, with 0 meaning none picked yet. Because it is static,
	/// it keeps its value across scene loads, which is how the loaded scene learns the level.
	/// </summary>
	public static int Task;

	void Awake()
	{
		// TimerScript sets timeScale to 0 when time runs out, so resetting it here keeps the menu
		// running at normal speed after returning.
		Time.timeScale = 1.0f;
	}

	// Use this for initialization
	void Start () {

		// Starts loading an interstitial so that Show_Ad has one ready.
		AdmobAd.Instance().LoadInterstitialAd(true);

		// Clears the level choice each time the menu opens.
		Task = 0;

		// When the flag is false both selection panels are hidden. When it is true only the first
		// is shown, and the second stays as set in the scene.
		if(GameControlScript.Selection_check == false)
		{
			Selection_Panel_1.SetActive(false);
			Selection_Panel_2.SetActive(false);
		}

		else
		{
			Selection_Panel_1.SetActive(true);
		}


		// GetInt returns 0 for a missing key, so PlayCount 0 marks the first launch. This writes
		// the defaults once: sound and music on, progress at level 1, no review and zero dollars.
		if(PlayerPrefs.GetInt("PlayCount")==0)
		{
			PlayerPrefs.SetInt("Sound",1);
			PlayerPrefs.SetInt("Music",1);
			PlayerPrefs.SetInt("Task",1);
			PlayerPrefs.SetInt("Review",0);
			PlayerPrefs.SetInt("Dollars",0);
			PlayerPrefs.SetInt("PlayCount",1);
		}
		
		// A stored 0 means off. Any other value, including a missing key, counts as on.
		if(PlayerPrefs.GetInt("Sound")==0)
		{
			SoundON_Btn.SetActive(false);
			SoundOFF_Btn.SetActive(true);
			Sound.SetActive(false);
		}
		
		else
		{
			SoundOFF_Btn.SetActive(false);
			SoundON_Btn.SetActive(true);
			Sound.SetActive(true);
		}
		
		if(PlayerPrefs.GetInt("Music")==0)
		{
			MusicON_Btn.SetActive(false);
			MusicOFF_Btn.SetActive(true);
			Music.SetActive(false);
		}
		
		else
		{
			// Music playback is only started when the stored setting is on.
			Music.GetComponent<AudioSource>().Play();
			MusicOFF_Btn.SetActive(false);
			MusicON_Btn.SetActive(true);
			Music.SetActive(true);
		}
		
		
		// The stored Task is the highest unlocked level. Level N enables Mark2 to MarkN and hides
		// Locks[0] to Locks[N-2]; for example, 4 unlocks Mark2, Mark3 and Mark4 and hides Locks[0]
		// to Locks[2]. A value of 1, 0 or less unlocks nothing beyond the first button.
		if(PlayerPrefs.GetInt("Task")==1)
		{
			
		}
		
		else if(PlayerPrefs.GetInt("Task")==2)
		{
			Mark2.interactable = true;
			Locks[0].SetActive(false);
		}
		
		else if(PlayerPrefs.GetInt("Task")==3)
		{
			Mark2.interactable = true;
			Locks[0].SetActive(false);
			
			Mark3.interactable = true;
			Locks[1].SetActive(false);			
		}

		else if(PlayerPrefs.GetInt("Task")==4)
		{
			Mark2.interactable = true;
			Locks[0].SetActive(false);
			
			Mark3.interactable = true;
			Locks[1].SetActive(false);			
			
			Mark4.interactable = true;
			Locks[2].SetActive(false);
			
		}

		else if(PlayerPrefs.GetInt("Task")==5)
		{
			Mark2.interactable = true;
			Locks[0].SetActive(false);
			
			Mark3.interactable = true;
			Locks[1].SetActive(false);			
			
			Mark4.interactable = true;
			Locks[2].SetActive(false);
			
			Mark5.interactable = true;
			Locks[3].SetActive(false);

		}



		else if(PlayerPrefs.GetInt("Task")==6)
		{
			Mark2.interactable = true;
			Locks[0].SetActive(false);
			
			Mark3.interactable = true;
			Locks[1].SetActive(false);			
			
			Mark4.interactable = true;
			Locks[2].SetActive(false);
			
			Mark5.interactable = true;
			Locks[3].SetActive(false);
			
			Mark6.interactable = true;
			Locks[4].SetActive(false);




		}


		else if(PlayerPrefs.GetInt("Task")==7)
		{
			Mark2.interactable = true;
			Locks[0].SetActive(false);
			
			Mark3.interactable = true;
			Locks[1].SetActive(false);			
			
			Mark4.interactable = true;
			Locks[2].SetActive(false);
			
			Mark5.interactable = true;
			Locks[3].SetActive(false);
			
			Mark6.interactable = true;
			Locks[4].SetActive(false);
			
			Mark7.interactable = true;
			Locks[5].SetActive(false);




		}

		else if(PlayerPrefs.GetInt("Task")==8)
		{
			Mark2.interactable = true;
			Locks[0].SetActive(false);
			
			Mark3.interactable = true;
			Locks[1].SetActive(false);			
			
			Mark4.interactable = true;
			Locks[2].SetActive(false);
			
			Mark5.interactable = true;
			Locks[3].SetActive(false);
			
			Mark6.interactable = true;
			Locks[4].SetActive(false);
			
			Mark7.interactable = true;
			Locks[5].SetActive(false);
			
			Mark8.interactable = true;
			Locks[6].SetActive(false);



		}

		else if(PlayerPrefs.GetInt("Task")==9)
		{
			Mark2.interactable = true;
			Locks[0].SetActive(false);
			
			Mark3.interactable = true;
			Locks[1].SetActive(false);			
			
			Mark4.interactable = true;
			Locks[2].SetActive(false);
			
			Mark5.interactable = true;
			Locks[3].SetActive(false);
			
			Mark6.interactable = true;
			Locks[4].SetActive(false);
			
			Mark7.interactable = true;
			Locks[5].SetActive(false);
			
			Mark8.interactable = true;
			Locks[6].SetActive(false);
			
			Mark9.interactable = true;
			Locks[7].SetActive(false);

		}

		else if(PlayerPrefs.GetInt("Task")>=10)
		{
			Mark2.interactable = true;
			Locks[0].SetActive(false);
			
			Mark3.interactable = true;
			Locks[1].SetActive(false);			
			
			Mark4.interactable = true;
			Locks[2].SetActive(false);
			
			Mark5.interactable = true;
			Locks[3].SetActive(false);
			
			Mark6.interactable = true;
			Locks[4].SetActive(false);
			
			Mark7.interactable = true;
			Locks[5].SetActive(false);
			
			Mark8.interactable = true;
			Locks[6].SetActive(false);
			
			Mark9.interactable = true;
			Locks[7].SetActive(false);
			
			Mark10.interactable = true;
			Locks[8].SetActive(false);
			
		}










		// Both labels show the same stored total.
		DollarsText1.text = PlayerPrefs.GetInt("Dollars").ToString();
		DollarsText2.text = PlayerPrefs.GetInt("Dollars").ToString();

	}
	
	
	
	// Update is called once per frame
	void Update () {

		// GetKey stays true while Escape is held, so the quit panel is reactivated every frame
		// until the key is released.
		if(Input.GetKey(KeyCode.Escape))
		{
			QuitPanel.SetActive(true);
		}
	
	}
	
	
	
	/// <summary>
	/// Called while sound is on. It switches to the off state and stores 0, so the visible button
	/// always matches the current setting.
	/// </summary>
	public void SoundON_FNC()
	{
		SoundON_Btn.SetActive(false);
		SoundOFF_Btn.SetActive(true);
		Sound.SetActive(false);
		PlayerPrefs.SetInt("Sound",0);
	
	}
	
	
	public void SoundOFF_FNC()
	{
		SoundOFF_Btn.SetActive(false);
		SoundON_Btn.SetActive(true);
		Sound.SetActive(true);
		PlayerPrefs.SetInt("Sound",1);
		
	}
	
	/// <summary>
	/// Same pattern as SoundON_FNC, applied to music.
	/// </summary>
	public void MusicON_FNC()
	{
		MusicON_Btn.SetActive(false);
		MusicOFF_Btn.SetActive(true);
		Music.SetActive(false);
		PlayerPrefs.SetInt("Music",0);
		
	}
	
	
	public void MusicOFF_FNC()
	{
		MusicOFF_Btn.SetActive(false);
		MusicON_Btn.SetActive(true);
		Music.SetActive(true);
		Music.GetComponent<AudioSource>().Play();
		PlayerPrefs.SetInt("Music",1);
		
	}
	
	
	
	
	
	/// <summary>
	/// Sets Task first so the loaded scene can read it, then shows the loading screen and loads the
	/// same scene for levels 1 to 10. Any other value still sets Task but loads nothing.
	/// </summary>
	public void Loading_FNC(int Mark)
	{
		Task = Mark;
		
		switch(Mark)
		{
		case 1:
			LoadingScreen.SetActive(true);
			// Loading is asynchronous, so the loading screen stays visible until the new scene
			// replaces this one.
			Application.LoadLevelAsync("Test");
			break;
			
		case 2:
			LoadingScreen.SetActive(true);
			Application.LoadLevelAsync("Test");
			break;
			
		case 3:
			LoadingScreen.SetActive(true);
			Application.LoadLevelAsync("Test");
			break;			
			
			
		case 4:
			LoadingScreen.SetActive(true);
			Application.LoadLevelAsync("Test");
			break;
			
		case 5:
			LoadingScreen.SetActive(true);
			Application.LoadLevelAsync("Test");
			break;
			
		case 6:
			LoadingScreen.SetActive(true);
			Application.LoadLevelAsync("Test");
			break;
			
		case 7:
			LoadingScreen.SetActive(true);
			Application.LoadLevelAsync("Test");
			break;
			
		case 8:
			LoadingScreen.SetActive(true);
			Application.LoadLevelAsync("Test");
			break;
			
		case 9:
			LoadingScreen.SetActive(true);
			Application.LoadLevelAsync("Test");
			break;
			
		case 10:
			LoadingScreen.SetActive(true);
			Application.LoadLevelAsync("Test");
			break;
			
		
		
		
		}
		
	}
	
	
	public void RateUs_FNC()
	{
		
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.detectivegame");
		
	}
	
	public void More_FNC()
	{
		
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
		
	}
	
	
	
	public void Yes_FNC()
	{
		Application.Quit();
	}

	/// <summary>
	/// Closes both panels regardless of which one is open.
	/// </summary>
	public void Selection_Back()
	{
		Selection_Panel_1.SetActive(false);
		Selection_Panel_2.SetActive(false);

	}

	/// <summary>
	/// After the current interstitial is shown, a new one is requested so the next call has an ad
	/// ready.
	/// </summary>
	public void Show_Ad()
	{
		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}






}
