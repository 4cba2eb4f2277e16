/*
 * Opens sharing pages in the system browser. The Twitter call builds a tweet URL whose text and
 * language are URL-escaped as query parameters; the Facebook call opens a fixed page.
 */
using UnityEngine;

public class Share
{
    private const string TWITTER_ADDRESS =  "http://twitter.com/intent/tweet";
    private const string TWEET_LANGUAGE = "en";
	private const string FACEBOOK_ADDRESS = "https://social.example/pages/game-page";

    /// <summary>
    /// Share to twitter
    /// </summary>
    public static void ShareToTwitter(string textToDisplay)
    {
        Application.OpenURL( TWITTER_ADDRESS + 
        "?text=" + WWW.EscapeURL(textToDisplay) +
        "&lang=" + WWW.EscapeURL(TWEET_LANGUAGE));
    }
	
	/// <summary>
	/// Share to facebook
	/// </summary>
	public static void ShareToFacebook()
	{
		Application.OpenURL( FACEBOOK_ADDRESS );
	}
}
