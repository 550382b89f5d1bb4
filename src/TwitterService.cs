/*
 * Shares text on Twitter. PostToWall opens the web tweet page with the text, and PostPhoto passes
 * the text and image to a native helper only when the Twitter app is installed.
 */
using UnityEngine;

public class TwitterService {

	public TwitterService ()
	{
	}

	public static void PostToWall(string message)
	{
		string api_twitter_url = "https://twitter.com/intent/tweet?text={0}";
		// The message is percent-encoded, so the text is carried intact in the query string.
		string post_url = string.Format (api_twitter_url, System.Uri.EscapeDataString (message));
		
		Application.OpenURL(post_url);
	}

    public static void PostPhoto(string message, string image)
    {
		
		var packageName = "com.twitter.android";
		string tweet_app = "twitter://post?message={0}";		
		string url = string.Format (tweet_app, System.Uri.EscapeDataString (message));
		if (Native.CheckInstallPackage(packageName))
		{
            // The using block releases the Java class handle right after the single call.
            using (AndroidJavaClass native = new AndroidJavaClass("jp.tortatra.services.social.twitter.TwitterNative"))
                native.CallStatic("postToWall", message, image);
		}
		
	}
}
