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
		// Only the Android flag is read; on every platform the object stays active exactly when it
		// is set.
		gameObject.SetActive (isAvailableAndroid);
	}
}
