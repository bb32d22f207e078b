/*
 * Drives the game through its bonus coins, pause screen and quit dialog, then checks the objects,
 * labels, sounds, saved settings, time scale and music that result. Each test starts with
 * StartGame from the Play base and moves time on with Step, Wait or WaitUntil, giving input by
 * Tap, Click, Host.Touch and Escape. Collect and WaitUntil are shared by the timing test. Collect
 * spawns a coin at CoinSpot, steps until its sprite shows the wanted face, taps it and returns the
 * pickup time. WaitUntil steps until Time.time reaches a target.
 */
using System;
using UnityEngine;
using Xunit;

public class BonusPauseQuitTests : Play
{
	/// <summary>
	/// Fixed screen-bottom spot where the tests place generated coins, so a tap at the coin's
	/// position never depends on where a kill happened.
	/// </summary>
	static readonly Vector3 CoinSpot = new Vector3(0, -340);

	[Fact]
	public void AZeppelinComesAfterFiveToTenKillsAndItsCoinIsCollectedByATap()
	{
		StartGame();
		int kills = 0;
		// kills is raised after each single-plane KillPlanes, so on exit it holds how many planes
		// died before a zeppelin clone existed.
		for (; GameObject.Find("Zepplin(Clone)") == null; kills++)
			KillPlanes(1);
		Assert.InRange(kills, 5, 10);
		Assert.Contains("Zeppelin", Host.Sounds);
		Zepplin zeppelin = Find<Zepplin>("Zepplin(Clone)");
		Assert.Contains(zeppelin.transform.localPosition.y, new float[] { -150, -820 });
		// Steps until the zeppelin's local x is within ±200 of the centre before hitting it.
		while (Math.Abs(zeppelin.transform.localPosition.x) > 200)
			Step();

		// The position is taken before the hit so the coin can be checked to appear exactly where
		// the zeppelin was.
		Vector3 where = zeppelin.transform.localPosition;
		zeppelin.Hit(1, zeppelin.transform.position);
		Step();
		// Assert.False on an engine object uses its implicit bool, which turns false once the
		// object is destroyed.
		Assert.False(zeppelin);
		Assert.Contains("ZeppelinHit", Host.Sounds);
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		Bonus coin = Find<Bonus>("Bonus(Clone)");
		Assert.Equal(where, coin.transform.localPosition);
		Assert.True(Find<UISprite>("Arrow").enabled);

		Tap(coin.transform.position);
		Assert.False(coin);
		Assert.Contains(Text("MessageLabel"), new[] { "DOUBLE POINTS!", "INVULNERABLE!" });
		// The first pickup records BONUS_INSTRUCTIONS as 1 and hides the arrow; the next
		// GenerateBonus shows the arrow stays hidden afterwards.
		Assert.Equal(1, PlayerPrefs.GetInt("BONUS_INSTRUCTIONS"));
		Assert.False(Find<UISprite>("Arrow").enabled);
		// The tap that collects the coin must not also fire a bullet.
		Assert.DoesNotContain("Shoot", Host.Sounds);

		Find<BonusController>("Bonuses").GenerateBonus(0, CoinSpot);
		Assert.False(Find<UISprite>("Arrow").enabled);
		// A type-1 coin at x 200 is tapped; the assertion after it expects a Bonus(Clone) still to
		// be present.
		Find<BonusController>("Bonuses").GenerateBonus(1, new Vector3(200, -340));
		Tap(Find<Bonus>("Bonus(Clone)").transform.position);
		Assert.NotNull(GameObject.Find("Bonus(Clone)"));
	}

	/// <summary>
	/// Returns Time.time at the pickup, which the caller uses as the start of that bonus's
	/// ten-second window.
	/// </summary>
	static float Collect(int type, string face, string message)
	{
		Find<BonusController>("Bonuses").GenerateBonus(type, CoinSpot);
		UISprite coin = Find<UISprite>("Bonus(Clone)");
		Step();
		// Loops until the sprite shows the given face; if that face never comes, the test never
		// ends.
		while (coin.spriteName != face)
			Step();
		Tap(coin.transform.position);
		Assert.False(coin);
		Assert.Equal(message, Text("MessageLabel"));
		return Time.time;
	}

