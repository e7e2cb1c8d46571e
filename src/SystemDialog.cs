/*
 * Dialog spawned from the Prefab/SystemDialog resource: the static Show methods instantiate it and
 * call an Init overload, which picks the two-button or one-button layout and stores the target
 * object and method names. Each Update types the message out, fades a black backdrop and slides
 * the panel. A click sends a stored method name to the target with SendMessage and starts the exit
 * slide, after which the whole object destroys itself. All timing counts frames, so speed follows
 * frame rate.
 */
using UnityEngine;

public class SystemDialog : MonoBehaviour
{
	private enum DIALOG_MOVE
	{
		START,		//入ってきている最中
		LEFT_END,		//終わって左に引っ込んでいくとき
		RIGHT_END		//終わって右に引っ込んで行く時
	}

	private DIALOG_MOVE		mDialogMove;
	public TextMesh			mDialogText;			//文字一覧
	public GameObject		mDialogObject;			//ダイアログのオブジェクト
	public tk2dSprite		mFade;					//ダイアログのフェードオブジェクト
	public GameObject		mWarningBt;				//警告用ボタンオブジェクト
	public GameObject		mSelectBt;				//選択ボタンオブジェクト
	public TextMesh[]			mSelectBtText;
	public TextMesh			mWarningBtText;
	private GameObject		mSendObject;			//メッセージを送るオブジェクト
	private string 			mDialogString;			//表示する文字列
	private string[]		mSendMethod;
	private int				mTimeCnt;				//フェードさせる感じです
	private int				TextCnt;				//文字数

	const float DIALOG_SPEED = 8.5f;			//ダイアログがヌルヌル動く速度

	const int DIALOG_TEXT_INTERVAL = 30;
	const int TEXT_TIPE_TIME = 3; 				//文章を表示していくときの速度の値

	//--------------------------/
	//選択肢ダイアログ表示
	//--------------------------/
	public static void ShowSelectDialog(GameObject _sendObj,string _dialogString,string[] _btText,string[] _btMethod)
	{
		// The prefab must exist at this Resources path with a SystemDialog component on its root.
		SystemDialog sd = ((GameObject)GameObject.Instantiate(Resources.Load("Prefab/SystemDialog"))).transform.GetComponent<SystemDialog>();
		sd.Init (_sendObj, _dialogString, _btText, _btMethod);
	}

	//--------------------------/
	//警告ダイアログ表示
	//--------------------------/
	public static void ShowWarningDialog(GameObject _sendObj,string _dialogString,string _btText,string _btMethod)
	{	
		SystemDialog sd = ((GameObject)GameObject.Instantiate(Resources.Load("Prefab/SystemDialog"))).transform.GetComponent<SystemDialog>();
		sd.Init (_sendObj, _dialogString, _btText, _btMethod);

	}


	/// <summary>
	/// _btText, _btMethod and mSelectBtText need at least two entries; index 0 is sent by OnClickOK
	/// and index 1 by OnClickCancel.
	/// </summary>
	void Init(GameObject _sendObj,string _dialogString,string[] _btText,string[] _btMethod)
	{
		mSelectBt.SetActive(true);
		mWarningBt.SetActive(false);
		mSendObject = _sendObj;
		mDialogString = _dialogString;
		mSendMethod = new string[2];
		for(int i=0;i<2;i++)
		{
			mSelectBtText[i].text = _btText[i];
			mSendMethod[i]	  = _btMethod[i];
		}
		mDialogMove	  = DIALOG_MOVE.START;
		// The backdrop starts fully transparent and mTimeCnt at 0, which restarts both the fade-in
		// and the typing delay.
		mFade.color       = new Color(0,0,0,0);
		mTimeCnt		  = 0;
		TextCnt			  = 0;
	}
	/// <summary>
	/// Only method slot 0 is filled here; mSendMethod[1] stays null in the one-button layout.
	/// </summary>
	void Init(GameObject _sendObj,string _dialogString,string _btText,string _btMethod)
	{
		mSelectBt.SetActive(false);
		mWarningBt.SetActive(true);
		mSendObject = _sendObj;
		mDialogString = _dialogString;
		mSendMethod = new string[2];
		mWarningBtText.text = _btText;
		mSendMethod[0]	  = _btMethod;
		mDialogMove	  = DIALOG_MOVE.START;
		mFade.color       = new Color(0,0,0,0);
		mTimeCnt		  = 0;
		TextCnt			  = 0;
	}
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update ()
	{
		// mTimeCnt is incremented after the three updates, so the first frame sees 0.
		DaialogTextUpdate();
		FadeUpdate();
		DialogUpdate();
		mTimeCnt++;
	}

