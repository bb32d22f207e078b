/*
 * Drives the Menu scene through simulated taps. Each button should play its click sound and switch
 * screens, and the atlas should follow the screen height. Play Games sign-in, the leaderboard and
 * achievement reports should reach the platform. Each test inherits a fresh Menu run from Play.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void StartPlaysItsClickAndLoadsTheGame()
	{
		PlayServicesManager menuServices = Find<PlayServicesManager>("PlayServicesManager");
		Click("Start");

		Assert.Contains("Button_Click", Host.Sounds);
		Assert.Null(GameObject.Find("Start"));
		// The PlayServicesManager found before the scene change still exists afterwards, so it
		// survives the load.
		Assert.True(menuServices);
		// The game scene needs one more frame before a Bullet clone appears.
		Step();
		Assert.NotNull(GameObject.Find("Bullet(Clone)"));
	}

	[Fact]
	public void TipsShowsTheTipsAndBackReturnsToTheMenu()
	{
		Click("Tips");
		Assert.Null(GameObject.Find("Start"));
		Assert.NotNull(GameObject.Find("Back"));

		Click("Back");
		Assert.NotNull(GameObject.Find("Start"));
		Assert.Equal(2, Host.Sounds.Count(s => s == "Button_Click"));
	}

	[Fact]
	public void TheMenuPicksTheAtlasByScreenHeight()
	{
		Assert.Equal("720", Text("WidthLabel"));
		Assert.Equal("1280", Text("HeightLabel"));
		Assert.Equal(ScreenParameters.RESOLUTION.MD, ScreenParameters.resolution);
		Assert.Same(((GameObject)Resources.Load("Atlases/MD/MD")).GetComponent<UIAtlas>(), Find<ResolutionSwitchController>("ResolutionSwitch").ReferenceAtlas.replacement);

		// The pairs test both sides of each boundary: 2048 and up gives HD, 1100 to 2047 gives MD,
		// and below 1100 gives SD.
		foreach (var (height, resolution) in new[] { (2048, "HD"), (2047, "MD"), (1100, "MD"), (1099, "SD") })
		{
			Host.SetScreen(720, height, RuntimePlatform.Android);
			// Restarting the Menu after changing the screen makes the resolution and atlas be
			// picked again.
			Host.Start("Menu", 1);
			Assert.Equal(resolution, ScreenParameters.resolution.ToString());
			Assert.Equal(resolution, Find<ResolutionSwitchController>("ResolutionSwitch").ReferenceAtlas.replacement.name);
		}
	}

	[Fact]
	public void PlayGamesSignsInWhenTheSilentSignInFailsAndSignsOutOnTheNextClick()
	{
		// The silent sign-in at start fails, so the label shows the failure before any click.
		Assert.Equal("failed to connect play services", Text("ErrorLabel"));

		Click("PlayGames");
		Assert.True(Social.localUser.authenticated);
		Assert.Equal("play_games-512", Find<UISprite>("PlayGames").spriteName);
		Assert.Equal("success to connect play services", Text("ErrorLabel"));

		Click("PlayGames");
		Assert.False(Social.localUser.authenticated);
		Assert.Equal("play_games_dis-512", Find<UISprite>("PlayGames").spriteName);
	}

	[Fact]
	public void LeaderboardSignsInThenShowsTheBoard()
	{
		// The first click signs in and still shows the board, as the second click does.
		Assert.Contains("Leaderboard LEADERBOARD_ID", Output(() => Click("Leaderboard")));
		Assert.True(Social.localUser.authenticated);
		Assert.Contains("Leaderboard LEADERBOARD_ID", Output(() => Click("Leaderboard")));
		Assert.Equal(2, Host.Sounds.Count(s => s == "Button_Click"));
	}

	[Fact]
	public void WavesAndStreaksReportTheirAchievements()
	{
		Click("PlayGames");
		StartGame();
		// Invulnerable keeps the run alive while planes are being killed.
		GameParameters.Invulnerable = true;

		// Nine kills report nothing. The tenth completes ten-in-a-row and adds ten incremental
		// steps to the hundred-planes achievement.
		KillPlanes(9);
		PlayGamesPlatform platform = PlayGamesPlatform.Instance;
		Assert.Empty(platform.progress);
		KillPlanes(1);
		Assert.Equal(100, platform.progress["ACHIEVEMENT_TEN_IN_ROW_ID"]);
		Assert.Equal(10, platform.steps["ACHIEVEMENT_HUNDRED_PLANES_ID"]);
		// Twenty more kills make thirty in a row, completing the twenty and thirty streaks and
		// bringing the steps to thirty.
		KillPlanes(20);
		Assert.Equal(100, platform.progress["ACHIEVEMENT_TWENTY_IN_ROW_ID"]);
		Assert.Equal(100, platform.progress["ACHIEVEMENT_THIRTY_IN_ROW_ID"]);
		Assert.Equal(30, platform.steps["ACHIEVEMENT_HUNDRED_PLANES_ID"]);

		// Stepping until Wave plus one reaches ten passes the fifth, eighth and tenth waves.
		while (GameParameters.Wave + 1 < 10)
			Step();
		Assert.Equal(100, platform.progress["ACHIEVEMENT_WAVE_FIVE_ID"]);
		Assert.Equal(100, platform.progress["ACHIEVEMENT_WAVE_EIGHT_ID"]);
		Assert.Equal(100, platform.progress["ACHIEVEMENT_WAVE_TEN_ID"]);
	}
}
