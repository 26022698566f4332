/*
 * In Awake, keeps this object active only on platforms whose inspector flag is ticked and
 * deactivates it on all others.
 */
using UnityEngine;

public class PlatformManager : MonoBehaviour {
	public	bool			isAvailableAndroid;
	public	bool			isAvailableios;
	public	bool			isAvailableWindows;
	public	bool			isAvailableMac;
	public	bool			isAvailableLinux;
	public	bool			isAvailableWeb;
	public	bool			isAvailableWin8Store;
	public	bool			isAvailableEditor;
	
	// Use this for initialization
	void Awake () {
		// Each platform reads its own flag; the object stays active exactly when it is set.
		bool isAvailable = false;
		switch (Application.platform) {
			case RuntimePlatform.Android:			isAvailable = isAvailableAndroid;	break;
			case RuntimePlatform.IPhonePlayer:		isAvailable = isAvailableios;		break;
			case RuntimePlatform.WindowsPlayer:		isAvailable = isAvailableWindows;	break;
			case RuntimePlatform.OSXPlayer:			isAvailable = isAvailableMac;		break;
			case RuntimePlatform.LinuxPlayer:		isAvailable = isAvailableLinux;		break;
			// Both web player values share one flag, as do the three Metro architectures and the
			// two editors.
			case RuntimePlatform.WindowsWebPlayer:
			case RuntimePlatform.OSXWebPlayer:		isAvailable = isAvailableWeb;		break;
			case RuntimePlatform.MetroPlayerX86:
			case RuntimePlatform.MetroPlayerX64:
			case RuntimePlatform.MetroPlayerARM:	isAvailable = isAvailableWin8Store;	break;
			case RuntimePlatform.WindowsEditor:
			case RuntimePlatform.OSXEditor:			isAvailable = isAvailableEditor;	break;
		}
		// Deactivating the object in Awake stops its Start and Update from running.
		gameObject.SetActive (isAvailable);
	}
}
