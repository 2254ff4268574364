/*
 * Drives the game through Host commands and checks the live scene objects, the PlayerPrefs file
 * and the console output. Each test runs in a new temp folder, so PlayerPrefs.txt starts absent
 * and every GetInt returns 0. Engine, PlayerPrefs and the scripts keep their state in statics that
 * outlive a test, so tests run one at a time and the constructor clears what would leak between
 * them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the jobs through the example's scenes and commands, each test in a folder of its own with
/// an empty PlayerPrefs.txt, as on a new phone.
/// </summary>
public class GameTests : IDisposable
{
	/// <summary>
	/// Collects everything printed, such as "Scene loaded: Test", "Open URL: …" and "Play sound:
	/// …". Clearing its builder lets a test check only what follows.
	/// </summary>
	StringWriter output = new StringWriter();
	string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

	public GameTests()
	{
		Directory.CreateDirectory(folder);
		// PlayerPrefs resolves PlayerPrefs.txt against the working directory on every call, so
		// this switch alone gives the test an empty store.
		Directory.SetCurrentDirectory(folder);
		Console.SetOut(output);
		// Menu_FNC sets this static, and nothing in these tests clears it, so a Menu click in one
		// test would otherwise carry into the next one's menu.
		GameControlScript.Selection_check = false;
	}

	public void Dispose()
	{
		// Moves off the folder before the recursive delete removes it together with its
		// PlayerPrefs.txt.
		Directory.SetCurrentDirectory(Path.GetTempPath());
		Directory.Delete(folder, true);
	}

	/// <summary>
	/// Starts the game; with a task, as a later launch whose saved progress opens cases 1 to task.
	/// </summary>
	void Launch(int task = 0, int review = 0)
	{
		// With task 0 nothing is written, so the launch sees a fresh store and seeds its own
		// defaults, as the first test checks. Writing PlayCount 1 makes the saved Task count as
		// kept progress, for example Launch(4) opens Mark1 to Mark4 but not Mark5.
		if(task > 0)
		{
			PlayerPrefs.SetInt("PlayCount", 1);
			PlayerPrefs.SetInt("Task", task);
			PlayerPrefs.SetInt("Review", review);
		}
		Host.Start();
	}

	static void Play(params string[] commands)
	{
		foreach(string command in commands)
		{
			Host.Run(command);
		}
	}

	/// <summary>Drives case N to the crime scene and investigates, with cases open up to progress.</summary>
	void Investigate(int task, int progress = 0)
	{
		// Progress must be at least the case to open its button; Investigate(1, 5) saves Task 5
		// and then replays case 1.
		Launch(Math.Max(task, progress));
		Play("click Play", "click Next", "click Mark" + task, "press Speed", "wait 4", "release Speed", "click Investigate");
	}

	static GameObject Get(string name)
	{
		// LoadScene removes every object of the previous scene, so this searches only the current
		// scene; a destroyed object is gone after its frame ends, and the result is then null.
		return Engine.Objects.FirstOrDefault(o => o.name == name);
	}

	static bool Shown(string name)
	{
		// A missing object counts as not shown; activeInHierarchy also hides children of an
		// inactive parent.
		return Get(name) != null && Get(name).activeInHierarchy;
	}

	static string Text(string name)
	{
		// Throws, and so fails the test, if the object is missing or has no Text.
		return Get(name).GetComponent<Text>().text;
	}

	static bool Open(string name)
	{
		return Get(name).GetComponent<Button>().interactable;
	}

	[Fact]
	public void FirstLaunchSeedsDefaultsAndALaterLaunchKeepsWhatWasSaved()
	{
		Launch();
		// Order matches the keys: Sound 1, Music 1, Task 1, Review 0, Dollars 0, PlayCount 1.
		Assert.Equal(new[] { 1, 1, 1, 0, 0, 1 }, new[] { "Sound", "Music", "Task", "Review", "Dollars", "PlayCount" }.Select(PlayerPrefs.GetInt));
		Assert.Equal("0", Text("DollarsText1"));
		PlayerPrefs.SetInt("Dollars", 25);
		PlayerPrefs.SetInt("Task", 3);
		// Same folder, so this launch reads the file the first one wrote and must keep Task 3 and
		// Dollars 25.
		Launch();
		Assert.Equal(3, PlayerPrefs.GetInt("Task"));
		Assert.Equal("25", Text("DollarsText1"));
		Assert.Equal("25", Text("DollarsText2"));
	}

	[Fact]
	public void SavedSoundAndMusicAreAppliedAtStart()
	{
		Launch();
		Assert.True(Shown("SoundON_Btn") && Shown("Sound") && Shown("MusicON_Btn") && Shown("Music"));
		Assert.Contains("Play sound: Music", output.ToString());
		PlayerPrefs.SetInt("Sound", 0);
		PlayerPrefs.SetInt("Music", 0);
		output.GetStringBuilder().Clear();
		Launch();
		Assert.True(Shown("SoundOFF_Btn") && !Shown("SoundON_Btn") && !Shown("Sound"));
		Assert.True(Shown("MusicOFF_Btn") && !Shown("MusicON_Btn") && !Shown("Music"));
		Assert.DoesNotContain("Play sound", output.ToString());
	}

	[Fact]
	public void SoundAndMusicTogglesSaveTheirState()
	{
		Launch();
		Play("click SoundON_Btn", "click MusicON_Btn");
		Assert.False(Shown("Sound") || Shown("Music"));
		Assert.Equal(0, PlayerPrefs.GetInt("Sound") + PlayerPrefs.GetInt("Music"));
		output.GetStringBuilder().Clear();
		Play("click SoundOFF_Btn", "click MusicOFF_Btn");
		Assert.True(Shown("Sound") && Shown("Music") && Shown("SoundON_Btn") && Shown("MusicON_Btn"));
		Assert.Equal(2, PlayerPrefs.GetInt("Sound") + PlayerPrefs.GetInt("Music"));
		Assert.Contains("Play sound: Music", output.ToString());
	}

	[Fact]
	public void SavedProgressOpensCaseButtons()
	{
		Launch(4);
		Play("click Play");
		Assert.True(Open("Mark2") && Open("Mark4") && !Open("Mark5"));
		Assert.False(Shown("Lock2") || Shown("Lock4"));
		Assert.True(Shown("Lock5"));
	}

	[Fact]
	public void ALockedCaseButtonDoesNothing()
	{
		Launch();
		Play("click Play", "click Mark2");
		Assert.Equal(0, MainMenuScript.Task);
		Assert.DoesNotContain("Scene loaded: Test", output.ToString());
	}

	[Fact]
	public void PlayOpensTheCaseSelectionAndBackClosesIt()
	{
		Launch();
		Assert.False(Shown("Selection_Panel_1"));
		Play("click Play", "click Next");
		Assert.True(Shown("Selection_Panel_1") && Shown("Selection_Panel_2"));
		Play("click Back");
		Assert.False(Shown("Selection_Panel_1") || Shown("Selection_Panel_2"));
	}

	[Fact]
	public void AnOpenCaseButtonStartsThatCase()
	{
		Launch(7);
		Play("click Play", "click Next", "click Mark7");
		Assert.Equal(7, MainMenuScript.Task);
		Assert.Contains("Scene loaded: Test", output.ToString());
		Assert.True(Shown("Vehicle"));
	}

	[Fact]
	public void RateUsAndMoreOpenTheStore()
	{
		Launch();
		Play("click RateUs", "click More");
		Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=", output.ToString());
		Assert.Contains("Open URL: https://play.google.com/store/apps/developer?id=", output.ToString());
	}

	[Fact]
	public void EscapeAsksAndYesQuits()
	{
		Launch();
		Assert.False(Shown("QuitPanel"));
		Play("key Escape");
		Assert.True(Shown("QuitPanel"));
		Play("click Yes");
		Assert.False(Application.isPlaying);
	}

	[Fact]
	public void ShowAdShowsThePreloadedAdAndLoadsTheNext()
	{
		Launch();
		Play("click ShowAd", "click ShowAd");
		// Split yields one more piece than there are matches, so 2 means the ready line printed
		// twice. ShowInterstitialAd clears ready, so the second click only finds an ad if one was
		// loaded again after the first.
		Assert.Equal(2, output.ToString().Split("Ad: shows the ready interstitial").Length - 1);
		Assert.DoesNotContain("no interstitial", output.ToString());
	}

	[Fact]
	public void HoldingSpeedDrivesAndATouchElsewhereStops()
	{
		Launch();
		Play("click Play", "click Mark1", "press Speed", "wait 0.5");
		jCar car = Get("Vehicle").GetComponent<jCar>();
		Assert.Equal(1, car.speed);
		// jCar moves speed × TopSpeed × deltaTime per physics step: 1 × 10 × 0.5 s gives about 5
		// units, past the asserted 4.
		Assert.True(car.transform.position.z > 4);
		Play("release Speed", "tap Parking");
		Assert.Equal(0, car.speed);
	}

	[Fact]
	public void PointerLooksAtTheCrimeSceneThenAtTheHospital()
	{
		Launch();
		Play("click Play", "click Mark1", "wait 0.1");
		Assert.True(Get("Pointer").transform.forward.z > 0.99f);
		// Setting the static skips collecting the evidence; GameControlScript.Start clears it
		// again only when a Test scene starts.
		GameControlScript.check = true;
		Play("wait 0.1");
		Assert.True(Get("Pointer").transform.forward.x < -0.99f);
	}

	[Fact]
	public void ArrivingShowsTheWalkingPoliceThenTheInvestigatePanel()
	{
		Launch();
		Play("click Play", "click Mark1", "press Speed", "wait 2");
		Assert.False(Shown("Vehicle") || Shown("Police_Car") || Shown("Invesgt_Panel"));
		Assert.True(Shown("Anim_Police"));
		Play("wait 2");
		Assert.True(Shown("Invesgt_Panel"));
		Assert.True(Get("Anim_Police").transform.position.z > 23);
	}

	[Fact]
	public void InvestigateSwitchesToTheCrimeRoomAndTheCasesPanel()
	{
		Investigate(2);
		Assert.True(Shown("Criminal_Room") && Shown("Criminal_Camera") && Shown("Evidence_Panel_2"));
		Assert.False(Shown("MainCamera") || Shown("Invesgt_Panel") || Shown("Pause_Button") || Shown("Evidence_Panel_1"));
	}

	[Fact]
	public void TappingEvidenceTicksCountsAndHidesIt()
	{
		Investigate(1);
		Play("tap BOOK");
		Assert.True(Shown("Case1_Check1"));
		Assert.False(Shown("BOOK") || Shown("Case1_Check2"));
		// Count is static; GameControlScript.Start zeroes it for each case, so earlier tests do
		// not add to it.
		Assert.Equal(1, ObjectCollectionScript.Count);
	}

	[Fact]
	public void OnlyThisCasesEvidenceCountsAndOnlyOnce()
	{
		Investigate(4);
		Play("tap BOOK", "tap BOOK", "tap TOWEL");
		Assert.True(Shown("Case4_Check3") && Shown("TOWEL"));
		Assert.False(Shown("Case4_Check1"));
		Assert.Equal(1, ObjectCollectionScript.Count);
	}

	[Fact]
	public void FourPiecesSolveTheCaseAndOpenTheNext()
	{
		Investigate(1);
		Play("tap BOOK", "tap PENCIL", "tap LENS", "tap KNIFE");
		string time = Text("Timer_Text");
		Play("wait 2");
		// Reaching four pieces sets Timer.startime to false in GameControlScript.Update, so the
		// text must not change during the 2 s.
		Assert.Equal(time, Text("Timer_Text"));
		Assert.True(Shown("LevelComplete_panel"));
		// Case 1 solved stores MainMenuScript.Task + 1 = 2, since the saved 1 is lower.
		Assert.Equal(2, PlayerPrefs.GetInt("Task"));
		Play("click Menu");
		Assert.True(Shown("Selection_Panel_1") && Open("Mark2"));
	}

	[Fact]
	public void ReplayingAnEarlierCaseKeepsLaterProgress()
	{
		Investigate(10);
		Play("tap BOTTLE", "tap BOOK", "tap GUITAR", "tap BAT");
		// Case 10 stores 11. The next Investigate rewrites Task to 5 at launch, and solving case 1
		// offers 2, which is not above 5, so 5 stays.
		Assert.Equal(11, PlayerPrefs.GetInt("Task"));
		Investigate(1, 5);
		Play("tap BOOK", "tap PENCIL", "tap LENS", "tap KNIFE");
		Assert.True(Shown("LevelComplete_panel"));
		Assert.Equal(5, PlayerPrefs.GetInt("Task"));
	}

	[Fact]
	public void RunningOutOfTimeEndsTheCaseAndOffersTheReviewOnce()
	{
		Investigate(2);
		Assert.StartsWith("1:5", Text("Timer_Text"));
		Play("wait 120");
		Assert.True(Shown("GameOver_panel") && Shown("Review_Panel"));
		Assert.False(Shown("InGame_panel") || Shown("Evidence_Panel_2"));
		// Engine sets deltaTime to 0.02 × timeScale, so at 0 the scaled clock, physics steps and
		// timed coroutines all stop.
		Assert.Equal(0, Time.timeScale);
		Play("click Rate", "click Menu");
		// Rate stores Review 1; the second timeout below is expected to end without the review
		// panel.
		Assert.Equal(1, PlayerPrefs.GetInt("Review"));
		Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=", output.ToString());
		Assert.Equal(1, Time.timeScale);
		Play("click Play", "click Mark2", "wait 120");
		Assert.True(Shown("GameOver_panel"));
		Assert.False(Shown("Review_Panel"));
	}

	[Fact]
	public void OddCasesOfferNoReviewAndLaterCasesHaveLessTime()
	{
		Launch(6);
		Play("click Play", "click Mark1", "wait 120");
		Assert.True(Shown("GameOver_panel"));
		Assert.False(Shown("Review_Panel"));
		Play("click Menu", "click Next", "click Mark6", "wait 0.5");
		Assert.Equal("1:29", Text("Timer_Text"));
		Play("wait 89");
		Assert.True(Shown("GameOver_panel"));
	}

	[Fact]
	public void ScriptedTrafficCrashesIntoTheWaitingCar()
	{
		Launch();
		Play("click Play", "click Mark1", "wait 4.9");
		Animator walker = Get("Walker").GetComponent<Animator>();
		Assert.Equal(0, walker.GetFloat("speed"));
		Assert.Equal(75, walker.GetInteger("randomint"));
		Assert.Equal(-30, Get("Task1_Car").transform.position.x);
		Assert.Equal(10, Get("Task2_Car").transform.position.x);
		Play("wait 1");
		Assert.Equal(0.3f, walker.GetFloat("speed"));
		Assert.Equal(0, walker.GetInteger("randomint"));
		// Destroy only queues the object and the frame's end removes it, so by now Get finds
		// nothing.
		Assert.Null(Get("Task1_Car"));
		Play("wait 2");
		// Showing the explosion runs ExplosionScript.OnEnable, which sets ExplosionCheck.
		Assert.True(Shown("Explosion") && Shown("DeadPerson"));
		Assert.False(Shown("Walker"));
		Assert.Contains("Play sound: Task2_Car", output.ToString());
		float stopped = Get("Task2_Car").transform.position.x;
		Play("wait 1");
		// The car's x is the same one second later, so it no longer moves after the crash.
		Assert.Equal(stopped, Get("Task2_Car").transform.position.x);
	}
}
