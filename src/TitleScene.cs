/*
 * Shows or hides the title panel. When the panel is shown with StartTitle at 0, it starts the
 * intro animations and counts seconds so that ads appear once after three seconds.
 */
using UnityEngine;

public class TitleScene : MonoBehaviour
{
	private const int ANIME_END_TIME = 3;
	public GameObject mMyObject;
	public TitleAnimation mAnimation;
	public float TimeCnt;

	// Use this for initialization
	void Start () {
	}

	// アニメーションなどの初期化
	private void Init() {
		// Only this path starts the animations and resets TimeCnt to 0; a value of -1 means the
		// timer is stopped.
		if(PlayerPrefs.GetInt("StartTitle",0)==0){
			mAnimation.StartAnime();
			TimeCnt = 0;
		}
	}

	/// <summary>
	/// Called by name through TitleBase's fade when switching to the title panel.
	/// </summary>
	public void AnimetionInit(){

	}
	
	// Update is called once per frame
	void Update () {

		if(!mMyObject.activeSelf) {
			TimeCnt = -1;
		}
		// Past 3 seconds the ads are shown once and the timer stops at -1; hiding mMyObject also
		// stops it.
		if(TimeCnt > ANIME_END_TIME) {
			AdManager.Instance.ShowAdmobBanner(true);
			AdManager.Instance.ShowiMobileSpotIn();
			AdManager.Instance.ShowDirectTap(true,50,1,"'horizontal'","'top-left'");
			//カウントリセット
			TimeCnt = -1;
		}
		if(TimeCnt>=0) {
			TimeCnt+=Time.deltaTime;
		}
	}

	public void SetActive(bool _flg) {
		if(_flg) {
			mMyObject.SetActive(true);
			Init();
		}
		else {
			mMyObject.SetActive(false);
		}
	}
}
