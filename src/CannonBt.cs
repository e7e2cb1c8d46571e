/*
 * Handles a press and release on a cannon button. A press whose raycast hits this object's
 * collider starts a power charge, which is shown in PowerText and wraps back to 0 after passing
 * 100. Release clears the charge and reports whether the pointer is still over the button.
 */
using UnityEngine;

/// <summary>
/// 大砲のボタン
/// </summary>
public class CannonBt : MonoBehaviour {

	private const float RAYCAST_AXIS_DISTANCE = 10000;	//Rayキャスト時の判定を取る距離

	public Camera cameraObject;			//カメラ

	private bool TouchFlg =false;
	private float Power=0;

	public TextMesh PowerText;

	void Start () {
	}

	void FixedUpdate(){
		if (TouchFlg) {
			if(Power<=100.0f){
				// The charge rises about 110 per second, so it passes 100 in roughly 0.91 s and
				// then restarts at 0 on the next step.
				Power+=Time.deltaTime*110;
			}else{
				Power=0;
			}
		}
		PowerText.text = ""+(int)(Power);
	}


	/// <summary>
	/// タッチ判定
	/// </summary>
	public bool TouchCheck()
	{
		bool resultFlag = false;
		Ray ray;
		if(null!=cameraObject) {
			ray = cameraObject.ScreenPointToRay(Input.mousePosition);
		}else{
			ray = camera.ScreenPointToRay(Input.mousePosition);
		}
		RaycastHit hit;
		if(collider.Raycast(ray, out hit, RAYCAST_AXIS_DISTANCE)) {
			resultFlag = true;
			TouchFlg=true;
			Power = 0.0f;
		}
		return resultFlag;
	}

	/// <summary>
	/// リリース判定
	/// </summary>
	public bool ReleaseCheck()
	{
		bool resultFlag = false;
		// Power is cleared before the touch check, so a stray release also resets the display.
		Power = 0.0f;
		if(TouchFlg==false) {
			//タッチしていないのにリリース処理はおかしいので何もせず終了
			return false;
		}
		TouchFlg=false;
		Ray ray;
		if(null!=cameraObject) {
			ray = cameraObject.ScreenPointToRay(Input.mousePosition);
		}else{
			ray = camera.ScreenPointToRay(Input.mousePosition);
		}
		RaycastHit hit;
		if(collider.Raycast(ray, out hit, RAYCAST_AXIS_DISTANCE)) {
			resultFlag = true;
		}
		
		return resultFlag;
	}

	public float GetPower(){
		return 100.0f;
	}

	public bool GetTouchFlg(){
		return TouchFlg;
	}
}
