/*
 * Static helpers for immediate-mode GUI. ResizeGUI scales GUI.matrix so a layout built for a
 * reference resolution fills the screen. The Rect helpers place rectangles in that scaled space.
 * ResetGUI restores the matrix that ResizeGUI saved, so the two calls come in pairs.
 */
using UnityEngine;

public class Helper : MonoBehaviour {
	
	public static Vector2 resizeRatio;
	static Matrix4x4 defaultMatrix;
	
	static GameRotator rotator;
	
	public static Rect CenterRect(int width, int height)
	{
	    // For a 1920x1080 screen and a 960x540 reference, the ratio is 2 and the half-width is
	    // 480. A 200-wide rect therefore starts at x = 380.
	    return new Rect(Screen.width / resizeRatio.x / 2 - width / 2, 
	    				Screen.height / resizeRatio.y / 2 - height / 2, 
	    				width, 
	    				height);
	}
	
	public static Rect OffsetRect(int offsetX, int offsetY, int width, int height)
	{
	    return new Rect(Screen.width / resizeRatio.x / 2 + offsetX, 
	    				Screen.height / resizeRatio.y / 2 + offsetY, 
	    				width, 
	    				height);
	}
	
    public static void ResizeGUI(int width, int height){
        defaultMatrix = GUI.matrix;
        // Each axis is scaled separately, so the aspect ratio can stretch.
        resizeRatio = new Vector2((float)Screen.width/width, (float)Screen.height/height);
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1));
    }
     
    public static void ResetGUI(){
        GUI.matrix = defaultMatrix;
    }
	
	/// <summary>
	/// This stops the device screen from dimming during play.
	/// </summary>
	public static void Setup(){
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	public static void ShowRotator(int x, int y, int width, int height){
		// Nothing happens if no object named GameRotator exists.
		if(GameObject.Find("GameRotator")){
			rotator = GameObject.Find("GameRotator").GetComponent<GameRotator>();
			rotator.Show(x, y, width, height);
		}
	}
}
