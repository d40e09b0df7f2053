/*
 * Handles a back button between the level select and the main menu. Start disables the LevelSelect
 * colliders. A click shows MainMenu, turns its colliders on and the LevelSelect ones off. When no
 * MainMenu exists, it loads scene 23 instead.
 */
using UnityEngine;
using Modern.ChangeLevel;

public class LoadMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(GameObject.Find("LevelSelect")){
			Collider[] colliders = GameObject.Find("LevelSelect").GetComponentsInChildren<Collider>();
			foreach(Collider co in colliders){
				if(co.enabled == true){
					co.enabled = false;
				}
			}
		}
	}
	
	void OnClick(){
		if(GameObject.Find("MainMenu")){
			GameObject.Find("MainMenu").GetComponent<UIPanel>().enabled = true;
			// Whenever MainMenu exists, LevelSelect is expected to exist too.
			GameObject.Find("LevelSelect").GetComponent<UIPanel>().enabled = false;
			
			Collider[] mainMenuColliders = GameObject.Find("MainMenu").GetComponentsInChildren<Collider>();
			foreach(Collider co in mainMenuColliders){
				if(co.enabled == false){
					co.enabled = true;
				}
			}
			
			Collider[] levelSelectColliders = GameObject.Find("LevelSelect").GetComponentsInChildren<Collider>();
			foreach(Collider co in levelSelectColliders){
				if(co.enabled == true){
					co.enabled = false;
				}
			}
		}else{
			Loading_Manager.Instance.Load_Level(23, 0.5f, false);
		}
	}
}
