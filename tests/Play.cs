using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts a new run at the Menu on the example's 720 x 1280 Android screen, and ends
/// with no error or exception logged.
/// </summary>
public abstract class Play : IDisposable
{
	protected const float FRAME = 1 / 30f;

	static Play()
	{
		Scenes.Register();
	}

	protected Play()
	{
		Host.SetScreen(720, 1280, RuntimePlatform.Android);
		Host.Start("Menu", 1);
		Step();
	}

	public void Dispose()
	{
		Assert.Empty(Host.Errors);
	}

	protected static void Step(int frames = 1)
	{
		for (int i = 0; i < frames; i++)
			Host.Step(FRAME);
	}

	protected static void Wait(float seconds)
	{
		Step((int)Math.Round(seconds / FRAME));
	}

	protected static void Tap(Vector3 world)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		Host.Touch(p.x, p.y);
		Step();
	}

	protected static void Click(string name)
	{
		Tap(GameObject.Find(name).transform.position);
	}

	protected static void Escape()
	{
		Host.Press(KeyCode.Escape);
		Step();
	}

	protected static T Find<T>(string name) where T : class
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static string Text(string name)
	{
		return Find<UILabel>(name).text;
	}

	protected static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	// A new game, with the shared settings reset as Restart does.
	protected static GameController StartGame()
	{
		Click("Start");
		Step();
		Find<GameController>("GameController").RestartGame();
		Step(2);
		return Find<GameController>("GameController");
	}

	protected static T WaitFor<T>(string name, float seconds = 30) where T : class
	{
		for (int i = 0; i < seconds / FRAME && GameObject.Find(name) == null; i++)
			Step();
		return Find<T>(name);
	}

	protected static int Direction(Transform flying)
	{
		return flying.localRotation.eulerAngles.y == 0 ? 1 : -1;
	}

	// A hit at the plane's centre, as a bullet reaching its middle gives.
	protected static void KillPlanes(int count)
	{
		for (int i = 0; i < count; i++)
		{
			AirPlane plane = WaitFor<AirPlane>("Airplane(Clone)");
			plane.Hit(1, plane.transform.position);
			Step();
		}
	}

	// An armed plane brought in from the left edge of the top lane, as the spawner makes one.
	protected static AirPlane ArmedPlane()
	{
		EnemiesController enemies = Find<EnemiesController>("Enemies");
		AirPlane plane = ((GameObject)UnityEngine.Object.Instantiate(enemies.airplanePrefab)).GetComponent<AirPlane>();
		plane.Init(1, 0, true);
		plane.OnOutOfScreen += (t, lane) => { };
		plane.transform.parent = enemies.transform.parent;
		plane.transform.localScale = Vector3.one;
		plane.transform.localPosition = new Vector3(-435, -264);
		return plane;
	}

	// The shield drained until it goes off, then an armed plane's bomb reaches it.
	protected static void EndGame()
	{
		Find<ShieldEnergy>("ShieldEnergy").UpdateEnergy(-1);
		Wait(2);
		ArmedPlane();
		while (Time.timeScale > 0)
			Step();
		Step();
	}
}
