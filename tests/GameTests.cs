/*
 * Plays whole rounds through the Play base and checks shooting, wave timing, hit scoring, bombs,
 * shield energy, game over and restart against labels, sounds, PlayerPrefs and the Play Games
 * board. Count and IconsShown tally clones by name across Host.Objects(): Count keeps only objects
 * active in the hierarchy, and IconsShown keeps bullet icons whose sprite is enabled. Time moves
 * on by Step, Wait and WaitFor, and the wave test adds one FRAME per step to measure wave times.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
	static int Count(string name)
	{
		return Host.Objects().Count(o => o.name == name && o.activeInHierarchy);
	}

	static int IconsShown()
	{
		// Every BulletIcon clone must carry a UISprite, or this throws.
		return Host.Objects().Count(o => o.name == "BulletIcon(Clone)" && o.GetComponent<UISprite>().enabled);
	}

	[Fact]
	public void ATapFiresOneBulletTowardItAndABulletLeavingTheScreenClearsTheStreak()
	{
		StartGame();
		KillPlanes(10);
		// Ten kills raise the energy bonus to X2; twenty give X3 in the shield test.
		Assert.Equal("ENERGY X2", Text("EnergyBonusLabel"));

		Host.Touch(710, 100);
		Step();
		Bullet bullet = Find<Bullet>("Bullet(Clone)");
		Assert.True(bullet.Active);
		// No icon is lit while the only bullet is in flight; one lights again after the bullet
		// leaves the screen.
		Assert.Equal(0, IconsShown());
		// A second tap while the bullet flies fires nothing, as the single "Shoot" sound shows.
		Host.Touch(10, 100);
		Wait(0.3f);
		Assert.True(bullet.transform.localPosition.x > 0);
		Assert.Single(Host.Sounds, "Shoot");

		Wait(1);
		Assert.False(bullet.Active);
		Assert.Equal(1, IconsShown());
		Assert.Equal("0", Text("StreakLabel"));
		Assert.Equal("", Text("EnergyBonusLabel"));

		// Clicking the pause button must not fire a shot.
		Click("PauseButton");
		Assert.Single(Host.Sounds, "Shoot");
	}

	[Fact]
	public void WavesRiseOnTheirTimesAndWavesEightAndThirteenBringABullet()
	{
		StartGame();
		GameParameters.Invulnerable = true;
		Assert.Equal("WAVE 1", Text("WaveLabel"));
		Transform plane = GameObject.Find("Airplane(Clone)").transform;
		Assert.Contains(plane.localPosition.y, new float[] { -264, -418, -572, -726 });
		Assert.Equal(-435 * Direction(plane), plane.localPosition.x);
		Wait(3.1f);
		Assert.False(Find<UILabel>("WaveLabel").enabled);

		// Seconds from each wave to the next, for waves 2 to 13; wave 2's 10 s includes the 3.1 s
		// already waited, so that is added back for it.
		int[] waveTimes = { 10, 13, 15, 16, 16, 17, 17, 17, 20, 20, 20, 20 };
		// elapsed gains one FRAME per Step below; it starts at 3.1 s plus one FRAME.
		float elapsed = 3.1f + FRAME;
		for (int wave = 2; wave <= 13; wave++)
		{
			float start = elapsed;
			// Wave is counted from zero: wave n is reached once GameParameters.Wave equals n - 1.
			while (GameParameters.Wave + 1 < wave)
			{
				Step();
				elapsed += FRAME;
			}
			// Precision 0 rounds both sides to whole seconds, so 9.6 s passes for 10.
			Assert.Equal(waveTimes[wave - 2], elapsed - start + (wave == 2 ? 3.1f : 0), 0);
			Assert.Equal("WAVE " + wave, Text("WaveLabel"));
			if (wave == 8 || wave == 13)
			{
				Assert.Equal("EXTRA BULLET", Text("MessageLabel"));
				// Each of waves 8 and 13 adds a bullet and its icon: 2 after wave 8, 3 after wave
				// 13.
				Assert.Equal(wave == 8 ? 2 : 3, Count("Bullet(Clone)"));
				Assert.Equal(wave == 8 ? 2 : 3, Count("BulletIcon(Clone)"));
			}
		}
		Assert.Equal(1.1f, GameParameters.SpeedFactor, 3);
		Assert.Equal(4, GameParameters.MinEnemiesOnScreen);

		// Past the last wave the planes keep coming.
		GameParameters.Wave = GameParameters.NUM_WAVES;
		Wait(25);
		Assert.NotNull(GameObject.Find("Airplane(Clone)"));
	}

	[Fact]
	public void ABulletHittingAPlaneDestroysItAndScores()
	{
		StartGame();
		AirPlane plane = WaitFor<AirPlane>("Airplane(Clone)");
		while (System.Math.Abs(plane.transform.localPosition.x) > 250)
			Step();
		Vector3 target = plane.transform.position;
		// Leads the aim in the flight direction by 220/640 × (y + 511/640) / 1.4; at y = 0 that is
		// 0.34375 × 0.7984 / 1.4 ≈ 0.196, and higher planes get a larger lead.
		target.x += Direction(plane.transform) * 220 / 640f * (target.y + 511 / 640f) / 1.4f;
		Tap(target);
		Wait(1.5f);

		Assert.False(plane);
		Assert.Contains("Plane_Explodes", Host.Sounds);
		Assert.NotEqual("0", Text("ScoreLabel"));
		Assert.Equal("1", Text("StreakLabel"));
	}

	[Fact]
	public void AHitAheadOfThePlanesCentreScoresDoubleAndBehindItHalf()
	{
		StartGame();
		int score = 0;
		foreach (float offset in new[] { 0.15f, -0.15f, 0.05f, -0.05f })
		{
			AirPlane plane = WaitFor<AirPlane>("Airplane(Clone)");
			// Multiplying by Direction makes a positive offset lie ahead of the plane whichever
			// way it flies.
			plane.Hit(1, plane.transform.position + new Vector3(Direction(plane.transform) * offset, 0));
			Step();
			// Beyond ±0.1 a hit ahead scores 20 and one behind scores 5, and nearer the centre it
			// scores 10; the four offsets give 20, 25, 35 and then 45.
			score += offset > 0.1f ? 20 : offset < -0.1f ? 5 : 10;
			Assert.Equal(score.ToString(), Text("ScoreLabel"));
		}
	}

	[Fact]
	public void APlaneLeavingTheScreenScoresNothing()
	{
		StartGame();
		AirPlane plane = WaitFor<AirPlane>("Airplane(Clone)");
		// An unhit plane is gone after 6 s.
		Wait(6);
		Assert.False(plane);
		Assert.Equal("0", Text("ScoreLabel"));
		Assert.DoesNotContain("Plane_Explodes", Host.Sounds);
	}

	[Fact]
	public void AnArmedPlaneDropsABombThatTheShieldTakes()
	{
		StartGame();
		AirPlane plane = ArmedPlane();
		Assert.True(plane.bombBg.enabled);
		BombTarget bomb = WaitFor<BombTarget>("Bomb(Clone)", 2);
		Assert.False(plane.bombBg.enabled);
		Assert.Contains("Bomb_Fall", Host.Sounds);
		float y = bomb.transform.localPosition.y;
		Step(5);
		Assert.True(bomb.transform.localPosition.y < y);

		// The bomb striking the shield must print "TouchSense effect 46" while the 1.5 s pass.
		string output = Output(() => Wait(1.5f));
		Assert.Contains("TouchSense effect 46", output);
		Assert.False(bomb);
		Assert.Contains("Hit_By_Bomb", Host.Sounds);
		Wait(3);
		// Precision 1 rounds both values to one decimal, so any slider value that rounds to 0.7
		// passes.
		Assert.Equal(0.72f, Find<UISlider>("ShieldEnergy").value, 1);
	}

	[Fact]
	public void ShieldEnergyTurnsTheShieldOffBelowOneFifthAndRegeneratesByTheStreak()
	{
		StartGame();
		GameParameters.Invulnerable = true;
		ShieldEnergy energy = Find<ShieldEnergy>("ShieldEnergy");
		// UpdateEnergy(-1) empties the shield, turning it off; adding 0.5 brings it back.
		energy.UpdateEnergy(-1);
		Wait(2);
		Assert.False(Find<UISprite>("Shield").enabled);
		energy.UpdateEnergy(0.5f);
		Wait(1);
		Assert.True(Find<UISprite>("Shield").enabled);

		KillPlanes(20);
		Assert.Equal("ENERGY X3", Text("EnergyBonusLabel"));
		energy.UpdateEnergy(-1);
		Wait(10);
		float slider = Find<UISlider>("ShieldEnergy").value;
		// With ENERGY X3, ten seconds of regrowth from empty must leave the slider between 0.25
		// and 0.32.
		Assert.InRange(slider, 0.25f, 0.32f);
	}

	[Fact]
	public void AShotBombExplodesAndABombBelowTheScreenIsRemoved()
	{
		StartGame();
		ArmedPlane();
		BombTarget bomb = WaitFor<BombTarget>("Bomb(Clone)", 2);
		bomb.Hit(1, bomb.transform.position);
		Step();
		Assert.False(bomb);
		Assert.Contains("Bomb_Explodes", Host.Sounds);
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));

		// Even with GamePaused set, a bomb copied to y -1300 below the screen is removed on the
		// next step.
		GameParameters.GamePaused = true;
		bomb = ((GameObject)UnityEngine.Object.Instantiate(bomb.gameObject)).GetComponent<BombTarget>();
		bomb.transform.localPosition = new Vector3(0, -1300);
		Step();
		Assert.False(bomb);
	}

	[Fact]
	public void ABombOnTheInactiveShieldEndsTheGameAndRestartStartsANewOne()
	{
		Click("PlayGames");
		GameController game = StartGame();
		KillPlanes(2);
		EndGame();
		Assert.Equal("1", Text("WaveNumber"));
		Assert.Null(GameObject.Find("City"));
		Assert.False(game.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(0, Time.timeScale);
		// Two kills at 10 each give 20.
		Assert.Equal("20", Text("EndScoreLabel"));
		Assert.Equal("20", Text("BestScoreLabel"));
		Assert.Equal(20, PlayerPrefs.GetInt("HighScore"));
		// Each game over reports its score to LEADERBOARD_ID, so the board holds 20, then 20 and
		// 30.
		Assert.Equal(new long[] { 20 }, PlayGamesPlatform.Instance.scores["LEADERBOARD_ID"]);

		Click("Restart");
		Step();
		Assert.Equal("WAVE 1", Text("WaveLabel"));
		Assert.Equal("0", Text("ScoreLabel"));
		Assert.Equal(1, Count("Bullet(Clone)"));
		KillPlanes(3);
		EndGame();
		Assert.Equal("30", Text("BestScoreLabel"));
		Assert.Equal(30, PlayerPrefs.GetInt("HighScore"));
		Assert.Equal(new long[] { 20, 30 }, PlayGamesPlatform.Instance.scores["LEADERBOARD_ID"]);

		PlayGamesPlatform.Instance.SignOut();
		// After SignOut, clicking Leaderboard prints the board, which must list 20, 30, 30.
		Assert.Contains("Leaderboard LEADERBOARD_ID: 20, 30, 30", Output(() => Click("Leaderboard")));
	}

	[Fact]
	public void AfterARestartTheEnergyMultiplierStartsAtOne()
	{
		GameController game = StartGame();
		KillPlanes(10);
		Assert.Equal("ENERGY X2", Text("EnergyBonusLabel"));
		game.RestartGame();
		Step(2);
		KillPlanes(10);
		// Still X2 after ten more kills, not X3 after twenty in all, so RestartGame reset the
		// multiplier.
		Assert.Equal("ENERGY X2", Text("EnergyBonusLabel"));
	}
}
