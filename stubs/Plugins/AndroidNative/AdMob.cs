// Stand-in for the Android native plugin's AdMob part (not vendor code): banners are kept in memory with
// their visibility; nothing is fetched. An ad "loads" at once when created or refreshed.
// The size is the game's GADBannerSize (src/NativeTypes.cs, not visible from here), taken as an Enum.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidAdMobController : Singleton<AndroidAdMobController> {
	// Live banners, in creation order.
	public static readonly List<GoogleMobileAdBanner> Banners = new List<GoogleMobileAdBanner>();
	static int nextId = 1;

	public void Init(string adUnitId) {
		PluginLog.Add("AdMob init " + adUnitId);
	}

	public void TagForChildDirectedTreatment(bool tag) {
	}

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, Enum size) {
		return Add(new GoogleMobileAdBanner(nextId++));
	}

	public GoogleMobileAdBanner CreateAdBanner(int x, int y, Enum size) {
		return Add(new GoogleMobileAdBanner(nextId++));
	}

	GoogleMobileAdBanner Add(GoogleMobileAdBanner banner) {
		Banners.Add(banner);
		PluginLog.Add("AdMob banner " + banner.id + " created");
		banner.Load();
		return banner;
	}

	public void DestroyBanner(int id) {
		GoogleMobileAdBanner banner = Banners.Find(b => b.id == id);
		if (banner == null) return;
		banner.IsVisible = false;
		Banners.Remove(banner);
		PluginLog.Add("AdMob banner " + id + " destroyed");
	}

	[HostReset]
	static void Reset() {
		Banners.Clear();
		nextId = 1;
	}
}

public class GoogleMobileAdBanner {
	public readonly int id;
	// Shown as soon as an ad has loaded, unless turned off.
	public bool ShowOnLoad = true;
	public bool IsVisible;

	public GoogleMobileAdBanner(int id) {
		this.id = id;
	}

	internal void Load() {
		if (ShowOnLoad) IsVisible = true;
	}

	public void Show() {
		IsVisible = true;
		PluginLog.Add("AdMob banner " + id + " show");
	}

	public void Hide() {
		IsVisible = false;
		PluginLog.Add("AdMob banner " + id + " hide");
	}

	public void Refresh() {
		PluginLog.Add("AdMob banner " + id + " refresh");
		Load();
	}
}

// The game imports these namespaces but calls nothing in them.
namespace GoogleMobileAds {
	public static class MobileAdsPlugin {
	}
}

namespace GoogleMobileAds.Api {
	public static class MobileAdsApi {
	}
}