	static void WaitUntil(float time)
	{
		while (Time.time < time)
			Step();
	}

	[Fact]
	public void ACoinsFaceGivesItsBonusForTenSecondsFromTheLastPickup()
	{
		StartGame();
		KillPlanes(1);
		float doublePoints = Collect(0, "Coin3", "DOUBLE POINTS!");
		Assert.Equal(2, GameParameters.ScoreMultiply);
		Assert.True(Find<UILabel>("DoublePointsLabel").enabled);
		Assert.True(Find<UISprite>("DoublePointsIcon").enabled);
		KillPlanes(1);
		// "30" is 10 for the kill before the coin plus 20 for this kill under ScoreMultiply 2.
		Assert.Equal("30", Text("ScoreLabel"));

		Collect(0, "Coin5", "INVULNERABLE!");
		Assert.True(GameParameters.Invulnerable);
		Assert.True(Find<UISprite>("StrongShield").enabled);
		float superBullets = Collect(1, "Coin7", "SUPER BULLETS!");
		Assert.True(GameParameters.SuperBullets);
		Assert.True(Find<UISprite>("SuperBulletsIcon").enabled);
		// A tap at screen point (710, 100) while super bullets are on; 1.5 s later the streak
		// label must read 2.
		Host.Touch(710, 100);
		Wait(1.5f);
		Assert.Equal("2", Text("StreakLabel"));
		float invulnerable = Collect(1, "Coin1", "INVULNERABLE!");

		// Each bonus ends ten seconds after its own pickup; the extra 0.1 s gives a margin of a
		// few frames.
		WaitUntil(doublePoints + 10.1f);
		Assert.Equal(1, GameParameters.ScoreMultiply);
		Assert.False(Find<UILabel>("DoublePointsLabel").enabled);
		Assert.False(Find<UISprite>("DoublePointsIcon").enabled);
		WaitUntil(superBullets + 10.1f);
		Assert.False(GameParameters.SuperBullets);
		Assert.False(Find<UISprite>("SuperBulletsIcon").enabled);
		// The Coin1 pickup renewed invulnerability, so it outlasts super bullets and only ends ten
		// seconds after that later pickup.
		Assert.True(GameParameters.Invulnerable);
		WaitUntil(invulnerable + 10.1f);
		Assert.False(GameParameters.Invulnerable);
		Assert.False(Find<UISprite>("StrongShield").enabled);
		Assert.False(Find<UISprite>("InvulnerableIcon").enabled);
	}

	[Fact]
	public void AShotCoinIsWastedUnlessBulletsAreSuperAndAnUntouchedOneVanishes()
	{
		StartGame();
		BonusController bonuses = Find<BonusController>("Bonuses");
		bonuses.GenerateBonus(0, CoinSpot);
		Bonus coin = Find<Bonus>("Bonus(Clone)");
		// Without super bullets a shot coin is destroyed with the bomb sound and gives no message
		// and no arrow.
		coin.Hit(1, coin.transform.position);
		Step();
		Assert.False(coin);
		Assert.Contains("Hit_By_Bomb", Host.Sounds);
		Assert.False(Find<UISprite>("Arrow").enabled);
		Assert.False(Find<UILabel>("MessageLabel").enabled);

		GameParameters.SuperBullets = true;
		bonuses.GenerateBonus(0, CoinSpot);
		coin = Find<Bonus>("Bonus(Clone)");
		coin.Hit(1, coin.transform.position);
		Step();
		Assert.Equal("DOUBLE POINTS!", Text("MessageLabel"));

		bonuses.GenerateBonus(1, CoinSpot);
		coin = Find<Bonus>("Bonus(Clone)");
		// An untouched coin still exists after 4.4 s but is gone by 4.6 s.
		Wait(4.4f);
		Assert.True(coin);
		Wait(0.2f);
		Assert.False(coin);
	}

