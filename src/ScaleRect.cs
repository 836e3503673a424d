/*
 * Scales a rectangle laid out for a 1024 × 768 screen to the current screen, each axis separately,
 * and also keeps it in returnRect; on 2048 × 1536, x = 10 becomes 20.
 */
using UnityEngine;

public class ScaleRect : MonoBehaviour {

	public static Rect returnRect;
	
	public static float customWidth = 1024;
	public static float customHeight = 768;
	public static Rect scaledRect(float x, float y, float width, float height) {
		x *= Screen.width / customWidth;
		y *= Screen.height / customHeight;
		width *= Screen.width / customWidth;
		height *= Screen.height / customHeight;
		returnRect = new Rect (x, y, width, height);
		return returnRect;
	}
}