	//---------------------------/
	// ダイアログ文章アップデート
	//---------------------------/
	void DaialogTextUpdate()
	{
		if(mTimeCnt >= DIALOG_TEXT_INTERVAL)
		{
			// Typing starts after 30 frames and adds one character every 3 frames: at mTimeCnt 36,
			// t_dataTime is 6 and 6 / 3 = 2 characters show.
			int t_dataTime = mTimeCnt - DIALOG_TEXT_INTERVAL;

			// Keeps the count at most Length, so Substring stays in range; once the full string
			// shows, the text stops changing.
			if(mDialogString.Length + 1 > t_dataTime / TEXT_TIPE_TIME && t_dataTime / TEXT_TIPE_TIME >= 0)
			{
				// A sound plays each time the visible count grows, once per new character; none
				// plays at count 0, since TextCnt already starts there.
				if(TextCnt != t_dataTime / TEXT_TIPE_TIME)
					SoundManager.instance.PlayOneShot(20);
				
				TextCnt = t_dataTime / TEXT_TIPE_TIME;
				
				mDialogText.text = mDialogString.Substring(0,t_dataTime / TEXT_TIPE_TIME);
			}
		}
	}

	//---------------------------/
	// フェードの処理
	//---------------------------/
	void FadeUpdate()
	{
		switch(mDialogMove)
		{
		case DIALOG_MOVE.START:
		{
			// Alpha rises 0.04 per frame to 0.8, about 20 frames from 0; after exit starts it
			// drops by the same step.
			if(mFade.color.a < 0.8f)
				mFade.color = new Color(0,0,0,mFade.color.a + 0.04f);
		}break;
		default:
		{
			if(mFade.color.a > 0.0f)
				mFade.color = new Color(0,0,0,mFade.color.a - 0.04f);
		}break;
		}
	}

	//---------------------------/
	// ダイアログの移動の処理
	//---------------------------/
	void DialogUpdate()
	{
		switch(mDialogMove)
		{
			//--------------/
			// 入って来ている
			//--------------/
		case DIALOG_MOVE.START:
			//ヌルヌルする
			if(this.transform.position.x > mDialogObject.transform.position.x)
			{
				mDialogObject.transform.Translate(DIALOG_SPEED,0,0);
				if(this.transform.position.x < mDialogObject.transform.position.x)
				{
					mDialogObject.transform.position = 
						new Vector3(this.transform.position.x,
						            mDialogObject.transform.position.y,
						            mDialogObject.transform.position.z);
				}
			}
			break;

			//--------------/
			// 左から退場
			//--------------/
		case DIALOG_MOVE.LEFT_END:
			if(-100+this.transform.position.x < mDialogObject.transform.position.x)
			{
				mDialogObject.transform.Translate(-DIALOG_SPEED,0,0);
			}
			else
			{
				GameObject.Destroy (this.gameObject);
			}
			break;

			//--------------/
			// 右から退場
			//--------------/
		case DIALOG_MOVE.RIGHT_END:
			// Keeps sliding right until 100 units past the root, about 12 frames at 8.5 per frame,
			// then destroys the dialog and backdrop together.
			if(100+this.transform.position.x > mDialogObject.transform.position.x)
			{
				mDialogObject.transform.Translate(DIALOG_SPEED,0,0);
			}
			else
			{
				GameObject.Destroy (this.gameObject);
			}
			break;
		}	
	}
	//--------------/
	// OK用ボタン
	//--------------/
	public void OnClickOK()
	{
		SoundManager.instance.PlayOneShot(5);
		if(mSendObject != null)
		{

			// SendMessage calls the method of that name on any component of the target object.
			mSendObject.SendMessage(mSendMethod[0]);
		}
		
		mDialogMove = DIALOG_MOVE.RIGHT_END;

		// On any OK press, if Google Play services are not connected, a status message is shown
		// and a connection attempt starts.
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
				} else {
						SA_StatusBar.text = "Connecting to Play Service...";
						Singleton<GooglePlayConnection>.instance.connect ();
				}
	}

	//--------------/
	// CANCEL用ボタン
	//--------------/
	public void OnClickCancel()
	{
		SoundManager.instance.PlayOneShot(5);
		if(mSendObject != null)
		{
			// Slot 1 is only filled by the two-button Init.
			mSendObject.SendMessage(mSendMethod[1]);
		}
		mDialogMove = DIALOG_MOVE.RIGHT_END;
	}
}