	[Fact]
	public void PauseStopsTheGameAndItsTogglesAreSaved()
	{
		AudioSource music = StartGame().GetComponent<AudioSource>();
		Click("PauseButton");
		Assert.Equal("Play Btn-16", Find<UISprite>("PauseButton").spriteName);
		Assert.NotNull(GameObject.Find("PauseScreen"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(music.isPlaying);
		Assert.True(Find<UISprite>("Leaderboard").enabled);
		Assert.Equal("Sound Btn-16", Find<UISprite>("Sound").spriteName);
		Assert.Equal("fx Btn-16", Find<UISprite>("Effects").spriteName);

		// Turning both toggles off saves 0 under SOUND_ON and EFFECTS_ON and sets the sound volume
		// to 0.
		Click("Sound");
		Click("Effects");
		Assert.Equal(0, PlayerPrefs.GetInt("SOUND_ON"));
		Assert.Equal(0, PlayerPrefs.GetInt("EFFECTS_ON"));
		Assert.Equal(0, NGUITools.soundVolume);
		Click("PauseButton");
		Assert.Equal("Pause Btn-16", Find<UISprite>("PauseButton").spriteName);
		Assert.Null(GameObject.Find("PauseScreen"));
		Assert.Equal(1, Time.timeScale);
		// With sound off, unpausing leaves the music stopped.
		Assert.False(music.isPlaying);

		// Host.Pause(true) pauses the app; after one step the game reports paused and the toggles
		// still show their saved off states.
		Host.Pause(true);
		Step();
		Assert.True(GameParameters.GamePaused);
		Assert.Equal("Mute Btn-16", Find<UISprite>("Sound").spriteName);
		Assert.Equal("No fx Btn-16", Find<UISprite>("Effects").spriteName);
		Click("Sound");
		Click("Effects");
		Assert.Equal(1, NGUITools.soundVolume);
		Click("PauseButton");
		Assert.True(music.isPlaying);

		// Escape over the pause screen opens the quit dialog, and the pause button then brings no
		// pause screen; after No, Escape pauses no longer.
		Escape();
		Assert.NotNull(GameObject.Find("QuitDialog"));
		Click("PauseButton");
		Assert.Null(GameObject.Find("PauseScreen"));
		Click("No");
		Click("PauseButton");
		Escape();
		Assert.Null(GameObject.Find("PauseScreen"));
	}

	[Fact]
	public void EscapeAsksToQuitNoGoesBackAndYesQuits()
	{
		AudioSource music = StartGame().GetComponent<AudioSource>();
		Escape();
		Assert.NotNull(GameObject.Find("QuitDialog"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(music.isPlaying);
		// This touch lands while the dialog is open; the later check that no "Shoot" sound played
		// shows it fired nothing.
		Host.Touch(360, 900);
		Step();
		Click("No");
		Assert.Null(GameObject.Find("QuitDialog"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(music.isPlaying);
		Assert.Contains("Button_Click", Host.Sounds);
		Assert.DoesNotContain("Shoot", Host.Sounds);

		// After game over the pause button is disabled, Escape swaps the game-over screen for the
		// quit dialog, and No brings that screen back with time still stopped.
		EndGame();
		Assert.False(Find<UISprite>("PauseButton").enabled);
		Click("PauseButton");
		Assert.Null(GameObject.Find("PauseScreen"));
		Escape();
		Assert.Null(GameObject.Find("GameOverScreen"));
		Assert.NotNull(GameObject.Find("QuitDialog"));
		Click("No");
		Assert.NotNull(GameObject.Find("GameOverScreen"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(music.isPlaying);

		Escape();
		Click("Yes");
		// Application.Quit sets Host.QuitCalled, so this shows Yes reached it.
		Assert.True(Host.QuitCalled);
	}
}
