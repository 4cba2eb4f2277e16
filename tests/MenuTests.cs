/*
 * Drives the logo scene, the main menu and the debug menu through Play and checks the level
 * loaded, the tweens, the saved data, the sign-in state, the audio and what gets printed. Going by
 * the Application.loadedLevel assertions, level 0 is the logo, 1 the menu and 2 the game. Most
 * tests wait 4.5 s to get past the logo into the menu, before the sign-in that comes by itself
 * between 5.5 and 6.3 s.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void TheLogoFadesAfterThreeSecondsOrOnATapThenTheMenuLoads()
	{
		Play.Start();
		Play.Run("wait 3");
		// The fade starts at 3 s and is nearly done by 4 s, and the menu loads within another 0.2
		// s.
		Assert.Equal(0, Play.Get<UITweener>("Logo").tweenFactor);
		Play.Run("wait 1");
		Assert.True(Play.Get<UITweener>("Logo").tweenFactor > 0.9f);
		Assert.Equal(0, Application.loadedLevel);
		Play.Run("wait 0.2");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("AudioManager"));

		Play.Start();
		// A tap at 0.5 s cuts the logo short, so the menu is loaded by 1.7 s, well before the 3 s
		// fade would begin.
		Play.Run("wait 0.5", "press 10 10", "wait 0.1", "release", "wait 1.1");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void TheMenuMakesItsHandlersOnceShowsTheAdAndSavesZeroOnAFirstRun()
	{
		Play.Start();
		Play.Run("wait 4.5");
		// A first run saves a best of zero; iRRRi is User.EncryptScore(0), as RuleTests checks.
		Assert.Equal("CannonBirdData\tiRRRi\n", Play.Saved);
		Assert.True(AdMobUnityPlugin.shown);
		Assert.All(new[] { "Google", "Play", "Leader", "Achieve", "SignOut" }, b => Assert.True(Play.Get<UIButton>(b).isEnabled));
		GooglePlayHandler handler = Play.Get<GooglePlayHandler>("PlayHandler");
		// Going to the game and back must reuse the same handler and keep a single AudioManager.
		Play.Run("click Play", "wait 1", "click Menu", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Same(handler, Play.Get<GooglePlayHandler>("PlayHandler"));
		Assert.Single(Engine.objects, o => o.name == "AudioManager");
	}

	[Fact]
	public void ThePlayHandlerSignsInByItselfAndTheButtonsAndEscapeSignOut()
	{
		Play.Start();
		// Sign-in completes between 5.5 and 6.3 s, which is why Play.ToGame waits 6.5 s.
		Play.Run("wait 5.5");
		Assert.False(Social.localUser.authenticated);
		Play.Run("wait 0.8");
		Assert.True(Social.localUser.authenticated);
		Play.Run("click SignOut");
		Assert.False(Social.localUser.authenticated);
		// The Google button signs in again within 0.6 s, and escape on the menu both signs out and
		// quits.
		Play.Run("click Google", "wait 0.6");
		Assert.True(Social.localUser.authenticated);
		Play.Run("key escape", "wait 0.1");
		Assert.False(Social.localUser.authenticated);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void PlayHidesTheAdAndLoadsTheGame()
	{
		Play.Start();
		Play.Run("wait 4.5", "click Play");
		Assert.True(Play.Get<AudioManager>("AudioManager").Button.isPlaying);
		// The button sound starts and the ad hides on the click itself; the game level follows
		// within 0.1 s.
		Assert.False(AdMobUnityPlugin.shown);
		Play.Run("wait 0.1");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void TheBoardsSignInFirstThenShowAndPausingThenTurnsToPortrait()
	{
		Play.Start();
		Play.Run("wait 4.5", "pause");
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		// At 4.5 s the player is not yet signed in, so Leader signs in first: Play is disabled and
		// the background tween runs, and the board prints 0.5 s later with Play enabled again.
		Play.Run("resume", "click Leader", "wait 0.2");
		Assert.False(Play.Get<UIButton>("Play").isEnabled);
		Assert.True(Play.Get<UITweener>("BGTweener").tweenFactor > 0);
		Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: no scores", Play.Printed("wait 0.5"));
		Assert.True(Play.Get<UIButton>("Play").isEnabled);
		Assert.Contains("achievements:", Play.Printed("click Achieve"));
		// Pausing after a board has been shown turns the screen to portrait, and resuming turns it
		// back and clears SwitchToPortrait.
		Play.Run("pause");
		Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
		Play.Run("resume");
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		Assert.False(Play.Get<GooglePlayHandler>("PlayHandler").SwitchToPortrait);
	}

	[Fact]
	public void TheSoundButtonTogglesTheMusicAndItsSprite()
	{
		Play.Start();
		Play.Run("wait 4.5", "click SoundButton");
		AudioSource music = Play.Get<AudioManager>("AudioManager").Music;
		// Off sets the music volume to 0 and on restores 0.7, each with the matching button
		// sprite.
		Assert.Equal(0, music.volume);
		Assert.Equal("sound_off_normal", Play.Get<UIButton>("SoundButton").normalSprite);
		Play.Run("click SoundButton");
		Assert.Equal(0.7f, music.volume);
		Assert.Equal("sound_on_normal", Play.Get<UIButton>("SoundButton").normalSprite);
	}

	[Fact]
	public void TweetAndFacebookOpenTheirAddresses()
	{
		Play.Start();
		Play.Run("wait 4.5");
		// Each click prints an open line with its address, and the tweet text carries the best
		// score, 0 here.
		string opened = Play.Printed("click Tweet", "click Facebook");
		Assert.Contains("open http://twitter.com/intent/tweet?text=I%27m+playing+%23CannonBird+before+it%27s+release%2C+and+my+highscore+is+0&lang=en\n", opened);
		Assert.Contains("open https://social.example/pages/game-page\n", opened);
	}

	[Fact]
	public void TheDebugMenuSetsTheGamesValuesAndKeepsThemOnANewVisit()
	{
		Play.Start(debug: true);
		// Force 0.5 gives a MaxForce of 50000, and Gravity 0.5 gives a gravity of -1500 with the
		// sign flipped; Lives 0.3 shows a lives text of 3.
		Play.Run("wait 0.1", "slide Force 0.5", "slide Gravity 0.5", "slide Lives 0.3", "click Music", "click Start", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Play.Run("click Play", "wait 0.5");
		Assert.Equal(50000, Play.Bird.MaxForce);
		Assert.Equal(-1500, Physics.gravity.y);
		Assert.True(Play.Get<AudioSource>("AudioObject").isPlaying);
		Assert.True(GameObject.Find("LivesText").renderer.enabled);
		Assert.Equal("Lives: 3", Play.Get<tk2dTextMesh>("LivesText").text);
		// The chosen values stay when the player goes back to the menu and into the game again.
		Play.Run("click Menu", "wait 0.1", "click Play", "wait 0.1");
		Assert.Equal(50000, Play.Bird.MaxForce);

		Play.Start(debug: true);
		Play.Run("wait 0.1", "slide Force 0.5", "click Defaults");
		// Defaults puts Force back to 60550, checked to one decimal place, and without Music no
		// AudioObject is made.
		Assert.Equal(60550, Play.Get<GameSlider>("Force").GetValue(), 1);
		Play.Run("click Start", "wait 0.1");
		Assert.Null(GameObject.Find("AudioObject"));
	}

	[Fact]
	public void TheBestScoreSurvivesARestart()
	{
		Play.Start();
		Play.ToGame();
		Play.GameOver();
		// Start resets User.HighScore to 0, so the 1 read here can only come from the reused
		// PlayerPrefs file.
		Play.Start(prefs: Play.Prefs);
		Play.Run("wait 4.5");
		Assert.Equal(1, User.HighScore);
	}
}
