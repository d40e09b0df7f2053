// The start: plays the engine's part, building the scenes' objects, running frames and clicking buttons.
using UnityEngine;
using UnityEngine.SceneManagement;
using Modern.ChangeLevel;

// Each builder adds objects under the names the scripts look up, and Run(0.1f) takes two steps of
// 0.0625 s, so every Awake and Start has run before the first check.
Scenes.Loader();
Scenes.Menu();
Scenes.Run(0.1f);
Debug.Log("Menu started, level select buttons clickable: " + GameObject.Find("LevelSelect").GetComponentInChildren<Collider>().enabled);
// Click sends OnClick by name, as a UI button would, and the tests expect Back to show the main
// menu and hide level select here.
Scenes.Click("Back");
Debug.Log("Back click, main menu shown: " + GameObject.Find("MainMenu").GetComponent<UIPanel>().enabled + ", level select shown: " + GameObject.Find("LevelSelect").GetComponent<UIPanel>().enabled);
Scenes.Click("Studio");
// The tests expect GotoStore to set the store flag to 1 and, after a step, leave build index 23
// active.
GameObject.Find("Store").GetComponent<OpenURL>().GotoStore();
Scenes.Run(1);
Debug.Log("GotoStore, store flag: " + PlayerPrefs.GetInt(DHConstants.ACTION_GOTO_STORE) + ", scene: " + SceneManager.GetActiveScene().buildIndex);

// Reset clears every object, the clock, timers and PlayerPrefs, so the level is built in an empty
// world and not on top of the menu's objects.
Engine.Reset();
Scenes.Loader();
Scenes.Level();
Scenes.Run(0.1f);
Scenes.Click("Play");
Debug.Log("Play click, FPS camera on: " + GameObject.Find("FPSCamera").GetComponent<Camera>().enabled + ", cursor locked: " + Screen.lockCursor);
// Each Run(1) is 16 steps, and the inactive Deer template is not counted because FindObjectsOfType
// skips objects that are not live.
for(int s = 1; s <= 10; s++){
	Scenes.Run(1);
	Debug.Log(s + " s played, live animals: " + Object.FindObjectsOfType(typeof(Target)).Length);
}
Scenes.Click("Next");
Scenes.Run(1.5f);
Debug.Log("Next click, scene: " + SceneManager.GetActiveScene().buildIndex + ", buttons shown: " + Loading_Manager.Instance.Button_Screen.activeSelf);
// Next saved build index 2, so Retry is expected to reload 2.
Scenes.Click("Retry");
Scenes.Run(1.5f);
Debug.Log("Retry click, scene: " + SceneManager.GetActiveScene().buildIndex);

public static class Scenes {

	static T Add<T>(string name, GameObject parent = null) where T : Component, new(){
		GameObject g = new GameObject(name);
		if(parent) g.transform.parent = parent.transform;
		return g.AddComponent<T>();
	}
	/// <summary>
	/// The loader's screens start hidden, and the Deer template that Instantiate copies into live
	/// animals is inactive too.
	/// </summary>
	static GameObject Hidden(string name){
		GameObject g = new GameObject(name);
		g.SetActive(false);
		return g;
	}

	public static void Loader(){
		Loading_Manager m = Add<Loading_Manager>("Loader");
		m.Loading_Screen = Hidden("Loading_Screen");
		m.Black_Screen = Hidden("Black_Screen");
		m.Button_Screen = Hidden("Button_Screen");
	}

	// The menu as it stands with level select on show.
	public static void Menu(){
		UIPanel main = Add<UIPanel>("MainMenu");
		main.enabled = false;
		Add<BoxCollider>("Button", main.gameObject).enabled = false;
		Add<BoxCollider>("Button", Add<UIPanel>("LevelSelect").gameObject);
		Add<LoadMenu>("Back");
		Add<OpenURL>("Studio");
		Add<OpenURL>("Store").isStoreClick = true;
	}

	public static void Level(){
		Add<GameController>("GameController");
		Add<GameManager>("GameManager");
		Add<BoxCollider>("Play", Add<UIPanel>("PreLevelGUI").gameObject).gameObject.AddComponent<StartLevel>();
		new GameObject("GunControls");
		new GameObject("GunListing");
		Add<UILabel>("lblAmmoRemaining");
		Add<Camera>("FPSCamera").enabled = false;
		Add<Camera>("GunView").enabled = false;
		Add<Camera>("ObjectiveCamera");
		Add<UIPanel>("TimerPanel").enabled = false;
		Add<UIPanel>("LevelObjectivePanel").enabled = false;
		Add<UIPanel>("Panel", new GameObject("Bottom Left Anchor")).enabled = false;
		Add<UIPanel>("Panel", new GameObject("Bottom Right Anchor")).enabled = false;
		Add<NextLevel>("Next");
		Add<RetryLevel>("Retry");
		GameObject deer = Hidden("Deer");
		deer.AddComponent<Target>();
		// Per the tests, two animals exist before Play and up to five after, each within radius 10
		// of the spawner at height 2.
		AnimalSpawner s = Add<AnimalSpawner>("AnimalSpawner");
		s.transform.position = new Vector3(0, 2, 0);
		s.radius = 10;
		s.maxAnimals = 5;
		s.spawnTimes = new Vector2(1, 2);
		s.animals = new GameObject[] { deer };
		s.spawnAtStart = new int[] { 2 };
		s.shotFleeDistance = 30;
	}

	public static void Run(float seconds){
		// Steps are a fixed 0.0625 s, rounded up to whole steps: 0.1 gives 2 steps, 1 gives 16 and
		// 1.5 gives 24.
		for(float t = 0; t < seconds; t += 0.0625f) Engine.Step(0.0625f);
	}

	public static void Click(string name){
		// Find sees only live objects, so clicking a hidden or missing name throws a
		// NullReferenceException.
		GameObject.Find(name).SendMessage("OnClick");
	}
}
