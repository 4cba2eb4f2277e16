/*
 * Plays whole rounds through the Play helpers and checks what the game shows, scores, saves and
 * reports. It covers aiming and firing from barrel to barrel, the countdown that drops the bird,
 * landing achievements, barrel spawning, and the game-over, replay and fail-count paths. Each test
 * begins with Play.Start, which resets the static game state and takes a fresh PlayerPrefs file,
 * so no test sees another's saves. The asserted values depend on the waits, such as the 6.5
 * seconds ToGame spends on the logo, the menu and the sign-in.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void AReleaseBehindTheBirdCancelsAndAShotAheadLandsInTheNextBarrel()
	{
		Play.Start();
		Play.ToGame();
		Assert.Equal("Score: 1\nBest: 0", Play.Score);
		// 635, 400 is 435 right of and 150 above barrel 1 at (200, 250), the offset Play.Shoot
		// uses; the second press moves the aim to x 250, which is expected to hide the fire line
		// and leave the barrel at angle 0.
		Play.Run("press 635 400", "wait 0.1", "press 250 400", "wait 0.1");
		Assert.DoesNotContain("sprite FireLine", Program.Show());
		Assert.Contains("barrel 1 (200.0, 250.0, -0.5) angle 0", Program.Show());
		Play.Run("release", "wait 0.5");
		// Releasing from that aim fires nothing, so Barrel1 still holds the bird.
		Assert.Equal("Barrel1", Play.Bird.transform.parent.gameObject.name);
		Play.Run("press 635 400", "wait 0.2");
		Assert.Contains("sprite FireLine", Program.Show());
		// 19 matches atan(150 / 435) ≈ 19.03°, the direction from barrel 1 to the aim point.
		Assert.Contains("barrel 1 (200.0, 250.0, -0.5) angle 19", Program.Show());
		Play.Run("release", "wait 1");
		Assert.Equal("Barrel2", Play.Bird.transform.parent.gameObject.name);
		// Reaching barrel 2 raises the score from 1 to 2, while the best stays 0 until a game
		// ends.
		Assert.Equal("Score: 2\nBest: 0", Play.Score);
	}

	[Fact]
	public void TheCountdownAboveTheBarrelDropsTheBird()
	{
		Play.Start();
		Play.ToGame();
		tk2dTextMesh timer = Play.Get<tk2dTextMesh>("BarrelTimer");
		// The countdown starts at 3 and sits at y 300, 50 above barrel 1's y of 250.
		Assert.Equal("3", timer.text);
		Assert.Equal(300, timer.transform.position.y);
		Play.Run("wait 1");
		Assert.Equal("2", timer.text);
		Play.Run("wait 1");
		Assert.Equal("1", timer.text);
		// 0.3 s after the count shows 1, the bird is already loose, no barrel holds it and the
		// timer is hidden.
		Play.Run("wait 0.3");
		Assert.Null(Play.Bird.transform.parent);
		Assert.False(Play.Bird.InBarrel());
		Assert.False(timer.renderer.enabled);
	}

	[Fact]
	public void LandingChecksTheMovingBarrelAndLeapAchievements()
	{
		Play.Start();
		Play.ToGame();
		// Landing in one moving barrel unlocks the single-move achievement; the double-move one
		// needs a second moving barrel in a row.
		Play.Get<Barrel>("Barrel2").Move = true;
		Play.Shoot();
		Assert.Equal(100, Play.Platform.achievements["YOUR_SINGLE_MOVE_ACHIEVEMENT_ID"]);
		Assert.False(Play.Platform.achievements.ContainsKey("YOUR_DOUBLE_MOVE_ACHIEVEMENT_ID"));
		Barrel third = GameHandler.CurrentGame.Barrels.Select(b => b.GetComponent<Barrel>()).Single(b => b.Number == 3);
		// x 635 + 435 puts the third barrel one Shoot offset right of x 635, where the first shot
		// was aimed, so the second Shoot lands in it.
		third.transform.position = new Vector3(635 + 435, 350, -0.5f);
		third.Move = true;
		third.Init(0);
		Play.Shoot();
		Assert.Equal(third.transform, Play.Bird.transform.parent);
		Assert.Equal(100, Play.Platform.achievements["YOUR_DOUBLE_MOVE_ACHIEVEMENT_ID"]);
		Assert.False(Play.Platform.achievements.ContainsKey("YOUR_LEAP_ACHIEVEMENT_ID"));

		// The assertions below expect a fresh platform record after this start, so the single-move
		// unlock from the first half does not carry over.
		Play.Start();
		Play.ToGame();
		// Barrel 2 at y 2000 is out of the shot's path and barrel 3 at (635, 300) lies on it, so
		// the bird skips a barrel and earns the leap instead of a move.
		Play.Get<Barrel>("Barrel2").transform.position = new Vector3(635, 2000, -0.5f);
		third = GameHandler.CurrentGame.Barrels.Select(b => b.GetComponent<Barrel>()).Single(b => b.Number == 3);
		third.transform.position = new Vector3(635, 300, -0.5f);
		Play.Shoot();
		Assert.Equal(third.transform, Play.Bird.transform.parent);
		Assert.Equal(100, Play.Platform.achievements["YOUR_LEAP_ACHIEVEMENT_ID"]);
		Assert.False(Play.Platform.achievements.ContainsKey("YOUR_SINGLE_MOVE_ACHIEVEMENT_ID"));
	}

	[Fact]
	public void BarrelsSpawnAheadAndFarBehindAreDroppedWhileTheCameraFollows()
	{
		Play.Start();
		Play.ToGame();
		// With the bird detached and put at x 5000, the camera and the spawner follow it within a
		// second: barrel 1 is gone, barrels reach past 5000 at gaps of 425 to 724, and none is
		// left below x 3000.
		Play.Bird.transform.parent = null;
		Play.Bird.transform.position = new Vector3(5000, 300, 0.1f);
		Play.Run("wait 1");
		Assert.Null(GameObject.Find("Barrel1"));
		Barrel[] barrels = GameHandler.CurrentGame.Barrels.Select(b => b.GetComponent<Barrel>()).OrderBy(b => b.Number).ToArray();
		Assert.True(barrels.Last().transform.position.x > 5000);
		Assert.All(barrels, b => Assert.True(b.transform.position.x >= 3000));
		for (int i = 1; i < barrels.Length; i++)
			Assert.InRange(barrels[i].transform.position.x - barrels[i - 1].transform.position.x, 425, 724);
		Assert.All(barrels.Where(b => !b.Move), b => Assert.InRange(b.transform.position.y, 200, 449));
		Assert.InRange(Camera.main.transform.position.x, 4000, 4800);
	}

	[Fact]
	public void FallingEndsTheGameWithTheLabelsTheSavedBestAndTheMenu()
	{
		Play.Start();
		Play.ToGame();
		// One shot brings the score to 2, so the labels, the saved best, the leaderboard and the
		// barrels achievement all read 2 after the fall.
		Play.Shoot();
		Play.GameOver();
		Assert.Equal("Score: 2", Play.Get<UILabel>("LabelScore").text);
		Assert.Equal("Best: 2", Play.Get<UILabel>("LabelHighScore").text);
		// The file holds a key, a tab and the value in User.EncryptScore form, ending with a
		// newline.
		Assert.Equal("CannonBirdData\t" + User.EncryptScore(2) + "\n", Play.Saved);
		Assert.Equal(1, Play.Get<UITweener>("GameOverMenu").tweenFactor);
		Assert.True(AdMobUnityPlugin.shown);
		AudioManager audio = Play.Get<AudioManager>("AudioManager");
		Assert.Equal(0, audio.Music.pitch);
		Assert.True(audio.GameOver.isPlaying);
		Assert.True(Play.Bird.InBarrel());
		Assert.Equal(new long[] { 2 }, Play.Platform.scores["YOUR_LEADERBOARD_ID"]);
		Assert.Equal(2, Play.Platform.achievements["YOUR_BARRELS_ACHIEVEMENT_1_ID"]);
		Assert.Contains("my+highscore+is+2&", Play.Printed("click Tweet"));
	}

	[Fact]
	public void SignedOutTheBestIsSavedButNothingIsPosted()
	{
		Play.Start();
		// Signing out before Play keeps everything local: the best of 1 is written, but the
		// platform gets no scores or achievements.
		Play.Run("wait 6.5", "click SignOut", "click Play", "wait 1");
		Play.GameOver();
		Assert.Equal("CannonBirdData\t" + User.EncryptScore(1) + "\n", Play.Saved);
		Assert.Empty(Play.Platform.scores);
		Assert.Empty(Play.Platform.achievements);
	}

	[Fact]
	public void ReplayStartsAgainFromZeroAndMenuOrEscapeGoBack()
	{
		Play.Start();
		Play.ToGame();
		Play.Shoot();
		Play.GameOver();
		// Replay reloads level 2 with the score back at 1 and the best of 2 kept, and it undoes
		// the menu tween, the stopped music and the ad.
		Play.Run("click Replay", "wait 1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal("Score: 1\nBest: 2", Play.Score);
		Assert.Equal(0, Play.Get<UITweener>("GameOverMenu").tweenFactor);
		Assert.Equal(1, Play.Get<AudioManager>("AudioManager").Music.pitch);
		Assert.True(Play.Get<AudioManager>("AudioManager").Music.isPlaying);
		Assert.False(AdMobUnityPlugin.shown);
		Play.Run("key escape", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Play.Run("click Play", "wait 1", "click Menu", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void TenFailsUnlockTheFailsAchievementAndMenuClearsTheCount()
	{
		Play.Start();
		Play.ToGame();
		// Each loop is one fail: 6 s lets the countdown drop the bird and end the game, and Replay
		// starts the next round. Nine fails before Menu and nine after it, 18 in all, do not
		// unlock the achievement, which shows that Menu resets the count; the tenth fail after
		// Menu unlocks it.
		for (int i = 0; i < 9; i++)
			Play.Run("wait 6", "click Replay", "wait 0.1");
		Play.Run("click Menu", "wait 0.1", "click Play", "wait 0.1");
		for (int i = 0; i < 9; i++)
			Play.Run("wait 6", "click Replay", "wait 0.1");
		Assert.False(Play.Platform.achievements.ContainsKey("YOUR_FAILS_ACHIEVEMENT_ID"));
		Play.GameOver();
		Assert.Equal(100, Play.Platform.achievements["YOUR_FAILS_ACHIEVEMENT_ID"]);
	}
}
