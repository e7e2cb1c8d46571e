/*
 * Drives the title screen: it picks the title or select panel at startup, handles the back key and
 * slides the title panel horizontally to the offset for the current SceneState. Buttons either
 * change SceneState, which FixedUpdate eases toward by 8 units per step, or swap panels through a
 * fade that calls StartSelectScene or StartTitleScene by name. The StartTitle preference is shared
 * with the intro animations: nonzero skips them, 1 also opens the ranking view here, and the back
 * key and several buttons reset it to 0.
 */
using UnityEngine;

public class TitleBase : MonoBehaviour {

	static public Camera m2DCamera;
	public Fade fade;

	public GameObject Title;
	public GameObject Ranking;

	public TitleScene m_TitleScene;
	public SelectScene m_SelectScene;
	private bool Title_OR_Select;

	public int SceneState;
	private bool SceneChangeFlg;
	
	public const int SCENE_TITLE = 0;
	public const int SCENE_RANKING = 1;
	public const int SCENE_WORLD_RANKING = 2;
	public const int SCENE_HELP = 3;
	public const int SCENE_ACHIEVE = 4;

	private AndroidJavaClass unityPlayer;
	public AndroidJavaObject activity;

	public WorldRanking world_ranking;
	public GameObject FirstDialog;
	public GameObject ExDialog;

	bool load_flg;

	public string LobiName;

	Vector3 GameScenePosition = Vector3.zero;

	/// <summary>
	/// These are the target x offsets, indexed by SceneState: title 0, ranking -64, world ranking
	/// -128, help 64 and achievements 128. SceneState must therefore stay within 0 to 4.
	/// </summary>
	float[] FadePosition = {0.0f,-64.0f,-128.0f,64.0f,128.0f};

	private GameObject[] mTitleBt;
	private bool BackKeyFlg;

