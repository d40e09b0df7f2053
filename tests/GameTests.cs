/*
 * xUnit tests that build scenes with Scenes, drive them with fixed steps and clicks, and check the
 * result through Find, PlayerPrefs, the active build index or captured console output. Each test
 * begins with Engine.Reset, directly or through Level, because objects, time, prefs and the scene
 * all live in static state. Level builds the level scene and runs two steps so that every Start
 * has run before the test acts.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Modern.ChangeLevel;
using Xunit;

// One class: the engine stand-in is static, so the tests must not run side by side.
public class GameTests {

	static void Level(){
		Engine.Reset();
		Scenes.Loader();
		Scenes.Level();
		Scenes.Run(0.1f);
	}
	/// <summary>
	/// FindObjectsOfType fills an array of the requested element type, so the as-cast gives a
	/// Target array and not null.
	/// </summary>
	static Target[] Animals(){ return GameObject.FindObjectsOfType(typeof(Target)) as Target[]; }
	static int Scene(){ return SceneManager.GetActiveScene().buildIndex; }
	/// <summary>
	/// The search includes the object itself and goes in creation order. For Bottom Left Anchor,
	/// which holds only a Transform, the Behaviour found is the UIPanel on its child Panel.
	/// </summary>
	static bool On(string name){ return GameObject.Find(name).GetComponentInChildren<Behaviour>().enabled; }
	/// <summary>
	/// The console is redirected and never restored, so later Debug.Log lines land in this writer.
	/// </summary>
	static StringWriter Output(){
		StringWriter output = new StringWriter();
		System.Console.SetOut(output);
		return output;
	}

	[Fact]
	public void SpawnerFillsTheDiscUpToMaxAnimalsOncePlaying(){
		Level();
		Scenes.Run(5);
		// Five seconds before Play still leave only the two from spawnAtStart.
		Assert.Equal(2, Animals().Length);
		Scenes.Click("Play");
		Scenes.Run(10);
		Target[] animals = Animals();
		Assert.Equal(5, animals.Length);
		foreach(Vector3 p in animals.Select(a => a.transform.position).Append(AnimalSpawner.instance.GetRandomPosition())){
			Assert.Equal(2, p.y);
			Assert.InRange(Vector3.Distance(p, new Vector3(0, 2, 0)), 0, 10);
		}
		// The tests expect the count to be back at 5 within two steps after one animal is
		// destroyed.
		GameObject.Destroy(animals[0].gameObject);
		Scenes.Run(0.1f);
		Assert.Equal(5, Animals().Length);
	}

	[Fact]
	public void ShotScaresOnlyAnimalsWithinFleeDistance(){
		Level();
		Target[] animals = Animals();
		animals[0].transform.position = new Vector3(1, 2, 0);
		animals[1].transform.position = new Vector3(40, 2, 0);
		// The animal at x 1 flees directly away, to 1 + 30 = 31, and covers that at speed 5 within
		// 10 s. The one at x 40 lies beyond the 30 flee distance and is expected to stay.
		AnimalSpawner.instance.FleeFromShot(new Vector3(0, 2, 0));
		Scenes.Run(10);
		Assert.Equal(31, animals[0].transform.position.x, 3);
		Assert.Equal(40, animals[1].transform.position.x);
	}

	[Fact]
	public void ResizeGUIScalesToTheVirtualSizeAndResetRestores(){
		Engine.Reset();
		Matrix4x4 old = GUI.matrix;
		Helper.ResizeGUI(960, 540);
		// The scale is 1920/960 = 2 and 1080/540 = 2. CenterRect centres in the 960 by 540 space
		// ((960 - 100)/2 = 430), while OffsetRect starts from the centre point (480 + 10 = 490,
		// 270 - 20 = 250).
		Assert.Equal(Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(2, 2, 1)), GUI.matrix);
		Assert.Equal(new Rect(430, 245, 100, 50), Helper.CenterRect(100, 50));
		Assert.Equal(new Rect(490, 250, 100, 50), Helper.OffsetRect(10, -20, 100, 50));
		Helper.ResetGUI();
		Assert.Equal(old, GUI.matrix);
	}

	[Fact]
	public void SetupKeepsTheScreenAwake(){
		Engine.Reset();
		Helper.Setup();
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}

	[Fact]
	public void ShowRotatorShowsTheScenesRotatorOnly(){
		Engine.Reset();
		// The first call runs with no GameRotator present and must not throw.
		Helper.ShowRotator(1, 2, 3, 4);
		GameRotator rotator = new GameObject("GameRotator").AddComponent<GameRotator>();
		Helper.ShowRotator(1, 2, 3, 4);
		Assert.Equal(new Rect(1, 2, 3, 4), rotator.rect);
	}

	[Fact]
	public void BackGoesToTheMainMenuOrLoadsTheMenuScene(){
		Engine.Reset();
		Scenes.Loader();
		Scenes.Menu();
		Scenes.Run(0.1f);
		Collider main = GameObject.Find("MainMenu").GetComponentInChildren<Collider>();
		Collider select = GameObject.Find("LevelSelect").GetComponentInChildren<Collider>();
		Assert.False(select.enabled);
		select.enabled = true;
		Scenes.Click("Back");
		Assert.True(main.enabled && On("MainMenu"));
		Assert.False(select.enabled || On("LevelSelect"));
		// Once MainMenu is inactive it is invisible to Find, and Back is then expected to load
		// build index 23.
		GameObject.Find("MainMenu").SetActive(false);
		Scenes.Click("Back");
		Scenes.Run(1);
		Assert.Equal(23, Scene());
	}

	[Fact]
	public void NextLoadsTheNextLevelAsAGameSceneUpToTheLast(){
		Level();
		Scenes.Click("Next");
		Scenes.Run(1.5f);
		Assert.Equal(2, Scene());
		Assert.Equal(2, PlayerPrefs.GetInt(DHConstants.LOADED_LEVEL_INDEX));
		Assert.True(Loading_Manager.Instance.Button_Screen.activeSelf);
		// With the saved index at the last level, Next is expected to leave the scene at 2.
		PlayerPrefs.SetInt(DHConstants.LOADED_LEVEL_INDEX, DHConstants.TOTAL_LEVELS);
		Scenes.Click("Next");
		Scenes.Run(1.5f);
		Assert.Equal(2, Scene());
	}

	[Fact]
	public void RetryReloadsTheSavedLevelOrTheFirst(){
		Level();
		Scenes.Click("Retry");
		Scenes.Run(1.5f);
		Assert.Equal(1, Scene());
		PlayerPrefs.SetInt(DHConstants.LOADED_LEVEL_INDEX, 7);
		Scenes.Click("Retry");
		Scenes.Run(1.5f);
		Assert.Equal(7, Scene());
	}

	[Fact]
	public void LinksOpenTheStudioPageOrGoToTheStore(){
		Engine.Reset();
		Scenes.Loader();
		Scenes.Menu();
		StringWriter output = Output();
		Scenes.Click("Store");
		Assert.Equal("", output.ToString());
		Scenes.Click("Studio");
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Sample+Studio", output.ToString());
		GameObject.Find("Store").GetComponent<OpenURL>().GotoStore();
		Scenes.Run(1);
		Assert.Equal(1, PlayerPrefs.GetInt(DHConstants.ACTION_GOTO_STORE));
		Assert.Equal(23, Scene());
	}

	[Fact]
	public void PlaySwapsToTheGunViewAndStartsTheLevelHalfASecondLater(){
		Level();
		Collider play = GameObject.Find("Play").GetComponent<Collider>();
		Assert.Null(GameObject.Find("GunControls"));
		Scenes.Click("Play");
		Assert.Null(GameObject.Find("PreLevelGUI"));
		Assert.False(play.enabled || On("ObjectiveCamera"));
		Assert.True(On("FPSCamera") && On("GunView") && On("TimerPanel") && On("LevelObjectivePanel") && On("Bottom Left Anchor") && On("Bottom Right Anchor"));
		Assert.True(GameObject.Find("GunControls") && GameObject.Find("GunListing") && Screen.lockCursor && GameController.Instance.hasPressedPlay);
		Assert.False(GameController.Instance.levelStarted);
		Scenes.Run(0.5f);
		Assert.True(GameController.Instance.levelStarted);
	}

	[Fact]
	public void LoadLevelShowsLoadingAndLoadsAfterTheDelay(){
		Engine.Reset();
		Scenes.Loader();
		Scenes.Run(0.1f);
		Loading_Manager manager = Loading_Manager.Instance;
		// Run(0.9) covers 15 steps (0.9375 s), short of the 1 s delay, so the scene is still 0.
		manager.Load_Level(5, 1, true);
		Assert.True(manager.Loading_Screen.activeSelf);
		Scenes.Run(0.9f);
		Assert.Equal(0, Scene());
		Scenes.Run(0.2f);
		Assert.Equal(5, Scene());
		Assert.True(manager.Loading_Screen.activeSelf && manager.Button_Screen.activeSelf);
		manager.Load_Level(23, 0.5f);
		Scenes.Run(1);
		Assert.False(manager.Loading_Screen.activeSelf || manager.Button_Screen.activeSelf);
	}

	[Fact]
	public void AdsFollowTheAdTypeUntilNoAdsIsPurchased(){
		Engine.Reset();
		Scenes.Loader();
		Loading_Manager manager = Loading_Manager.Instance;
		StringWriter output = Output();
		// The Advertisements stub prints "Ad shown" on each showing, so this counts the showings.
		System.Func<int> ads = () => output.ToString().Split("Ad shown").Length - 1;
		manager.adType = Loading_Manager.AdType.InterstitialAndVideoAds;
		manager.Show_Ad_Now();
		Assert.True(manager.Black_Screen.activeSelf);
		// With InterstitialAndVideoAds, the first call shows the black screen, the second hides it
		// and the third shows the one ad.
		manager.Show_Ad_Now();
		Assert.False(manager.Black_Screen.activeSelf);
		manager.Show_Ad_Now();
		Assert.Equal(1, ads());
		manager.adType = Loading_Manager.AdType.UnityAdsOnly;
		manager.Show_Ad_Now();
		manager.Show_Ad_Now();
		Assert.Equal(3, ads());
		// Once Purchase_No_Ads is 1, neither the ad count nor the black screen changes.
		PlayerPrefs.SetInt("Purchase_No_Ads", 1);
		manager.Show_Ad_Now();
		Assert.Equal(3, ads());
		Assert.False(manager.Black_Screen.activeSelf);
	}
}
