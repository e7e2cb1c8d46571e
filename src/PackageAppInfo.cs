/*
 * Component holding an app package's version, name, shared user and update time fields.
 */
using UnityEngine;

public class PackageAppInfo : MonoBehaviour {

	public string versionName;
	public string versionCode;
	public string packageName;
	public string sharedUserId;
	public string sharedUserLabel;
	public long   lastUpdateTime;
}
