// Stand-in for the Facebook SDK's loader types (not vendor code): a compiled loader hands its platform
// implementation to FB on Start; the component factory keeps one surviving object for the SDK parts.
using UnityEngine;

namespace Facebook {
	public interface IFacebook {
	}

	public enum IfNotExist {
		AddNew,
	}

	public static class FB {
		// The implementation handed over by a loader, null until one has started.
		public static IFacebook FacebookImpl { get; private set; }

		public abstract class CompiledFacebookLoader : MonoBehaviour {
			protected abstract IFacebook fb { get; }

			public void Start() {
				FacebookImpl = fb;
				PluginLog.Add("Facebook loaded " + (FacebookImpl == null ? "nothing" : FacebookImpl.GetType().Name));
			}
		}

		[HostReset]
		static void Reset() {
			FacebookImpl = null;
		}
	}

	public static class FBComponentFactory {
		static GameObject holder;

		public static T GetComponent<T>(IfNotExist ifNotExist = IfNotExist.AddNew) where T : MonoBehaviour {
			if (holder == null) {
				holder = new GameObject("FacebookSDK");
				Object.DontDestroyOnLoad(holder);
			}
			T component = holder.GetComponent<T>();
			if (component == null && ifNotExist == IfNotExist.AddNew) {
				component = holder.AddComponent<T>();
			}
			return component;
		}

		[HostReset]
		static void Reset() {
			holder = null;
		}
	}

	// The iOS implementation: nothing of it is called.
	public class IOSFacebook : MonoBehaviour, IFacebook {
	}
}
