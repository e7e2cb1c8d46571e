/*
 * Static holder for a screen size; SetInit keeps only the first values passed and ignores every
 * later call.
 */
using UnityEngine;

public class GlobalCameraInfo : MonoBehaviour
{
	public static int screenWidth = 0;
	public static int screenHeight;
	public static bool screenInitFlg;
	public static void SetInit(int _width, int _height)
	{
		if (screenInitFlg)
			return;

		screenWidth = _width;
		screenHeight = _height;
		screenInitFlg = true;
	}
}
