// Stand-in for the cross-promotion ad unit: shows nothing, only keeps the rect it is shown in.
using UnityEngine;

public class GameRotator : MonoBehaviour {
	public Rect rect;
	public void Show(int x, int y, int width, int height){ rect = new Rect(x, y, width, height); }
}
