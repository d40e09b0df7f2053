/*
 * Runs the button that starts a level. Start caches scene objects and hides the gun UI. OnClick
 * hides the pre-level GUI and swaps the objective camera for the gameplay cameras. It also turns
 * on the HUD panels and gun controls and locks the cursor. Half a second later it marks the level
 * as started.
 */
using UnityEngine;

public class StartLevel : MonoBehaviour {

    public static StartLevel Instance;
	
    GameController game;
	GameObject ui;
	
	public GameObject gunControls, gunListing;
	public UILabel lblAmmoRemaining;
	
	/// <summary>
	/// Only the first instance registers itself; later ones leave Instance unchanged.
	/// </summary>
	void Awake(){
		if (Instance == null) {
			Instance = this;
		}
	}
	void Start () {
        game = GameObject.Find("GameController").GetComponent<GameController>();
		// These objects are cached while active, because GameObject.Find cannot locate them once
		// they are deactivated.
		ui = GameObject.Find("PreLevelGUI");
		gunControls = GameObject.Find("GunControls");
		gunListing = GameObject.Find("GunListing");
		lblAmmoRemaining = GameObject.Find("lblAmmoRemaining").GetComponent<UILabel>();
		
		gunControls.SetActive(false);
		gunListing.SetActive(false);
	}
	
	void OnClick(){
        if (!GameController.Instance.hasPressedPlay) {
            GameController.Instance.hasPressedPlay = true;
        }
		GameObject.Find("PreLevelGUI").GetComponent<UIPanel>().enabled = false;
		GameObject.Find("PreLevelGUI").SetActive(false);
		GameObject.Find("FPSCamera").GetComponent<Camera>().enabled = true;
		GameObject.Find("GunView").GetComponent<Camera>().enabled = true;
		GameObject.Find("ObjectiveCamera").GetComponent<Camera>().enabled = false;
		GameObject.Find("TimerPanel").GetComponent<UIPanel>().enabled = true;
		GameObject.Find("LevelObjectivePanel").GetComponent<UIPanel>().enabled = true;
		GameObject.Find("Bottom Left Anchor").GetComponentInChildren<UIPanel>().enabled = true;
		GameObject.Find("Bottom Right Anchor").GetComponentInChildren<UIPanel>().enabled = true;
		
		gunControls.SetActive(true);
		gunListing.SetActive(true);
		
		
		// The cached ui is used here, since PreLevelGUI was just deactivated and Find would no
		// longer return it.
		Collider[] colliders = ui.GetComponentsInChildren<BoxCollider>();
		foreach(Collider co in colliders){
			co.enabled = false;
		}
		Screen.lockCursor = true;
		// StartTimeout is invoked by its name as a string, so renaming the method stops
		// levelStarted from ever being set.
		Invoke("StartTimeout", 0.5f);
	}
	
	void StartTimeout(){
		game.levelStarted = true;
	}
}
