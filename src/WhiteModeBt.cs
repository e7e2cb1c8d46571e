/*
 * Shows a localized whiteboard-mode label with its On or Off state. ClickWhiteMode flips the
 * static Define.DEFINE_WHITE_MODE_FLG and updates the label to match.
 */
using UnityEngine;

public class WhiteModeBt : MonoBehaviour {

	public TextMesh text_sound;
	public TextMesh text_on_off;

	string language;

	string string_text_sound;
	string string_text_on;
	string string_text_off;

	// Use this for initialization
	void Start () {
		
		language = Application.systemLanguage.ToString();
		if(language == "Japanese"){
			string_text_sound = "ホワイトボードモード：";

			string_text_on = "オン";
			string_text_off = "オフ";
		}
		else{
			string_text_sound = "Whiteboard mode:";

			string_text_on = "On";
			string_text_off = "Off";
		}

		text_sound.text = string_text_sound;
		
		if(Define.DEFINE_WHITE_MODE_FLG){
			text_on_off.text = string_text_on;
		}
		else{
			text_on_off.text = string_text_off;
		}

		// The button stays hidden unless the WhiteModePop preference is nonzero, because Start
		// deactivates its own object otherwise.
		if(PlayerPrefs.GetInt("WhiteModePop",0) == 0){
			gameObject.SetActive(false);
		}
		else{
			gameObject.SetActive(true);
		}
	}



	void ClickWhiteMode()
	{
		if(Define.DEFINE_WHITE_MODE_FLG){
			Define.DEFINE_WHITE_MODE_FLG = false;
			text_on_off.text = string_text_off;
		}
		else{
			Define.DEFINE_WHITE_MODE_FLG = true;
			text_on_off.text = string_text_on;
		}
	}
}
