/*
 * OnClick opens the link in url unless isStoreClick is set. GotoStore instead records a store flag
 * in PlayerPrefs and loads scene 23.
 */
using UnityEngine;
using Modern.ChangeLevel;

public class OpenURL : MonoBehaviour {

	public bool isStoreClick;
	
    string url = "https://play.google.com/store/apps/developer?id=Sample+Studio";
	
	// Use this for initialization
	void Start () {
		
	}
	
    void OnClick(){
		if(!isStoreClick){
       		Application.OpenURL(url);
		}
    }
	
	public void GotoStore(){
		PlayerPrefs.SetInt(DHConstants.ACTION_GOTO_STORE, 1);
		Loading_Manager.Instance.Load_Level(23, 0.5f, false);
	}
}
