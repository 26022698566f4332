using UnityEngine;

public class WebViewTest : MonoBehaviour {
	// Use this for initialization
	void Start () {
	    
	}
	void OnGUI()
	{
	    // OnGUI runs on every GUI event, so the back button is drawn each pass.
	    KitchenSink.OnGUIBack();
	}
}
