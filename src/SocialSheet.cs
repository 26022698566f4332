/*
 * Posts a message with the _logo texture and shareURL to Twitter or Facebook through SocialXT. It
 * exposes the last awakened instance statically, so other code can call TwitterPost or
 * FacebookPost.
 */
using UnityEngine;
using U3DXT.iOS.Social;
using U3DXT.iOS.UserMedia;
using U3DXT.Core;

public class SocialSheet : MonoBehaviour {
	public static SocialSheet instance;
	public	Texture2D	_logo;
	public string shareURL;
	void Awake ()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
	
	}

	void OnShareCompleted(object sender, ShareCompletedEventArgs e)
	{
	}
	
	void OnMailCompleted(object sender, MailCompletedEventArgs e)
	{
	}
	
	void OnSMSCompleted(object sender, SMSCompletedEventArgs e)
	{
	}
	void OnPostCompleted(object sender, PostCompletedEventArgs e)
	{
	}
	
	void OnExported(object sender, PhotosLibraryExportedEventArgs e)
	{
	}
	
	void OnExportFailed(object sender, U3DXTErrorEventArgs e)
	{
	}

	public void TwitterPost (string message) {
		// Every post sends the same texture and link; only the service and the message differ.
		SocialXT.Post (SocialXT.Twitter, message, _logo, shareURL);
	}
	public void FacebookPost (string message) {
		SocialXT.Post (SocialXT.Facebook, message, _logo, shareURL);
	}

}
