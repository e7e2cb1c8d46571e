// Shared test helpers: start jobs the way the example's host does (Scenes + Host driver).
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play {
	// The example's world, empty, before any level: set prefs here, then Host.LoadLevel.
	// The game's own statics that no scene resets are put back as a fresh launch has them.
	public static void Setup() {
		Example.Scenes.Setup();
		Host.Quiet = true;
		Define.DEFINE_WHITE_MODE_FLG = false;
		Define.GAME_MODE = Define.DEFINE_NORMAL_MODE;
	}

	// The title level loaded and started (its Start methods have run), as a player first sees it.
	public static void Title() {
		Setup();
		Host.LoadLevel("Title");
		Host.Frame();
	}

	public static void Click(string obj, string msg, object arg = null) {
		GameObject go = Host.Find(obj);
		Assert.True(go != null, "no object " + obj);
		Host.Click(go, msg, arg);
	}

	public static T Get<T>(string obj) where T : Component {
		GameObject go = Host.Find(obj);
		Assert.True(go != null, "no object " + obj);
		return go.GetComponent<T>();
	}

	// The clip a looping audio source plays (the BGM), or null when none plays.
	public static string Bgm {
		get {
			AudioSource bgm = Example.Program.PlayingBgm();
			return bgm == null ? null : bgm.clip.name;
		}
	}

	public static void NoErrors() {
		Assert.True(Host.Errors.Count == 0, "engine errors:\n" + string.Join("\n", Host.Errors.Take(10)));
	}
}
