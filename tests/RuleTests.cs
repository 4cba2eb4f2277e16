/*
 * Checks single rules one at a time: the score encoding round trip, the slider value mapping and
 * label formats, the music slowing and restarting, and a moving barrel's height range.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, through the game's own classes on the engine stand-in.</summary>
public class RuleTests
{
	[Fact]
	public void TheSaveFormatStoresZeroAsIRRRiAndReadsAScoreBack()
	{
		Assert.Equal("iRRRi", User.EncryptScore(0));
		// EncryptScore and DecryptScore must undo each other, or a saved best would not read back.
		Assert.Equal(1234, User.DecryptScore(User.EncryptScore(1234)));
	}

	[Fact]
	public void ASliderMapsItsBarOntoMinToMaxAndBackWithItsLabelFormat()
	{
		Play.Start(debug: true);
		Play.Run("wait 0.1", "slide Force 0.25", "slide MoveChance 0.5", "slide Drag 0.5");
		Assert.Equal("25000", Play.Get<UILabel>("Force").text);
		Assert.Equal(25000, Play.Get<GameSlider>("Force").GetValue());
		Assert.Equal("50%", Play.Get<UILabel>("MoveChance").text);
		Assert.Equal("0.50", Play.Get<UILabel>("Drag").text);
		GameSlider gravity = Play.Get<GameSlider>("Gravity");
		// 750 at bar 0.25 gives Gravity a span of 3000, which fits the debug test's 0.5 → 1500;
		// with LessThanOne set, the label shows the bar's 0.25 instead.
		gravity.SetValue(750);
		Assert.Equal(0.25f, gravity.bar.value);
		Assert.Equal("750", Play.Get<UILabel>("Gravity").text);
		gravity.LessThanOne = true;
		gravity.OnUpdateProgress();
		Assert.Equal("0.25", Play.Get<UILabel>("Gravity").text);
	}

	[Fact]
	public void KilledMusicSlowsToAStopAndResetPlaysItAgain()
	{
		Play.Start();
		Play.Run("wait 0.1");
		AudioManager audio = Play.Get<AudioManager>("AudioManager");
		audio.KillMusic();
		// The pitch falls to about 0.5 in 0.76 s and reaches 0 within 1.76 s, and ResetMusic
		// brings back pitch 1 and playback within 0.1 s.
		Play.Run("wait 0.76");
		Assert.InRange(audio.Music.pitch, 0.49f, 0.51f);
		Play.Run("wait 1");
		Assert.Equal(0, audio.Music.pitch);
		audio.ResetMusic();
		Play.Run("wait 0.1");
		Assert.Equal(1, audio.Music.pitch);
		Assert.True(audio.Music.isPlaying);
	}

	[Fact]
	public void AMovingBarrelTravelsInside100To550()
	{
		Play.Start();
		Play.ToGame();
		Barrel barrel = Play.Get<Barrel>("Barrel2");
		barrel.Init(1000);
		Assert.Equal(550, barrel.MaxHeight);
		Assert.Equal(100, barrel.MinHeight);
		barrel.Move = true;
		float low = 1000, high = 0;
		// 250 steps of 0.02 s sample 5 s of motion, and the lowest and highest y must come within
		// 1 of the MinHeight 100 and MaxHeight 550 set by Init(1000).
		for (int i = 0; i < 250; i++) {
			Play.Run("wait 0.02");
			low = Math.Min(low, barrel.transform.position.y);
			high = Math.Max(high, barrel.transform.position.y);
		}
		Assert.InRange(low, 100, 101);
		Assert.InRange(high, 549, 550);
	}
}
