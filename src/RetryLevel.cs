/*
 * A click reloads the level index stored in PlayerPrefs, using 1 when nothing is stored.
 */
using UnityEngine;
using Modern.ChangeLevel;

public class RetryLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	void OnClick(){
		int level = PlayerPrefs.GetInt(DHConstants.LOADED_LEVEL_INDEX, 1);
		Loading_Manager.Instance.Load_Level(level, 1f, true);		
	}
}
