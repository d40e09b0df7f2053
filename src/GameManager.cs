/*
 * Reports play state by reading GameController.Instance, which must already be set.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public static GameManager instance;

	public bool playing {
		get { return GameController.Instance.levelStarted; }
	}

	void Awake(){
		instance = this;
	}
}
