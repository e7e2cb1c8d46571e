/*
 * Toggles pause by setting Time.timeScale to zero or one and showing the pause screen to match the
 * flag.
 */
using UnityEngine;

/// <summary>
/// ポーズボタン。押すたびに止める・戻すを切り替える。
/// </summary>
public class Pause : MonoBehaviour
{
	public bool PauseFlg;
	public GameObject pause_screen;		// ポーズ画面

	void Start()
	{
		PauseFlg = false;
		pause_screen.SetActive(false);
	}

	// ポーズボタン
	void OnClickPause()
	{
		PauseFlg = !PauseFlg;
		Time.timeScale = PauseFlg ? 0.0f : 1.0f;
		pause_screen.SetActive(PauseFlg);
	}
}
