/*
 * Persists across scene loads and forwards immersive-mode requests to AndroidNative.
 */
using UnityEngine;

public class ImmersiveMode : Singleton<ImmersiveMode> {
	
    void Awake() {
        DontDestroyOnLoad( gameObject );
    }

	public void EnableImmersiveMode() {
        AndroidNative.enableImmersiveMode();  
	}
}
