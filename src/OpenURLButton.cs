/*
 * On a touch, calls GameController's PlayButtonUp, then opens URL through Application.OpenURL.
 */
using UnityEngine;

public class OpenURLButton : MonoBehaviour {
	public string URL;
	void onBegan ()
	{
        GameController.instance.PlayButtonUp();
		Application.OpenURL (URL);
	}
}
