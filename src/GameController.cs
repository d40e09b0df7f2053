/*
 * Holds the play flags that other scripts read through Instance, set in Awake.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

	public static GameController Instance;

	public bool hasPressedPlay;
	public bool levelStarted;

	void Awake(){
		Instance = this;
	}
}
