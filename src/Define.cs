/*
 * Shared game-wide definitions: a character-choice enum, PlayerPrefs key strings, Unity tag names,
 * integer game-mode ids and a few flags. Every member is const or static, so other code reads it
 * through the class name without an instance, even though the class derives from MonoBehaviour.
 * GAME_MODE and DEFINE_WHITE_MODE_FLG hold mode state in memory only, while ShopPoint and Language
 * read and write PlayerPrefs on every access.
 */
using UnityEngine;

public class Define : MonoBehaviour
{
    /// <summary>
    /// Members take implicit values 0 to 4 in declared order, so inserting or reordering one
    /// changes the integer of every later member wherever it is cast to int.
    /// </summary>
    public enum CHAR_SELECT
    {
		RED,
		BLUE,
        GREEN,
        YELLOW,
        PINK,
    }

    //サウンドON-OFF用
    public const int SOUND_ON = 0;
    public const int SOUND_OFF = 1;

    public const string DEFINE_SOUND_SETTINGS = "SoundSettings";

    public const string PUBLISHER_ID_ANDROID = "YOUR_PUBLISHER_ID_ANDROID";
    //広告ID
    public const string DEFINE_AD_ID = "YOUR_AD_ID";

    public const string DEFINE_START_TITLE = "StartTitle";

    //対応するタグ
    public const string DEFINE_TAG_LINE = "Line";
    /// <summary>
    /// Tags are matched by exact text, case included, so each string must equal a tag name defined
    /// in the project.
    /// </summary>
    public const string DEFINE_TAG_GOAL = "Goal";
    public const string DEFINE_TAG_BLOCK = "Block";
	public const string DEFINE_TAG_STAR = "Star";
	public const string DEFINE_TAG_SPEED_UP = "SpeedUp";
    public const string DEFINE_TAG_BREAK_POINT = "BreakPoint";
    public const string DEFINE_TAG_NEEDLE = "Needle";
    public const string DEFINE_TAG_CANNON = "Cannon";
    public const string DEFINE_TAG_JUMP_BOX = "JumpBox";
    public const string DEFINE_TAG_CHALK = "Chalk";
    public const string DEFINE_TAG_MAGNET = "Magnet";
    public const string DEFINE_TAG_BIGSTAR = "BigStar";
    public const string DEFINE_TAG_CANNON_BIG = "CannonBig";
    public const string DEFINE_TAG_PLAYER = "Player";
    public const string DEFINE_TAG_PLAYER_MAGNET_AREA = "PlayerMagnetArea";


    //現在のゲームモード
    public static int GAME_MODE = DEFINE_NORMAL_MODE;

    //ランキングスコア１
    public const string DEFINE_RANKING_SCORE_1 = "RankingScore1";
    //ランキングスコア２
    public const string DEFINE_RANKING_SCORE_2 = "RankingScore2";
    //ランキングスコア３
    public const string DEFINE_RANKING_SCORE_3 = "RankingScore3";
    //ランキングスコア４
    public const string DEFINE_RANKING_SCORE_4 = "RankingScore4";
    //ランキングスコア５
    public const string DEFINE_RANKING_SCORE_5 = "RankingScore5";
    //ランキングデータ１
    public const string DEFINE_RANKING_DATE_1 = "RankingDate1";
    //ランキングデータ２
    public const string DEFINE_RANKING_DATE_2 = "RankingDate2";
    //ランキングデータ３
    public const string DEFINE_RANKING_DATE_3 = "RankingDate3";
    //ランキングデータ４
    public const string DEFINE_RANKING_DATE_4 = "RankingDate4";
    //ランキングデータ５
    public const string DEFINE_RANKING_DATE_5 = "RankingDate5";
    //ランキング：距離(score)
    public const string DEFINE_RANKING_DISTANCE = "RankDistance";
    //ランキング：☆の数(score)
    public const string DEFINE_RANKING_STAR = "RankStar";
    //最高速度(score)
    public const string DEFINE_MAX_SPEED = "MaxSpeed";
    //プレイ回数
    public const string DEFINE_PLAY_COUNT = "PlayCount";

    //サーバ用の共有キー。
    public const int DEFINE_SERVER_KIND = 237;

    //セーブデータの名前
    public const string DEFINE_SAVE_NAME = "SaveName";

    //距離
    public const string DEFINE_LONGEST_RECORD = "LongestRecord";

    //実験用の英語、日本語　ブール
	public const bool LANGUAGE_TEST_FLG = false;

    //強制英語かどうかのフラグ
    public const string LANGUAGE_TEST = "English";
    //タイトル画面のマップに関するやつ
    public const string DEFINE_FIRST_PLAY = "FirstPlay";
    //エクスプレイをしたかどうか
    public const string DEFINE_EX_PLAY = "ExPlay";

    //ゲームモード
    public const int DEFINE_NORMAL_MODE = 0; //ノーマル
    /// <summary>
    /// Mode ids are plain ints rather than an enum; GAME_MODE starts at DEFINE_NORMAL_MODE (0), and
    /// the four values must stay distinct for comparisons against it to work.
    /// </summary>
    public const int DEFINE_EX_MODE = 1;         //ハード
    public const int DEFINE_EASY_MODE = 2;   //チョイムズ
    public const int DEFINE_WHITE_MODE = 3;  //モノクロ

    //ホワイトモードのポップアップフラグ
    public const string DEFINE_WHITE_MODE_POP = "WhiteModePop";
    //ホワイトモードのポップアップを表示させるスコア
    public const int DEFINE_WHITE_MODE_POP_SCORE = 10000;

    /// <summary>
    /// Held only in memory and reset to false when the app restarts; WhiteModeTextColor reads it
    /// once in its Start, so it must be set before those objects start.
    /// </summary>
    public static bool DEFINE_WHITE_MODE_FLG = false;

    //ショップで選べるポイント
    public const string SHOP_POINT           = "LP";

    //キャラクター選択用のプレファレンス。
    public const string PREF_SELECT_FLG = "Pref_SelectSceneFlg";         //最初のキャラクターセレクトシーンかどうか。

    //最終選択キャラクター保存用のプレファレンス。
	public const string PREF_SELECT_CHAR = "Pref_SelectChar"; 
    
    //購入したキャラ保存用のプレファレンス。
    public const string PREF_OPEN_CHAR = "Pref_OpenChar_";
    
	//ポイントを保存しているプレファレンス。
	public const string PREF_SHOP_POINT = "Pref_ShopPoint"; 
    
	//言語を保存しているプレファレンス。
    public const string PREF_LANGUAGE = "Pref_Language";

    //プレイ回数
    public const string PREF_PLAY_CNT = "Pref_PlayCnt";



    /// <summary>
    /// Reads PREF_SHOP_POINT with a default of 0 when the key is absent; the setter stores any
    /// value as given, negatives included, and does not call PlayerPrefs.Save.
    /// </summary>
    public static int ShopPoint
    {
        get
        {
			return PlayerPrefs.GetInt(PREF_SHOP_POINT, 0);
        }
        set
        {
			PlayerPrefs.SetInt(PREF_SHOP_POINT, value);
        }
    }
	
    /// <summary>
    /// Shares its name with the Language component class, so inside Define the bare name means this
    /// property; that component picks text from the system language, not from this value.
    /// </summary>
    public static int Language
    {
        get
        {
			return PlayerPrefs.GetInt(PREF_LANGUAGE, 0);
        }
        set
        {
			PlayerPrefs.SetInt(PREF_LANGUAGE, value);
        }
    }
}