	//-----------------------------------------------------------------
	void Start () {
		// Gets the current Android activity, which ClickGoHelpScene uses for its Java call and
		// WorldRanking uses to read ranking data.
		unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		ImmersiveMode.instance.EnableImmersiveMode();
		//テロップ表示するのを消しとく
		mTitleBt = GameObject.FindGameObjectsWithTag("TitleBt");
		// FixedUpdate switches these objects back on at every step, so they stay hidden only until
		// the first fixed step.
		for(int i=0;i<mTitleBt.Length;i++) {
			mTitleBt[i].SetActive(false);
		}

		// A nonzero Pref_SelectSceneFlg opens the select panel instead of the title panel and sets
		// Title_OR_Select, which changes what the back key does.
		if(PlayerPrefs.GetInt("Pref_SelectSceneFlg",0)==0){
			m_TitleScene.SetActive(true);
			m_SelectScene.SetActive(false);
		}
		else{
			Title_OR_Select = true;
			m_TitleScene.SetActive(false);
			m_SelectScene.SetActive(true);
		}
		// The slide starts from the panel's current local position, and only x changes after this.
		GameScenePosition = m_TitleScene.transform.localPosition;

		// Coming back with StartTitle 1 jumps straight to the ranking view, snapping x to -64
		// instead of sliding.
		if(PlayerPrefs.GetInt("StartTitle",0)==1){
			SceneState = SCENE_RANKING;
			GameScenePosition.x = FadePosition[SceneState];
		}


				// The first-play dialog appears until ClickFirstOk or ClickFirstCancel saves
				// FirstPlay as 1.
				FirstDialog.SetActive(PlayerPrefs.GetInt("FirstPlay",0) == 0);

		LobiName = PlayerPrefs.GetString("SaveName",string.Empty);
		// An empty saved name falls back to a fixed default name.
		if(LobiName == string.Empty){
			LobiName = "ユーザー";
		}

		// Define.Language is 0 for a Japanese system and 1 for anything else; ClickShare reads it
		// to pick the share text.
		if(Application.systemLanguage.ToString() == "Japanese"){
			Define.Language = 0;
		}
		else{
			Define.Language = 1;
		}

		SoundManager.instance.PlayBGM(0);

		//-----------------------------
		//Google Play
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
		} else {
			SA_StatusBar.text = "Connecting to Play Service...";
			GooglePlayConnection.instance.connect();
		}
	}

	void Update () {
		// Key input holds for one frame only, so it is read here and used by the next fixed step.
		if(Input.GetKeyUp(KeyCode.Escape)){
			BackKeyFlg = true;
		}
	}

	void FixedUpdate () {
		// The back key is handled only while load_flg is false. In the title state it either calls
		// ShowExchanger from the title panel or returns from the select panel to the title panel.
		// In any other state it returns to the title state, which the slide below then eases to.
		if(BackKeyFlg){
			BackKeyFlg = false;
			if(load_flg==false){
				if(SceneState == SCENE_TITLE){
					PlayerPrefs.SetInt("StartTitle",0);
					if(Title_OR_Select == false){
						AdManager.Instance.ShowExchanger();
					}
					else{
						StartTitleScene();
					}
				}
				else{
					SceneState = SCENE_TITLE;
					PlayerPrefs.SetInt("StartTitle",0);
				}
			}
		}

		//テロップ表示
		for(int i=0;i<mTitleBt.Length;i++) {
			mTitleBt[i].SetActive(true);
		}

		//-------------------------------------------------------
		//Screen fade
		if(GameScenePosition.x<FadePosition[SceneState]-0.1f){
			GameScenePosition.x+=8.0f;
		}
		else if(GameScenePosition.x>FadePosition[SceneState]+0.1f){
			GameScenePosition.x-=8.0f;
		}
		m_TitleScene.transform.localPosition = GameScenePosition;

	}

	//------------------------------------------------------------------
	//Button Method
	//------------------------------------------------------------------
	private void ClickGoSelectScene(){
		SoundManager.instance.PlayOneShot(5);
		Define.GAME_MODE = Define.DEFINE_NORMAL_MODE;
		// The method names are passed to the fade as strings, so renaming StartSelectScene or
		// SelectScene's AnimetionInit means updating this call.
		fade.MethodFade(gameObject,"StartSelectScene",m_SelectScene.gameObject,"AnimetionInit");
	}

	private void ClickGoTitleScene(){
		SoundManager.instance.PlayOneShot(5);
		Define.GAME_MODE = Define.DEFINE_NORMAL_MODE;
		
		// StartTitleScene and TitleScene.AnimetionInit are likewise reached by name through the
		// fade.
		fade.MethodFade(gameObject,"StartTitleScene",m_TitleScene.gameObject,"AnimetionInit");
	}

	private void ClickGoTitle(){
		SoundManager.instance.PlayOneShot(5);
		SceneState = SCENE_TITLE;
		PlayerPrefs.SetInt("StartTitle",0);
	}

	private void ClickGoAchieveScene(){
		SoundManager.instance.PlayOneShot(5);
		SceneState = SCENE_ACHIEVE;
		PlayerPrefs.SetInt("StartTitle",0);
	}

	private void ClickGoHelpScene(){
		SoundManager.instance.PlayOneShot(5);
		this.SceneState = SCENE_HELP;
		PlayerPrefs.SetInt("StartTitle", 0);

		// Calls a Java method on the activity with fixed event strings after switching to help.
		activity.Call("CallGoogleAnalyticsEvent", "アクティブ", "ボタン", "ヘルプ", "1");
	}

	private void ClickGoRankingScene(){
		SoundManager.instance.PlayOneShot(5);
		SceneState = SCENE_RANKING;
	}
	
	private void ClickShare(){
		SoundManager.instance.PlayOneShot(5);

		if(Define.Language == 0){
			AdManager.Instance.ShowShare("「ライトニングヒーローズ」","レーザーでトラップをくぐり抜けて、悪の元までたどり着け！ https://play.google.com/store/apps/details?id=jp.co.dravito.lormerio.lightningheroes");
		}
		else{
			AdManager.Instance.ShowShare("「LightningHeroes」","I make full use of a laser and avoid a trap, and let's arrive at the place of the bad person! https://play.google.com/store/apps/details?id=jp.co.dravito.lormerio.lightningheroes");
		}
	}

	private void ClickFirstOk(){
		SoundManager.instance.PlayOneShot(5);
		// Accepting the first-play dialog goes straight to help. Both dialog buttons save
		// FirstPlay so that the dialog stays closed on later starts.
		SceneState = SCENE_HELP;
		PlayerPrefs.SetInt("StartTitle",0);
		FirstDialog.SetActive(false);
		PlayerPrefs.SetInt("FirstPlay",1);
	}
	private void ClickFirstCancel(){
		SoundManager.instance.PlayOneShot(5);
		FirstDialog.SetActive(false);
		PlayerPrefs.SetInt("FirstPlay",1);
	}

	private void ClickGameFeat(){
		SoundManager.instance.PlayOneShot(5);
		AdManager.Instance.ShowiMobileSpotWall();
	}
	
	private void ClickLobiChat(){
		NakamapUnity.NakamapChatView();
	}
	
	private void ClickLobiRanking(){
		NakamapUnity.NakamapOpenRankingEntries("ChalkJump");

	}

	private void StartSelectScene(){
		// Title_OR_Select true records that the select panel is showing; the back key uses this to
		// return to the title panel.
		Title_OR_Select = true;

		m_SelectScene.SetActive(true);
		m_TitleScene.SetActive(false);
	}

	private void StartTitleScene(){
		Title_OR_Select = false;

		m_SelectScene.SetActive(false);
		m_TitleScene.SetActive(true);
	}

	private void ClickGoWorldRankingScene(){
		SoundManager.instance.PlayOneShot(5);
		GoogleManager.instance.ShowLeaderBoard(0);
	}

	private void ClickShowAchievement(){
		SoundManager.instance.PlayOneShot(5);
		GoogleManager.instance.ShowAchivement();
	}



	private void ClickGoogle(){
		// Toggles the Play Games connection and reports the action on the status bar.
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			SA_StatusBar.text = "Disconnecting from Play Service...";
			GooglePlayConnection.instance.disconnect();
		} else {
			SA_StatusBar.text = "Connecting to Play Service...";
			GooglePlayConnection.instance.connect();
		}
	}
}
