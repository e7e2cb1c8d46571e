/*
 * Only const strings grouping analytics event fields into categories, actions and labels; renaming
 * a value changes the text any caller passes along.
 */
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour {

	//カテゴリ項目
	public const string CATEGORY_APP = "アプリ";
	public const string CATEGORY_EVENT = "アクティブ";

	//アクション項目
	public const string ACTION_BEHAVIOR = "動作";			//行動の時に使う
	public const string ACITON_BUTTON = "ボタン";			//ボタンを押したら使う
	public const string ACITON_SCORE = "スコア";			//ゲームの終わったとき

	//ラベル名
	public const string LABEL_START_UP = "起動";			//起動
	public const string LABEL_RETRY_PAUSE = "リトライ（ポーズ）";	//ポーズ中のリトライ
	public const string LABEL_RETRY_GAMEOVER = "リトライ（ゲームオーバー）";	//ゲームオーバー時のりとら
	public const string LABEL_WORLD_RANKING = "ワールドランキング";	//タイトルのランク
	public const string LABEL_HELP = "ヘルプ";				//ヘルプ
	public const string LABEL_MAIN_GAME = "メインゲーム";	//メインゲーム終了後、左下の位置にある箱

}
