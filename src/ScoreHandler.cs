using UnityEngine;

public class ScoreHandler : MonoBehaviour 
{
    #region private fields
    
	private int Score;
	private int HighScore;
    private GooglePlayHandler PlayHandler;
    
    #endregion

    #region public fields

	public tk2dTextMesh text;
    public tk2dTextMesh livesText;

    #endregion
	
	#region MonoBehaviour Methods
	void Start() 
	{
        // Kept across scenes so OnLevelWasLoaded runs for each scene and the score is reset there.
        DontDestroyOnLoad( gameObject );	
		
		HighScore = User.HighScore;
		
		// Just to be safe, check to see if the highscore is negative
		if ( HighScore < 0 )
		{
			HighScore = 0;
		}
		
		GameObject playHandler = GameObject.Find( "PlayHandler" );
	    if ( playHandler != null )
	    {
	    	PlayHandler = playHandler.GetComponent<GooglePlayHandler>();
	    }
	}
	
	public void PostScore()
	{
		text.renderer.enabled = false;
		
		// Check to see if we have a new highscore
		if ( Score > HighScore )
		{
			HighScore = Score;
		}
		// The tweet reads the best from User.HighScore.
		User.HighScore = HighScore;
		
		GameObject.Find( "LabelScore" ).GetComponent< UILabel >().text = "Score: " + Score.ToString();
		GameObject.Find( "LabelHighScore" ).GetComponent< UILabel >().text = "Best: " + HighScore.ToString();
		
		// Cleared before saving, so only the best score is stored and a later call starts from
		// zero.
		Score = 0;
		
		// Save the Highscore
        PlayerPrefs.SetString( "CannonBirdData" , User.EncryptScore(HighScore) );
        PlayerPrefs.Save();
		
		// Zero scores are not posted, and nothing is posted without a play handler.
		if ( HighScore > 0 && PlayHandler != null )
		{
			PlayHandler.PostScore( HighScore );
		}
	}
	
	private void OnLevelWasLoaded( int level )
	{
		// Hide the score for the title menu, and make it visible
		// for the play scene.
		if ( level == 0 || level == 1 )
		{
			text.renderer.enabled = false;
		}
		else if ( level == 2 )
		{
			text.renderer.enabled = true;
		}
		
		Score = 0;
	}
	
	void Update()
	{
		text.text = "Score: " + Score + "\nBest: " + HighScore;
	}
	
	public void AddScore( int s )
	{
		Score += s;
	}
    
    public void SetLives( int l )
    {
        if ( l > -1 )
        {
            livesText.renderer.enabled = true;
        }
        else
        {
            livesText.renderer.enabled = false;
        }
        
        livesText.text = "Lives: " + l;
    }
	#endregion
}
