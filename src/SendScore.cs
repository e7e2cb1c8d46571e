/*
 * Runs a score-submission window: an IMGUI text field for a name of up to 8 characters plus send
 * and cancel buttons. Start loads resources and hides the window. StartSendScore shows it with the
 * truncated total. The send handler passes the name and score to the Android activity's
 * CallSendScore and, when it is ready, to Nakamap. Update watches the activity's flags after a
 * send and may hide the send button.
 */
using UnityEngine;

public class SendScore : MonoBehaviour
{
	public TextMesh total_score_text;
	public TextMesh send_text;
	public TextMesh cancel_text;
	
	AndroidJavaClass unityPlayer;
	AndroidJavaObject activity;
	public Result result;
	
	//EditTextの変更
	string inputNameStr = "";
	GUISkin guiSkin;
	Texture2D userIdTexture  ;
	const float BaseWindowX = 640;
	const float BaseWindowY = 1136;
	Rect inputFormRect;
	string language;
	
	bool click_send_flg=false;
	public GameObject SendBt;
	bool SendFlg;
	void OnGUI ()
	{
		GUI.skin = guiSkin;	
		GUIStyle inputFormCenterStyle = GUI.skin.GetStyle("textField");
		
		// Scales the GUI from a 640 by 1136 layout to the real screen, so a 1280 by 2272 screen
		// gets a scale of 2 on both axes.
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / BaseWindowX, Screen.height / BaseWindowY, 1.0f));
		
		GUI.skin.settings.cursorColor = Color.black;
		
		inputFormCenterStyle.normal.background =
			inputFormCenterStyle.focused.background =
				inputFormCenterStyle.active.background =
					inputFormCenterStyle.hover.background = userIdTexture;
		
		inputNameStr = GUI.TextField (inputFormRect, inputNameStr,8);
	}
	/// <summary>
	/// リソースを読み込む。
	/// </summary>
	void LoadResources ()
	{
		guiSkin = Resources.Load("GUI Skin/NameGUISkin")as GUISkin;
		userIdTexture = Resources.Load ("Texture/text_box") as Texture2D;
		
		// Centres the field on the layout at 0.7 of the texture width. A 400 by 100 texture gives
		// x 180, y 518, width 280, height 100.
		inputFormRect = new Rect ((BaseWindowX / 2) - ((userIdTexture.width / 2) * 0.7f),
		                          (BaseWindowY / 2) - ((userIdTexture.height / 2)),
		                          userIdTexture.width * 0.7f,
		                          userIdTexture.height);
		inputNameStr = PlayerPrefs.GetString ("SaveName", string.Empty);
	}
	//名前入れられたらそこから管理
	void Start () {
		
	

		
		send_text.renderer.material.color=new Color(0,0,0,1);
		cancel_text.renderer.material.color=new Color(0,0,0,1);
		unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		LoadResources ();
		SendFlg = false;
		// The window starts hidden until StartSendScore reactivates it.
		gameObject.SetActive(false);
		
		
		language = Application.systemLanguage.ToString();
	}
	void Update ()
	{	
		// Runs only after a send and while the send button is active. It waits while GetAccessFlg
		// is true, then hides the button if GetSendScoreFlg reports success.
		if(click_send_flg&&SendBt.activeSelf)
		{
			if(activity.Call<bool>("GetAccessFlg"))
			{
			}
			else
			{
				if(activity.Call<bool>("GetSendScoreFlg"))
				{
					SendBt.SetActive(false);
				}
				click_send_flg=false;
			}
		}
		
	}
	//呼び出されたらウィンドウ出す
	public void StartSendScore()
	{
		gameObject.SetActive(true);
		SoundManager.instance.PlayOneShot(5);
		if(language=="Japanese")
		{
			// The float total is truncated, so 123.9 shows as 123.
			total_score_text.text=(int)result.total_float+"点";
		}
		else
		{
			total_score_text.text=(int)result.total_float+"pt";
		}
	}
	//Send押したときにスコア送る
	void ClickSendScoreSendBt()
	{
		// SendFlg is cleared only in Start, so the send goes out at most once for this object.
		if(SendFlg){return;}
		SendBt.SetActive(false);
		SoundManager.instance.PlayOneShot(5);
		if(inputNameStr==string.Empty)
		{
			if(language=="Japanese")
			{
				//入力なしの場合名無し
				activity.Call("CallSendScore",Define.DEFINE_SERVER_KIND,"　名無し",(int)result.total_float);
				if(NakamapUnity.NakamapIsReady()){
					NakamapUnity.NakamapSendRanking(this.name,"NakamapSendRankingCallback","id","ChalkJump",(int)result.total_float,false);
				}
			}
			else
			{
				activity.Call("CallSendScore",Define.DEFINE_SERVER_KIND,"　Nameless",(int)result.total_float);
				if(NakamapUnity.NakamapIsReady()){
					NakamapUnity.NakamapSendRanking(this.name,"NakamapSendRankingCallback","id","ChalkJump",(int)result.total_float,false);
				}
			}
		}
		else
		{
			//入力有りの場合
			activity.Call("CallSendScore",Define.DEFINE_SERVER_KIND,"　"+inputNameStr,(int)result.total_float);
			if(NakamapUnity.NakamapIsReady()){
				NakamapUnity.NakamapSendRanking(this.name,"NakamapSendRankingCallback","id","ChalkJump",(int)result.total_float,false);
			}
		}
		
	
		// Saves the typed name, even if empty, so LoadResources can prefill it next time.
		PlayerPrefs.SetString ("SaveName", inputNameStr);
		Debug.Log("a");
		click_send_flg=true;
		SendFlg = true;
	}
	
	void ClickSendScoreCancelBt()
	{	
		SoundManager.instance.PlayOneShot(5);
		gameObject.SetActive(false);
	}
	
}
