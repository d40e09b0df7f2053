/*
 * A click advances the stored level index by one and loads that level, unless doing so would pass
 * TOTAL_LEVELS.
 */
using UnityEngine;
using Modern.ChangeLevel;

public class NextLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	

	void OnClick(){
		// With nothing stored, the default of 1 makes the first click load level 2.
		int currentLevel = PlayerPrefs.GetInt(DHConstants.LOADED_LEVEL_INDEX, 1) + 1;
		if(currentLevel <= DHConstants.TOTAL_LEVELS){
			PlayerPrefs.SetInt(DHConstants.LOADED_LEVEL_INDEX, currentLevel);
			Loading_Manager.Instance.Load_Level(currentLevel, 1f, true);
		}
	}
	
}
