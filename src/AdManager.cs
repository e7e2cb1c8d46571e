/*
 * Sets up several Android ad and offer-wall SDKs once, keeps a single persistent instance, and
 * exposes methods for showing banners, icons, interstitials and walls. Awake registers every SDK
 * and creates a bottom-centre AdMob banner, and Start connects Tapjoy. Update then polls the point
 * balance every three seconds. Earned Tapjoy points are kept in PlayerPrefs under
 * PREF_TAPJOY_POINT, which is both the balance callers read and spend and the store the
 * earned-points handler adds to. mAdMovBanner holds the most recently created banner, and the
 * show, hide, refresh and destroy methods act on it.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using System;

public class AdManager : MonoBehaviour
{
	/// <summary>
	/// The one banner the show, hide, refresh and destroy methods act on. Each AdmobCreateBanner
	/// method overwrites it without destroying the banner it held before.
	/// </summary>
	GoogleMobileAdBanner mAdMovBanner;
	AndroidJavaClass mUnityPlayer;
	AndroidJavaObject mActivity;
	AndroidJavaObject mGameFeatPlugin;
	
	public bool  		DIRECT_TAP_TEST = true;
	public string		DIRECT_TAP_APPCODE = string.Empty;
	
	public bool  		EXCHANGER_TEST = true;
	public string		EXCHANGER_APPCODE = string.Empty;
	public int          EXCHANGER_ORIENTATION = 1;
	
	public string		I_MOBILE_PUBLISHER_ID = string.Empty;
	public string		I_MOBILE_MEDIA_ID = string.Empty;
	public string		I_MOBILE_SPOT_IN_ID = string.Empty;
	public string		I_MOBILE_SPOT_WALL_ID = string.Empty;
	public int			I_MOBILE_PERCENTAGE = 20;
	
	public string 		ADMOB_AD_ID = string.Empty;
	
	public string		TAP_JOY_APP_ID = string.Empty;
	public string		TAP_JOY_APP_SECRET_KEY = string.Empty;
	/// <summary>
	/// PlayerPrefs key for the locally kept point balance. The handler that adds earned points and
	/// the methods that read or spend points all use this same key.
	/// </summary>
	public string       PREF_TAPJOY_POINT;
	/// <summary>
	/// Countdown in seconds until the next point poll. It is reset to 3 each time it drops below
	/// zero.
	/// </summary>
	float mPointUpdateTime;
	
	static AdManager instance = null;
	public static AdManager Instance
	{
		get
		{
			return instance;
		}
	}
	
	void Awake()
	{
		// The first instance survives scene loads and does all SDK setup. Any later copy destroys
		// itself so the SDKs are never set up twice.
		if (null == instance) 
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
// for DirectTapPlugin.
			new DirectTapPluginAndroid.Starter(DIRECT_TAP_APPCODE)
				.SetTestMode(DIRECT_TAP_TEST)
					.Start();
			
// for ExchangerPlugin
			ExchangerPluginAndroid.Start(EXCHANGER_APPCODE, EXCHANGER_ORIENTATION, EXCHANGER_TEST);
			
// for i-mobile ad
			IMobileSdkAdsUnityPlugin.register ( I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_IN_ID );
			// Each spot is registered and then started before the next one. Both spots share the
			// same publisher and media IDs.
			IMobileSdkAdsUnityPlugin.start ( I_MOBILE_SPOT_IN_ID );
			IMobileSdkAdsUnityPlugin.register ( I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_WALL_ID );
			IMobileSdkAdsUnityPlugin.start ( I_MOBILE_SPOT_WALL_ID );
			// Registers this GameObject's name so the plugin's callbacks are sent to it.
			IMobileSdkAdsUnityPlugin.addObserver ( this.gameObject.name );
			
// for admob
			Singleton<AndroidAdMobController>.instance.Init(ADMOB_AD_ID);
			// AdMob is initialised before the banner below is created from it.
			Singleton<AndroidAdMobController>.instance.TagForChildDirectedTreatment(true);
// AdMob Banner
			AdmobCreateBannerBottomCenter();
			
// for GameFeat
			mUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
			mActivity    = mUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			mGameFeatPlugin = new AndroidJavaClass("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");
			mGameFeatPlugin.CallStatic("activateGF", mActivity, false, true, true);

// for TapJoy コールバック登録
			TapjoyPlugin.getTapPointsSucceeded += HandleGetTapPointsSucceeded;
			TapjoyPlugin.tapPointsEarned       += HandleTapPointsEarned;
		}
		else //もう一個あったら消す
		{
			Destroy(gameObject);
		}
	}
	public void Start()
	{
		AndroidJNI.AttachCurrentThread();
		TapjoyPlugin.RequestTapjoyConnect(TAP_JOY_APP_ID, TAP_JOY_APP_SECRET_KEY);
		TapjoyPlugin.GetTapPoints();
		// Starting at zero makes the first Update go negative and poll at once, then every 3
		// seconds after that.
		mPointUpdateTime = 0;
	}
	
	void Update()
	{
		mPointUpdateTime -= Time.deltaTime;
		if(mPointUpdateTime < 0.0f)
		{
			mPointUpdateTime = 3.0f;
			TapjoyPlugin.GetTapPoints();
		}
	}
	
// ----------------------------------------------------------------------
// for DirectTapPlugin.
	
/// <summary>
/// DirectTap用広告アイコンを表示します。
/// </summary>
	public void ShowDirectTap(bool ON_START, int icon_size = 50, int icon_num = 2, string icon_or = "'horizontal'", string icons_po = "'top-left'")
	{
		// Any icons already shown are dismissed before new ones are built, and passing false only
		// dismisses them. The default orientation and position strings include their single
		// quotes.
		if(ON_START)
		{
			DirectTapPluginAndroid.Icon.Dismiss();
			new DirectTapPluginAndroid.Icon().SetIconSize(icon_size).SetIconNumber(icon_num).SetIconOrientation(icon_or).SetIconPosition(icons_po).Show();
		}
		else
		{
			DirectTapPluginAndroid.Icon.Dismiss();
		}
	}
	
// ----------------------------------------------------------------------
// for ExchangerPlugin
	
/// <summary>
/// Exchanger広告を表示します。
/// </summary>
	public void ShowExchanger()
	{
		ExchangerPluginAndroid.ShowFinishScreen(false, true);
	}
	
// ----------------------------------------------------------------------
// for TapJoy
	
/// <summary>
/// オファーウォール表示用ボタンから、TapJoy のオファーウォールを呼び出します。
/// </summary>
	public void ShowTapJoyOffers()
	{
		TapjoyPlugin.ShowOffers();
		// Asks for the balance again right after opening the offer wall.
		TapjoyPlugin.GetTapPoints();
	}

/// <summary>
/// ポイントの取得に成功した場合に呼ばれます。
/// </summary>
/// <param name="points">Points.</param>
		private void HandleGetTapPointsSucceeded(int points)
		{
		}

/// <summary>
/// ポイントが取得できた場合に呼ばれます。
/// </summary>
/// <param name="points">Points.</param>
		private void HandleTapPointsEarned(int points)
		{
			// Adds the earned points to the stored balance, so stored 30 plus 20 earned gives 50.
			// It then shows a dialog with the amount.
			PlayerPrefs.SetInt(PREF_TAPJOY_POINT, PlayerPrefs.GetInt(PREF_TAPJOY_POINT, 0) + points);
			SystemDialog.ShowWarningDialog
			(
				null,
				"Get " + points + " LP",
				"OK",
				string.Empty
			);
		}

/// <summary>
/// 保持ポイントを取得します。
/// </summary>
/// <returns>The get point.</returns>
	public int TapJoyGetPoint()
	{
		return PlayerPrefs.GetInt(PREF_TAPJOY_POINT, 0);
	}

/// <summary>
/// 保持ポイントから支払い処理して消費します。
/// </summary>
/// <param name="_expendNum">Expend number.</param>
	public void TapJoyExpendPoint(int _expendNum)
	{
		// Subtracts from the stored balance with no check against it: stored 10, expend 15, stored
		// -5.
		PlayerPrefs.SetInt(PREF_TAPJOY_POINT, PlayerPrefs.GetInt(PREF_TAPJOY_POINT, 0) - _expendNum);
	}
	

// ----------------------------------------------------------------------
// for i-mobile Image

/// Image が表示される確率を設定します。
	public void iMobileSetPercentage(int _percentage)
	{
		// Stored as a whole percent and compared in ShowiMobileSpotIn.
		I_MOBILE_PERCENTAGE = _percentage;
	}
	
/// i-mobile Image を表示します。
	public void ShowiMobileSpotIn()
	{
		// Range(0,100) gives 0 to 99, so a value of 20 shows the ad on 20 of the 100 outcomes. A
		// value of 0 never shows it, and 100 or more always shows it.
		int rand = UnityEngine.Random.Range(0,100);
		
		if(rand < I_MOBILE_PERCENTAGE)
		{
			IMobileSdkAdsUnityPlugin.show ( I_MOBILE_SPOT_IN_ID );
		}
	}
	
/// i-mobile オファーウォール  を表示します。
	public void ShowiMobileSpotWall()
	{
		IMobileSdkAdsUnityPlugin.show ( I_MOBILE_SPOT_WALL_ID );
	}
	
// ----------------------------------------------------------------------
// for admob native
	
/// バナー表示非表示に関わらず、バナー自体を削除したい場合はコレを使います。
	public void AdmobBannerDestrouy ()
	{
		// Tells the controller to remove the banner by its id, then drops the reference.
		Singleton<AndroidAdMobController>.instance.DestroyBanner(mAdMovBanner.id);
		mAdMovBanner = null;
	}

/// バナー表示非表示用
	public void ShowAdmobBanner (bool _flg = true)
	{
		if(_flg)
		{
			mAdMovBanner.Show();
		}
		else
		{
			mAdMovBanner.Hide();
			// When hiding, the banner is also kept from showing itself on its next load.
			mAdMovBanner.ShowOnLoad = false;
		}
	}

/// バナーのリロード
	public void AdmobBannerRefresh ()
	{
		// Only refreshes if a banner is currently held.
		if(mAdMovBanner != null)
		{
			mAdMovBanner.Refresh();
		}
	}
	
/// 指定座標で表示したい場合に使う
	public void AdmobCreateBannerCustomPos(int _xPos = 320, int _yPos = 568)
	{
		// Uses pixel coordinates instead of an anchor. The defaults are 320 and 568.
		mAdMovBanner = Singleton<AndroidAdMobController>.instance.CreateAdBanner(_xPos, _yPos, GADBannerSize.BANNER);
	}
	
/// 上側左寄せ
	public void AdmobCreateBannerUpperLeft ()
	{
		mAdMovBanner = Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.UpperLeft, GADBannerSize.BANNER);
	}

/// 上側中央
	public void AdmobCreateBannerUpperCneter()
	{
		mAdMovBanner = Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.BANNER);
	}
	
/// 下側左寄せ
	public void AdmobCreateBannerBottomLeft()
	{
		mAdMovBanner = Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.LowerLeft, GADBannerSize.BANNER);
	}
	
/// 下側中央
		public void AdmobCreateBannerBottomCenter()
	{
		mAdMovBanner = Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.BANNER);
	}

/// 下側右寄せ
	public void AdmobCreateBannerBottomRight()
	{
		mAdMovBanner = Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.LowerRight, GADBannerSize.BANNER);
	}
	
// ----------------------------------------------------------------------
// for GAMEFEAT

/// for GAMEFEAT Native
	public void ShowGameFeat()
	{
		// Overwrites the plugin field set in Awake with a new controller object, and fetches the
		// current activity again before calling show.
		mGameFeatPlugin = new AndroidJavaObject("jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController");
		mUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		mActivity    = mUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		mGameFeatPlugin.Call("show", mActivity);
	}

// ----------------------------------------------------------------------
// for ShareAPI

	/// <summary>
	/// シェア。
	/// </summary>
	/// <param name="_title">Title.</param>
	/// <param name="_text">Text.</param>
	public void ShowShare(string _title, string _text)
	{
		// Passes an empty string as the third argument.
		AndroidSocialGate.StartShareIntent(_title, _text, string.Empty);
	}
}
