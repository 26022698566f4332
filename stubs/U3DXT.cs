// Stand-in for the U3DXT phone plug-in: the event-argument types the social sheet names, a post
// to a social service that only prints what it would send, and the sample's back button, which
// draws nothing here.
using System;
using UnityEngine;

namespace U3DXT.Core
{
    public class U3DXTErrorEventArgs : EventArgs { }
}

namespace U3DXT.iOS.UserMedia
{
    public class PhotosLibraryExportedEventArgs : EventArgs { }
}

namespace U3DXT.iOS.NativeStore
{
}

namespace U3DXT.iOS.Social
{
    public class ShareCompletedEventArgs : EventArgs { }
    public class MailCompletedEventArgs : EventArgs { }
    public class SMSCompletedEventArgs : EventArgs { }
    public class PostCompletedEventArgs : EventArgs { }

    public static class SocialXT
    {
        public const string Twitter = "Twitter";
        public const string Facebook = "Facebook";

        // Nothing is sent anywhere.
        public static void Post(string service, string message, Texture2D image, string url)
        {
            Console.WriteLine("Post to " + service + ": " + message + url);
        }
    }
}

public static class KitchenSink
{
    public static void OnGUIBack() { }
}
