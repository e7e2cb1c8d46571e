// Stand-in for the DirectTap ad SDK's Android plugin (not vendor code): starting and the icon ads only
// record what was asked; nothing is fetched or paid.
public static class DirectTapPluginAndroid {
	public static bool Started;
	// The icons on screen now (null when dismissed).
	public static Icon ShownIcon;

	public class Starter {
		readonly string appCode;
		bool testMode;

		public Starter(string appCode) {
			this.appCode = appCode;
		}

		public Starter SetTestMode(bool testMode) {
			this.testMode = testMode;
			return this;
		}

		public void Start() {
			Started = true;
			PluginLog.Add("DirectTap start " + appCode + (testMode ? " (test)" : ""));
		}
	}

	public class Icon {
		public int Size;
		public int Number;
		public string Orientation;
		public string Position;

		public Icon SetIconSize(int size) { Size = size; return this; }
		public Icon SetIconNumber(int number) { Number = number; return this; }
		public Icon SetIconOrientation(string orientation) { Orientation = orientation; return this; }
		public Icon SetIconPosition(string position) { Position = position; return this; }

		public void Show() {
			if (!Started) {
				PluginLog.Add("DirectTap not started: icons not shown");
				return;
			}
			ShownIcon = this;
			PluginLog.Add("DirectTap icons " + Number + " x" + Size + " " + Orientation + " " + Position);
		}

		public static void Dismiss() {
			if (ShownIcon == null) return;
			ShownIcon = null;
			PluginLog.Add("DirectTap icons dismissed");
		}
	}

	[UnityEngine.HostReset]
	static void Reset() {
		Started = false;
		ShownIcon = null;
	}
}
