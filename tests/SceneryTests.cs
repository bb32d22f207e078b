/*
 * Checks the scenery and effects during a game. Clouds should drift and replace each other at
 * fixed heights, and the layout values should match a 720 x 1280 screen. UIViewport should fit a
 * camera between two corners. A trailer plane drops a bomb, takes two hits and leaves, while the
 * Alien and test movers circle ellipses. Sound volume and music should follow the settings. Extra
 * objects come from Host.Prefab or the enemies' prefabs, and frames advance through Play's
 * helpers.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTests : Play
{
	/// <summary>
	/// The y positions a cloud may take; no two visible clouds share one.
	/// </summary>
	static readonly float[] CloudHeights = { 0, 140, 280, 410 };

	/// <summary>
	/// Clouds are found by name prefix plus a Cloud component, and only enabled sprites count as
	/// visible.
	/// </summary>
	static UISprite[] VisibleClouds()
	{
		return Host.Objects().Where(o => o.name.StartsWith("Cloud") && o.GetComponent<Cloud>() != null)
			.Select(o => o.GetComponent<UISprite>()).Where(s => s.enabled).ToArray();
	}

	[Fact]
	public void TwoCloudsDriftOppositeWaysAndACloudAtItsEdgeSendsTheNext()
	{
		StartGame();
		GameParameters.Invulnerable = true;
		Transform first = GameObject.Find("Cloud1").transform, second = GameObject.Find("Cloud2").transform;
		// The two clouds start mirrored about the centre, roughly 200 units to either side.
		Assert.InRange(first.localPosition.x, -200, -199);
		Assert.InRange(second.localPosition.x, 199, 200);
		Assert.NotEqual(first.localPosition.y, second.localPosition.y);
		Assert.Contains(first.localPosition.y, CloudHeights);
		Assert.Contains(second.localPosition.y, CloudHeights);
		float x1 = first.localPosition.x, x2 = second.localPosition.x;
		Wait(1);
		// One second moves each cloud 12 to 26 units, the first to the right and the second to the
		// left.
		Assert.InRange(first.localPosition.x - x1, 12, 26);
		Assert.InRange(x2 - second.localPosition.x, 12, 26);

		// A third visible cloud appears when one reaches its edge. It enters at x = ±560, at a
		// height neither of the other two uses.
		while (VisibleClouds().Length == 2)
			Step();
		Transform sent = VisibleClouds().Select(s => s.transform).Single(t => t != first && t != second);
		Assert.Equal(560, Math.Abs(sent.localPosition.x), 0);
		Assert.Contains(sent.localPosition.y, CloudHeights.Except(new[] { first.localPosition.y, second.localPosition.y }));

		while (first.GetComponent<UISprite>().enabled)
			Step();
		// The first cloud is hidden only after passing x = 560, the same edge a sent cloud enters
		// from.
		Assert.True(first.localPosition.x - 200 > 360);

		// Pausing stops the drift, so the sent cloud's x stays fixed over a second.
		Click("PauseButton");
		float x = sent.localPosition.x;
		Wait(1);
		Assert.Equal(x, sent.localPosition.x);
	}

	[Fact]
	public void TheLayoutFollowsTheAnchorsAndTheStretchersFillTheScreen()
	{
		StartGame();
		// On 720 x 1280 the top and bottom are ±640 and the left edge is -360, half the screen
		// sizes.
		Assert.Equal(640, ScreenParameters.GetTopY());
		Assert.Equal(-640, ScreenParameters.GetBottomY());
		Assert.Equal(-360, ScreenParameters.GetLeftX());
		Assert.Equal(520, ScreenParameters.GetTopView());
		Assert.Equal(-550, ScreenParameters.GetBottomView().y);
		Assert.Equal(1280, ScreenParameters.GetViewHeight());
		Assert.Equal(88, ScreenParameters.GetHeightUnit());
		Assert.Equal(1280, Find<UISprite>("Background").height);
		Assert.Equal(720, Find<UISprite>("Ground").width);
	}

	[Fact]
	public void UIViewportFitsItsCameraBetweenItsTwoCorners()
	{
		GameObject prefab = Host.Prefab("Viewport");
		prefab.AddComponent<Camera>();
		UIViewport viewport = prefab.AddComponent<UIViewport>();
		viewport.topLeft = new GameObject("TopLeft").transform;
		// Corners at screen (72, 1152) and (648, 128) sit 10% in from each side of 720 x 1280,
		// giving a rect of 0.1, 0.1, 0.8, 0.8.
		viewport.topLeft.position = Camera.main.ScreenToWorldPoint(new Vector3(72, 1152));
		viewport.bottomRight = new GameObject("BottomRight").transform;
		viewport.bottomRight.position = Camera.main.ScreenToWorldPoint(new Vector3(648, 128));
		Camera camera = ((GameObject)UnityEngine.Object.Instantiate(prefab)).GetComponent<Camera>();
		Step();

		Assert.Equal(0.1f, camera.rect.x, 4);
		Assert.Equal(0.1f, camera.rect.y, 4);
		Assert.Equal(0.8f, camera.rect.width, 4);
		Assert.Equal(0.8f, camera.rect.height, 4);
		Assert.Equal(0.8f, camera.orthographicSize, 4);
	}

	/// <summary>
	/// Builds a trailer plane under TopPanel at y = -264, starting at the given x.
	/// </summary>
	static TrailerPlane Trailer(float x)
	{
		GameObject prefab = Find<EnemiesController>("Enemies").trailerPlanePrefab;
		TrailerPlane plane = ((GameObject)UnityEngine.Object.Instantiate(prefab)).GetComponent<TrailerPlane>();
		plane.transform.parent = GameObject.Find("TopPanel").transform;
		plane.transform.localScale = Vector3.one;
		plane.transform.localPosition = new Vector3(x, -264);
		plane.Init(1);
		return plane;
	}

	[Fact]
	public void TrailerPlaneDropsOneBombLosesItsTrailerThenFallsAndLeavesWithNoPoints()
	{
		StartGame();
		GameParameters.Invulnerable = true;
		TrailerPlane plane = Trailer(-420);
		bool killed = false;
		plane.OnDestroyed += (t, p, lane, energy) => killed = true;
		Wait(1);
		// Going from -420 to -340 in one second means the plane moves 80 units per second.
		Assert.Equal(-340, plane.transform.localPosition.x, 0);
		Assert.Equal("BombsPanel", Find<BombTarget>("Bomb(Clone)").transform.parent.name);
		Wait(4);
		// A single Bomb_Fall sound after five seconds shows that only one bomb was dropped.
		Assert.Single(Host.Sounds, "Bomb_Fall");

		// The first hit only removes the trailer, shrinks the collider to 30 x 40 and starts a
		// boom. The second hit destroys the plane and raises OnDestroyed.
		plane.Hit(1, plane.transform.position);
		Step();
		Assert.Null(plane.transform.FindChild("trailer"));
		Assert.Equal(new Vector3(30, 40), plane.GetComponent<BoxCollider>().size);
		Assert.Equal(165, plane.GetComponent<BoxCollider>().center.x);
		ParticleSystem boom = Find<ParticleSystem>("Boom(Clone)");
		Assert.True(boom.isPlaying);
		Assert.False(killed);
		plane.Hit(1, plane.transform.position);
		Step();
		Assert.False(plane);
		Assert.True(killed);
		Wait(1);
		// The boom object is gone within a second.
		Assert.False(boom);

		// A plane left untouched at x = 300 is gone within two seconds and reports zero points.
		plane = Trailer(300);
		int points = -1;
		plane.OnDestroyed += (t, p, lane, energy) => points = p;
		Wait(2);
		Assert.False(plane);
		Assert.Equal(0, points);
	}

	[Fact]
	public void AlienAndTestCircleTheirEllipseAndTestLogsItsFirstContact()
	{
		GameObject alien = Host.Prefab("Alien");
		alien.AddComponent<Alien>();
		GameObject mover = Host.Prefab("test");
		mover.AddComponent<BoxCollider>();
		mover.AddComponent<test>();
		alien = (GameObject)UnityEngine.Object.Instantiate(alien);
		mover = (GameObject)UnityEngine.Object.Instantiate(mover);
		// A 200 x 200 wall at the origin gives test a contact on its first frame, and it logs its
		// position then.
		new GameObject("Wall").AddComponent<BoxCollider>().size = new Vector3(200, 200);

		string log = Output(() => Step());
		// Both movers print start, then test prints its position once; the next 29 frames print
		// nothing.
		Assert.Equal(new[] { "start", "start", mover.transform.position.ToString() }, log.Split('\n', StringSplitOptions.RemoveEmptyEntries));
		Assert.Empty(Output(() => Step(29)));
		foreach (GameObject go in new[] { alien, mover })
		{
			// After 30 frames both movers sit at angle 6 on an ellipse with radii 30 and 10,
			// centred at (30, 10).
			Assert.Equal(30 * Mathf.Cos(6) + 30, go.transform.localPosition.x, 2);
			Assert.Equal(10 * Mathf.Sin(6) + 10, go.transform.localPosition.y, 2);
		}
	}

	[Fact]
	public void SoundsFollowTheEffectsVolumeAndTheMusicTheSavedSetting()
	{
		GameController game = StartGame();
		Assert.True(game.GetComponent<AudioSource>().isPlaying);
		Host.Sounds.Clear();
		// Every Sounds value is played once, and the host records them by name in declaration
		// order.
		foreach (AudioCenter.Sounds sound in Enum.GetValues(typeof(AudioCenter.Sounds)))
			AudioCenter.PlaySound(sound);
		Assert.Equal(Enum.GetNames(typeof(AudioCenter.Sounds)), Host.Sounds);

		ArmedPlane();
		AudioSource bombFall = WaitFor<AudioSource>("Bomb(Clone)", 2);
		Find<BonusController>("Bonuses").CreateZeppelin();
		AudioSource zeppelin = Find<AudioSource>("Zepplin(Clone)");
		Host.Sounds.Clear();
		// With the effects volume at zero, new sounds are not played. The bomb and zeppelin
		// sources already playing drop to volume zero but keep running until pause.
		NGUITools.soundVolume = 0;
		AudioCenter.PlaySound(AudioCenter.Sounds.Shoot);
		Step();
		Assert.Empty(Host.Sounds);
		Assert.Equal(0, bombFall.volume);
		Assert.Equal(0, zeppelin.volume);
		Assert.True(bombFall.isPlaying);
		Click("PauseButton");
		Step();
		Assert.False(bombFall.isPlaying);
		Assert.False(zeppelin.isPlaying);

		// With SOUND_ON saved as 0, a restart leaves the GameController music stopped.
		PlayerPrefs.SetInt("SOUND_ON", 0);
		game.RestartGame();
		Step(2);
		Assert.False(Find<AudioSource>("GameController").isPlaying);
	}
}
