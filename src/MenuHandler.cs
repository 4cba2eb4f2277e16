/*
 * Sets up the title menu and routes its buttons to the shared Google Play handler. Start finds the
 * scene objects named "PlayHandler" and "AudioManager", creating each from its prefab if missing,
 * then gives the play handler the background tweener and a reference back to this menu. It then
 * enables every button and loads the saved high score from PlayerPrefs, writing an encoded zero if
 * none can be read. Most button handlers play a click sound and then call the play handler; Escape
 * signs out and quits, and pausing switches screen orientation.
 */
using UnityEngine;

public class MenuHandler : MonoBehaviour
{
    #region public fields
	
	public GameObject PlayPrefab;
	
	public GameObject AudioPrefab;
	
	public UIButton ButtonGoogle;
	
	public UIButton ButtonPlay;
	
	public UIButton ButtonLeader;
	
	public UIButton ButtonAchieve;
	
	public UIButton ButtonSignOut;
	
	public UITweener BGTweener;

    #endregion
	
	#region private fields
	
    private GooglePlayHandler playHandler;
	
	private AudioManager AudioObject;
	#endregion
	
    #region UIButton Event Handlers

    void Start()
    {
		// Looks the object up by name first so an existing handler is reused; a new one is renamed
		// so later Find calls, including the one in ScoreHandler, can locate it.
		GameObject playObj = GameObject.Find( "PlayHandler" );
		
		if ( playObj == null )
		{
			playObj = Instantiate( PlayPrefab , Vector3.zero , Quaternion.identity ) as GameObject;
			playObj.name = "PlayHandler";
		}
		
		GameObject audioObj = GameObject.Find( "AudioManager" );
		
		if ( audioObj == null )
		{
			audioObj = Instantiate( AudioPrefab , Vector3.zero , Quaternion.identity ) as GameObject;
			audioObj.name = "AudioManager";	
		}
		
        // Both components are read after the find-or-create steps, so the fields are set whichever
        // branch ran.
        AudioObject = audioObj.GetComponent<AudioManager>();
        
		playHandler = playObj.GetComponent<GooglePlayHandler>();
       
		// The play handler needs both references before any button can call into it.
		playHandler.bgTween = BGTweener;
		
		playHandler.menuHandler  = this;
		
		BGTweener.PlayReverse();
		
        EnableButtons(true);

	    // If we fail to load the current score, create a new one
        try 
        {
	        // Get the current Saved Score 
	        string scoreData = PlayerPrefs.GetString("CannonBirdData");
	
	        // If there's no saved score, make a new one
	        if (scoreData == string.Empty)
	        {
	        	// An empty stored string means no score was saved yet; an encoded zero is written
	        	// and User.HighScore keeps its default of 0.
	        	PlayerPrefs.SetString("CannonBirdData", User.EncryptScore(0));
	        	PlayerPrefs.Save();
	        }
	        else
	        {
	        	// A stored value replaces User.HighScore here, and ScoreHandler.Start copies it
	        	// from there.
	        	User.HighScore = User.DecryptScore(scoreData);
	        }
        }
        catch (PlayerPrefsException) 
        {
        	// Any PlayerPrefsException also resets the saved score to an encoded zero.
        	PlayerPrefs.SetString("CannonBirdData", User.EncryptScore(0));
        	PlayerPrefs.Save();
        }
		
		AdMobUnityPlugin.ShowAds();
    }
    
    void Update()
    {
        // Check to see if user presses back, if so exit
        if ( Input.GetKeyDown( KeyCode.Escape ) )
        {
            // Signs out before quitting.
            playHandler.SignOut();
            Application.Quit();
        }
    }
    
    private void OnApplicationPause( bool pause )
    {
        // If we're pausing, and were Landscape change to portrait
        if ( pause )
        {
            // If the switch is set, reset the orientation
            if ( playHandler.SwitchToPortrait )
            {
                Screen.orientation = ScreenOrientation.Portrait;
            }
        }
        // If we are unpausing, reset orientation to landscape
        // And reset the switch to portrait flag
        else
        {
            // Resuming always returns to LandscapeLeft and clears the flag, so the next pause
            // rotates to portrait only if the flag is set again.
            Screen.orientation = ScreenOrientation.LandscapeLeft;

            if ( playHandler != null )
            {
                playHandler.SwitchToPortrait = false;
            }
        }
    }
    
    public void SignIn()
    {
        playHandler.SimpleSignIn();
    }

    public void Play()
    {
		AudioObject.PlaySound( "Button" );
		// Ads are hidden before the game starts.
		AdMobUnityPlugin.HideAds();

		playHandler.StartGame();
    }
    
    public void Leaderboards()
    {
		AudioObject.PlaySound( "Button" );
		
        playHandler.ShowLeaderboards();
    }
    
    public void Achievements()
    {
		AudioObject.PlaySound( "Button" );
		
        playHandler.ShowAchieve();
    }
    
    public void SignOut()
    {
        playHandler.SignOut();
    }
	
	public void EnableButtons(bool value)
	{
		// Sets one flag for all five buttons, so they are always enabled or disabled together.
		ButtonGoogle.isEnabled = value;
		ButtonPlay.isEnabled = value;
        ButtonLeader.isEnabled = value;
		ButtonAchieve.isEnabled = value;
		ButtonSignOut.isEnabled = value;
	}
	
	/// <summary>
	/// Social
	/// </summary>
	public void OnTweet()
	{
		// Reads User.HighScore, which ScoreHandler.PostScore updates after each game.
		Share.ShareToTwitter( "I'm playing #CannonBird before it's release, and my highscore is " + User.HighScore.ToString() );
	}
	
	public void OnFacebook()
	{
		Share.ShareToFacebook();
	}
	
    #endregion
}
