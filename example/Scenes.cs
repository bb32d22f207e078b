/*
 * Builds the Menu, Tips and Game scenes that Host loads by name, registers the three atlas
 * resources and sets which layers' colliders ignore each other; Register must run before
 * Host.Start, since loading calls the builder stored under the scene's name. Each builder makes a
 * UI Root, creates objects with the small helpers at the bottom (Make, Sprite, Label, Box, Button)
 * and then sets the scripts' fields. Host wakes the scripts only after the builder returns, so
 * fields can be set in any order. Prefabs come from Host.Prefab, stay outside the scene and are
 * meant to be cloned by the game's scripts.
 */
using System;
using UnityEngine;

/// <summary>
/// Builds the Menu, Game and Tips scenes in code and wires each script's fields, as the editor's
/// scene files would; with the prefabs, the Resources atlases, blank placeholder art (sprites with
/// sizes and names, no images) and clips named after AudioCenter.Sounds. Local units are pixels.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Layer indices given to Box and to Physics.IgnoreLayerCollision; an object has one layer, so
	/// the last Box call on it decides its layer.
	/// </summary>
	const int GAMEPLAY = 0, IGNORE_RAYCAST = 2, BUTTONS = 5, BULLETS = 8;

	public static void Register()
	{
		Host.AddScene("Menu", Menu);
		Host.AddScene("Game", Game);
		Host.AddScene("Tips", Tips);
		// Each atlas sits at "Atlases/X/X" for X in SD, MD, HD; AddResource marks it as a kept
		// asset, so Host.Start and later scene loads leave it alive.
		foreach (string res in new[] { "SD", "MD", "HD" })
		{
			GameObject atlas = new GameObject(res);
			atlas.AddComponent<UIAtlas>();
			Host.AddResource("Atlases/" + res + "/" + res, atlas);
		}
		// Bullets pass through buttons, clouds, the shield and the bomb-drop zones.
		Physics.IgnoreLayerCollision(GAMEPLAY, BUTTONS);
		Physics.IgnoreLayerCollision(BULLETS, BUTTONS);
		Physics.IgnoreLayerCollision(BULLETS, IGNORE_RAYCAST);
	}

	static void Menu()
	{
		Transform root = Root();
		AddAudioCenter(root);
		// These buttons pass null target and function, so Button adds no forwarder; the OnClick
		// that Host.Step sends to the touched collider's object reaches the script added here
		// directly, and ClickSound gives the object an AudioSource with the click clip.
		ClickSound(Button("Start", root, 0, 200, "Start Btn", null, null)).AddComponent<StartGame>();
		ClickSound(Button("Tips", root, 0, 40, "Tips Btn", null, null)).AddComponent<ShowTips>();

		PlayServicesManager playServices = AddPlayServices();
		// In the menu the Play Games icon is a real button whose click is forwarded to
		// OnPlayServicesClick on the manager's object.
		playServices.playServicesIcon = Button("PlayGames", root, -150, -200, "play_games_dis-512", playServices.gameObject, "OnPlayServicesClick").GetComponent<UISprite>();
		Button("Leaderboard", root, 150, -200, "Leaderboard Btn", playServices.gameObject, "OnLeaderBoardClick");
		playServices.errorLabel = Label("ErrorLabel", root, 0, -350, "");

		ResolutionSwitchController resolution = Make("ResolutionSwitch", root, 0, 0).AddComponent<ResolutionSwitchController>();
		// The reference atlas is a prefab, so it stays outside the scene and is never updated or
		// found.
		resolution.ReferenceAtlas = Host.Prefab("ReferenceAtlas").AddComponent<UIAtlas>();
		resolution.screenWidthLabel = Label("WidthLabel", root, -100, -560, "");
		resolution.screenHeightLabel = Label("HeightLabel", root, 100, -560, "");
	}

	static void Tips()
	{
		Transform root = Root();
		Label("TipsText", root, 0, 200, "TAP TO SHOOT THE PLANES BEFORE THEIR BOMBS BREAK THE SHIELD");
		GameObject back = ClickSound(Button("Back", root, 0, -400, "Back Btn", null, null));
		back.AddComponent<TipsMenu>();
		// The forwarder targets the button itself, so BackToMenu is sent to the scripts on this
		// same object, TipsMenu among them.
		UIButtonMessage message = back.AddComponent<UIButtonMessage>();
		message.target = back;
		message.functionName = "BackToMenu";
	}

	static void Game()
	{
		Transform root = Root();
		root.gameObject.AddComponent<ScreenParameters>();
		AddAudioCenter(root);
		PlayServicesManager playServices = AddPlayServices();
		// In the game the icon is only a sprite on the manager, hidden at once, not a button.
		playServices.playServicesIcon = Sprite(playServices.gameObject, "play_games_dis-512", 0, 0);
		playServices.playServicesIcon.enabled = false;

		// Screen.height / 2 is integer division: on a 1280-pixel screen the top anchor sits at
		// local y 640, which the root's scale of 2/1280 puts at world y 1, the top of a camera
		// with orthographic size 1.
		Transform top = Make("TopAnchor", root, 0, Screen.height / 2).transform;
		top.gameObject.tag = "TopAnchor";
		Transform bottom = Make("BottomAnchor", root, 0, -Screen.height / 2).transform;
		bottom.gameObject.tag = "BottomAnchor";
		// On a 720-wide screen the left anchor sits at local x -360, the left edge.
		Make("LeftAnchor", root, -Screen.width / 2, 0).tag = "LeftAnchor";
		Make("BombsPanel", root, 0, 0).tag = "BombsPanel";

		Sprite(Make("Background", root, 0, 0), "Sky", Screen.width, 0).gameObject.AddComponent<StretchHeight>();
		Sprite(Make("Ground", bottom, 0, 100), "Ground", 0, 200).gameObject.AddComponent<StretchWidth>();

		// Enemies, bonuses and their bomb-drop triggers share the top panel.
		Transform topPanel = Make("TopPanel", top, 0, 0).transform;
		EnemiesController enemies = Make("Enemies", topPanel, 0, 0).AddComponent<EnemiesController>();
		// One explosion prefab is shared by bombs, planes and the zeppelin: frames Explosion1 to
		// Explosion6 at 20 per second, played once. Each bomb-drop trigger below sits at y =
		// -height unit × (3 + 1.75 × lane), so lane 0 is 3 units down and lane 3 is 8.25.
		GameObject explosion = AnimationPrefab("Explosion", 6, 128);
		GameObject bomb = BombPrefab(explosion);
		enemies.airplanePrefab = AirplanePrefab(bomb, explosion);
		enemies.trailerPlanePrefab = TrailerPlanePrefab(bomb);
		// Bomb-drop zones, thin strips on each lane, so a bomb falling from a plane never touches one.
		for (int lane = 0; lane < 4; lane++)
			foreach (float x in new[] { -170, 170 })
				Box(Make("BombTrigger", topPanel, x, -ScreenParameters.GetHeightUnit() * (3 + 1.75f * lane)), 20, 10, true, IGNORE_RAYCAST);

		BonusController bonuses = Make("Bonuses", topPanel, 0, 0).AddComponent<BonusController>();
		bonuses.bonusPrefab = BonusPrefab();
		bonuses.zepplinPrefab = ZepplinPrefab(explosion);
		bonuses.floatingInstructions = Make("Instructions", topPanel, 0, 0).AddComponent<FloatingInstructions>();
		bonuses.floatingInstructions.arrow = Sprite(Make("Arrow", bonuses.floatingInstructions.transform, 0, 0), "Arrow", 60, 40);
		// The arrow and the text start disabled.
		bonuses.floatingInstructions.arrow.enabled = false;
		bonuses.floatingInstructions.text = Label("InstructionsLabel", bonuses.floatingInstructions.transform, 0, 0, "TAP THE COIN!");
		bonuses.floatingInstructions.text.enabled = false;
		BonusBarDisplay bonusBar = Make("BonusBar", top, 0, -160).AddComponent<BonusBarDisplay>();
		bonusBar.doublePoints = Sprite(Make("DoublePointsIcon", bonusBar.transform, -80, 0), "Double Points", 60, 60);
		bonusBar.invulnerable = Sprite(Make("InvulnerableIcon", bonusBar.transform, 0, 0), "Invulnerable", 60, 60);
		bonusBar.superBullets = Sprite(Make("SuperBulletsIcon", bonusBar.transform, 80, 0), "Super Bullets", 60, 60);
		// The chained assignment disables all three bonus icons at once.
		bonusBar.doublePoints.enabled = bonusBar.invulnerable.enabled = bonusBar.superBullets.enabled = false;
		bonuses.bonusBarDisplay = bonusBar;

		// Clouds drift through four lanes; two start hidden, and the edge triggers send the next.
		// Clouds are solid, so falling bombs pass them; the edges stand beyond where bombs fall.
		CloudsManager clouds = Make("Clouds", root, 0, 0).AddComponent<CloudsManager>();
		// Each cloud starts at x -1000, beyond the left edge at -360 on a 720-wide screen, with
		// its sprite disabled and a solid 200×90 box on the ignore-raycast layer.
		clouds.clouds = new Cloud[4];
		for (int i = 0; i < clouds.clouds.Length; i++)
		{
			GameObject cloud = Make("Cloud" + (i + 1), clouds.transform, -1000, 0);
			Sprite(cloud, "Cloud", 200, 90).enabled = false;
			Box(cloud, 200, 90, false, IGNORE_RAYCAST);
			clouds.clouds[i] = cloud.AddComponent<Cloud>();
		}
		// The two edges are tall trigger strips at x ±330, each 600 high and centred 200 above the
		// clouds' origin.
		Box(Make("CloudEdgeLeft", clouds.transform, -330, 200), 10, 600, true, IGNORE_RAYCAST);
		Box(Make("CloudEdgeRight", clouds.transform, 330, 200), 10, 600, true, IGNORE_RAYCAST);

		// The player's side: city, shield, shield energy, cannon and bullets display.
		Transform bottomPanel = Make("BottomPanel", bottom, 0, 0).transform;
		// The city sprite carries the Player tag.
		Sprite(Make("City", bottomPanel, 0, 80), "City", 720, 160).gameObject.tag = "Player";
		ShieldEnergy energy = Make("ShieldEnergy", bottomPanel, 0, 20).AddComponent<ShieldEnergy>();
		energy.gameObject.AddComponent<UISlider>();
		Sprite(Make("EnergyFrame", energy.transform, 0, 0), "Energy Frame", 600, 24);
		Sprite(Make("EnergyBar", energy.transform, 0, 0), "Energy Bar", 600, 20);
		energy.energyBonusLabel = Label("EnergyBonusLabel", bottomPanel, 0, 60, "");
		Shield shield = Make("Shield", bottomPanel, 0, 260).AddComponent<Shield>();
		Sprite(shield.gameObject, "Shield", 720, 200);
		// The shield's box is a 720×200 trigger 260 above the bottom anchor; being on the
		// ignore-raycast layer, bullets pass through it.
		Box(shield.gameObject, 720, 200, true, IGNORE_RAYCAST);
		shield.shieldEnergy = energy;
		// The strong shield is its own object at the same spot, hidden until enabled.
		shield.strongShieldSprite = Sprite(Make("StrongShield", bottomPanel, 0, 260), "Strong Shield", 720, 200);
		shield.strongShieldSprite.enabled = false;

		Cannon cannon = Make("Cannon", Make("CannonBase", bottomPanel, 0, 60).transform, 0, 0).AddComponent<Cannon>();
		cannon.myBg = Sprite(cannon.gameObject, "Cannon", 80, 100);
		// The bullet prefab's collider starts disabled.
		cannon.bulletPrefab = BulletPrefab();
		cannon.bulletsDisplay = Make("BulletsDisplay", Make("BulletsBar", bottomPanel, 250, 40).transform, 0, 0).AddComponent<BulletsDisplay>();
		cannon.bulletsDisplay.bulletItemPrefab = Prefab("BulletIcon", "Bullet Icon", 30, 40);

		// Score, streak, wave and messages.
		ScoreController score = Make("ScoreController", root, 0, 0).AddComponent<ScoreController>();
		score.scoreLabel = Label("ScoreLabel", top, -250, -60, "0");
		score.streakLabel = Label("StreakLabel", top, -250, -110, "0");
		score.doublePointsLabel = Label("DoublePointsLabel", top, -120, -60, "X2");
		score.doublePointsLabel.enabled = false;
		DisplayMessage displayWave = Make("WaveDisplay", root, 0, 0).AddComponent<DisplayMessage>();
		displayWave.messageLabel = Label("WaveLabel", root, 0, 240, "");
		displayWave.messageLabel.enabled = false;
		DisplayMessage displayMessage = Make("MessageDisplay", root, 0, 0).AddComponent<DisplayMessage>();
		displayMessage.messageLabel = Label("MessageLabel", root, 0, 140, "");
		displayMessage.messageLabel.enabled = false;

		GameController game = Make("GameController", root, 0, 0).AddComponent<GameController>();
		// The music source gets the Music clip but is not started here; Program's show reads its
		// isPlaying to report music on or off.
		game.gameObject.AddComponent<AudioSource>().clip = new AudioClip("Music");

		// Pause button and pause screen.
		PauseMenu pause = Make("PauseMenu", root, 0, 0).AddComponent<PauseMenu>();
		// With no forwarder, the click goes to the PauseButton script on the button itself.
		GameObject pauseButton = Button("PauseButton", top, 300, -60, "Pause Btn-16", null, null);
		pauseButton.AddComponent<PauseButton>().pauseMenu = pause;
		pause.gameController = game;
		pause.pauseButton = pauseButton.GetComponent<UISprite>();
		pause.pauseScreen = Make("PauseScreen", pause.transform, 0, 0);
		Label("PausedLabel", pause.pauseScreen.transform, 0, 150, "PAUSED");
		pause.soundIcon = Button("Sound", pause.pauseScreen.transform, -150, 0, "Sound Btn-16", pause.gameObject, "ToggleSound").GetComponent<UISprite>();
		pause.effectsIcon = Button("Effects", pause.pauseScreen.transform, 0, 0, "fx Btn-16", pause.gameObject, "ToggleEffects").GetComponent<UISprite>();
		pause.leaderBoardButton = Button("Leaderboard", pause.pauseScreen.transform, 150, 0, "Leaderboard Btn", playServices.gameObject, "OnLeaderBoardClick").GetComponent<UISprite>();
		// The pause screen is deactivated only after all its children are built, so they are
		// created while it is active.
		pause.pauseScreen.SetActive(false);

		// Quit dialog.
		GameObject quit = Make("QuitDialog", root, 0, 0);
		Label("QuitLabel", quit.transform, 0, 100, "QUIT GAME?");
		// Yes and No forward their clicks to UserManualQuit and UserCanceledQuit on the game
		// controller's object.
		Button("Yes", quit.transform, -120, -50, "Yes Btn", game.gameObject, "UserManualQuit");
		Button("No", quit.transform, 120, -50, "No Btn", game.gameObject, "UserCanceledQuit");
		quit.SetActive(false);

		// Game-over screen.
		GameOverScreen over = Make("GameOver", root, 0, 0).AddComponent<GameOverScreen>();
		over.gameOverScreen = Make("GameOverScreen", over.transform, 0, 0);
		Transform overScreen = over.gameOverScreen.transform;
		Label("GameOverLabel", overScreen, 0, 300, "GAME OVER");
		Label("WaveText", overScreen, -100, 180, "WAVE");
		over.waveNumber = Label("WaveNumber", overScreen, 100, 180, "");
		Label("ScoreText", overScreen, -100, 100, "SCORE");
		score.endScoreLabel = Label("EndScoreLabel", overScreen, 100, 100, "");
		score.bestScoreText = Label("BestScoreText", overScreen, -100, 20, "BEST");
		score.bestScoreLabel = Label("BestScoreLabel", overScreen, 100, 20, "");
		Button("Restart", overScreen, -100, -150, "Restart Btn", over.gameObject, "Restart");
		over.leaderboardIcon = Button("Leaderboard", overScreen, 100, -150, "Leaderboard Btn", playServices.gameObject, "OnLeaderBoardClick").GetComponent<UISprite>();
		over.scoreController = score;
		over.gameController = game;
		over.gameOverScreen.SetActive(false);

		// The controller's references are set last, after every object they point to exists.
		game.cannon = cannon;
		game.quitDialog = quit;
		game.pauseMenu = pause;
		game.enemiesController = enemies;
		game.scoreController = score;
		game.bonusController = bonuses;
		game.gameOverScreen = over;
		game.shield = shield;
		game.shieldEnergy = energy;
		game.displayWave = displayWave;
		game.displayMessage = displayMessage;
		game.playServicesManager = playServices;
	}

	// The UI root: one local unit is one pixel; the camera is orthographic with size 1.
	static Transform Root()
	{
		GameObject root = new GameObject("UI Root");
		// One local unit is one pixel: with scale 2/Screen.height, 640 units on a 1280-high screen
		// make one world unit, and WorldToScreenPoint maps world y 1 to (1 − 0) / (2/1280) + 640 =
		// 1280.
		root.transform.localScale = new Vector3(2f / Screen.height, 2f / Screen.height, 2f / Screen.height);
		GameObject camera = Make("Camera", root.transform, 0, 0);
		// The MainCamera tag lets Camera.main find it; without a main camera Host.Step does no
		// touch raycast at all.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		return root.transform;
	}

	static void AddAudioCenter(Transform root)
	{
		AudioCenter audio = Make("AudioCenter", root, 0, 0).AddComponent<AudioCenter>();
		// One clip per AudioCenter.Sounds value, named after it, in the order Enum.GetValues
		// returns them, which is by underlying value.
		audio.sounds = Array.ConvertAll((AudioCenter.Sounds[])Enum.GetValues(typeof(AudioCenter.Sounds)), s => new AudioClip(s.ToString()));
	}

	// Kept across loads by DontDestroyOnLoad, so it stands at the top of the scene.
	static PlayServicesManager AddPlayServices()
	{
		// It is made without a parent, so it stands at the scene's top level, tagged PlayServices.
		GameObject go = new GameObject("PlayServicesManager");
		go.tag = "PlayServices";
		return go.AddComponent<PlayServicesManager>();
	}

	static GameObject AirplanePrefab(GameObject bomb, GameObject explosion)
	{
		// The collider matches the 150×60 sprite; the bomb sprite child sits 30 below, at the
		// plane's bottom edge.
		GameObject plane = Prefab("Airplane", "Plane", 150, 60);
		Box(plane, 150, 60, false, GAMEPLAY);
		AirPlane script = plane.AddComponent<AirPlane>();
		script.myBG = plane.GetComponent<UISprite>();
		script.bombBg = Sprite(Make("BombSprite", plane.transform, 0, -30), "Plane Bomb", 24, 40);
		script.bombPrefab = bomb;
		script.explosionPrefab = explosion;
		return plane;
	}

	static GameObject TrailerPlanePrefab(GameObject bomb)
	{
		GameObject plane = Prefab("TrailerPlane", "Trailer Plane", 360, 60);
		Box(plane, 360, 60, false, GAMEPLAY);
		Sprite(Make("trailer", plane.transform, -60, 0), "Trailer", 240, 40);
		TrailerPlane script = plane.AddComponent<TrailerPlane>();
		script.myBG = plane.GetComponent<UISprite>();
		script.bombPrefab = bomb;
		// The trailer plane gets a separate Boom prefab with a ParticleSystem instead of the
		// sprite animation.
		script.explosion = Host.Prefab("Boom");
		script.explosion.AddComponent<ParticleSystem>();
		return plane;
	}

	static GameObject BombPrefab(GameObject explosion)
	{
		GameObject bomb = Prefab("Bomb", "Bomb", 24, 40);
		bomb.tag = "Bomb";
		Box(bomb, 24, 40, false, GAMEPLAY);
		// The bomb's own source holds the falling clip.
		bomb.AddComponent<AudioSource>().clip = new AudioClip(AudioCenter.Sounds.Bomb_Fall.ToString());
		BombTarget script = bomb.AddComponent<BombTarget>();
		script.myBG = bomb.GetComponent<UISprite>();
		script.explosionPrefab = explosion;
		// The shield-hit animation has five frames, ShieldHit1 to ShieldHit5.
		script.hitShieldPrefab = AnimationPrefab("ShieldHit", 5, 128);
		return bomb;
	}

	static GameObject ZepplinPrefab(GameObject explosion)
	{
		GameObject zepplin = Prefab("Zepplin", "Zeppelin", 220, 90);
		Box(zepplin, 220, 90, false, GAMEPLAY);
		zepplin.AddComponent<AudioSource>().clip = new AudioClip(AudioCenter.Sounds.Zeppelin.ToString());
		Zepplin script = zepplin.AddComponent<Zepplin>();
		script.myBG = zepplin.GetComponent<UISprite>();
		script.explosionPrefab = explosion;
		return zepplin;
	}

	static GameObject BonusPrefab()
	{
		GameObject coin = AnimationPrefab("Coin", 8, 64);
		// The coin prefab is renamed Bonus after creation, so clones carry that name; it loops its
		// eight frames at 10 per second.
		coin.name = "Bonus";
		coin.GetComponent<UISpriteAnimation>().framesPerSecond = 10;
		coin.GetComponent<UISpriteAnimation>().loop = true;
		Box(coin, 64, 64, false, GAMEPLAY);
		coin.AddComponent<Bonus>().myBG = coin.GetComponent<UISprite>();
		return coin;
	}

	static GameObject BulletPrefab()
	{
		GameObject bullet = Prefab("Bullet", "Bullet", 16, 30);
		// The box is made disabled, so bullets made from this prefab start without a working
		// collider.
		Box(bullet, 16, 30, false, BULLETS).enabled = false;
		bullet.AddComponent<Bullet>();
		return bullet;
	}

	static GameObject AnimationPrefab(string prefix, int frames, int size)
	{
		// prefix + 1 joins as a string, as with Explosion1, the same first-frame name
		// UISpriteAnimation.Start sets.
		GameObject go = Prefab(prefix, prefix + 1, size, size);
		UISpriteAnimation animation = go.AddComponent<UISpriteAnimation>();
		animation.namePrefix = prefix;
		animation.frameCount = frames;
		animation.framesPerSecond = 20;
		animation.loop = false;
		return go;
	}

	static GameObject Prefab(string name, string sprite, int width, int height)
	{
		// Host.Prefab marks the object as an asset, so it is not updated, found or touched by
		// physics.
		GameObject go = Host.Prefab(name);
		Sprite(go, sprite, width, height);
		return go;
	}

	static GameObject Make(string name, Transform parent, float x, float y)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the local position so that x and y are in the parent's units,
		// pixels under the root; the scale is reset to one so children keep those units.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y);
		go.transform.localScale = Vector3.one;
		return go;
	}

	static UISprite Sprite(GameObject go, string sprite, int width, int height)
	{
		UISprite s = go.AddComponent<UISprite>();
		s.spriteName = sprite;
		s.width = width;
		s.height = height;
		return s;
	}

	static UILabel Label(string name, Transform parent, float x, float y, string text)
	{
		UILabel label = Make(name, parent, x, y).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static BoxCollider Box(GameObject go, float width, float height, bool trigger, int layer)
	{
		// The layer is set on the whole object, so a later Box call on the same object replaces
		// it.
		go.layer = layer;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, 1);
		box.isTrigger = trigger;
		return box;
	}

	// A button: its sprite, a collider on the buttons layer and, when wired, a forward of its click.
	static GameObject Button(string name, Transform parent, float x, float y, string sprite, GameObject target, string function)
	{
		GameObject go = Make(name, parent, x, y);
		// Every button gets the same 120×100 sprite and box on the buttons layer, so its click is
		// found by the raycast but bullets pass it.
		Sprite(go, sprite, 120, 100);
		Box(go, 120, 100, false, BUTTONS);
		// With a null function no forwarder is added and target is ignored.
		if (function != null)
		{
			UIButtonMessage message = go.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = function;
		}
		return go;
	}

	static GameObject ClickSound(GameObject button)
	{
		// The clip is named after the Button_Click value.
		button.AddComponent<AudioSource>().clip = new AudioClip(AudioCenter.Sounds.Button_Click.ToString());
		return button;
	}
}
