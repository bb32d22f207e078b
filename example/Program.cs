using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The engine's part on a phone: loads the Menu scene, runs the frames and turns a player's typed
/// commands into touches and keys, one command a line, until input ends or the game quits.
/// </summary>
public static class Program
{
	const float FRAME = 1 / 30f;

	public static void Main()
	{
		Host.SetScreen(720, 1280, RuntimePlatform.Android);
		Scenes.Register();
		Host.Start("Menu", 1);
		Host.Step(FRAME);
		Console.WriteLine("Commands: tap X Y, click NAME, key escape, background, foreground, wait S, show");
		string line;
		while (!Host.QuitCalled && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			try
			{
				Run(words);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("? " + line);
			}
		}
		if (Host.QuitCalled)
			Console.WriteLine("The game quit.");
	}

	static void Run(string[] words)
	{
		switch (words[0])
		{
		case "tap":
			Host.Touch(Number(words[1]), Number(words[2]));
			Host.Step(FRAME);
			break;
		case "click":
			GameObject target = GameObject.Find(string.Join(" ", words, 1, words.Length - 1));
			if (target == null)
			{
				Console.WriteLine("nothing named so on the screen");
				break;
			}
			Vector3 point = Camera.main.WorldToScreenPoint(target.transform.position);
			Host.Touch(point.x, point.y);
			Host.Step(FRAME);
			break;
		case "key":
			if (words[1] != "escape")
				throw new FormatException();
			Host.Press(KeyCode.Escape);
			Host.Step(FRAME);
			break;
		case "background":
		case "foreground":
			Host.Pause(words[0] == "background");
			Host.Step(FRAME);
			break;
		case "wait":
			for (int i = (int)Math.Round(Number(words[1]) / FRAME); i > 0 && !Host.QuitCalled; i--)
				Host.Step(FRAME);
			break;
		case "show":
			Show();
			break;
		default:
			throw new FormatException();
		}
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// The screen as text: each enabled sprite and label on an active object, the sounds played
	// since the last show, and the music.
	static void Show()
	{
		foreach (GameObject go in Host.Objects())
		{
			if (!go.activeInHierarchy)
				continue;
			UISprite sprite = go.GetComponent<UISprite>();
			UILabel label = go.GetComponent<UILabel>();
			if (sprite != null && sprite.enabled)
				Print(go, "sprite", sprite.spriteName);
			if (label != null && label.enabled)
				Print(go, "label", label.text);
		}
		Console.WriteLine("sounds: " + string.Join(", ", Host.Sounds));
		Host.Sounds.Clear();
		GameObject game = GameObject.Find("GameController");
		Console.WriteLine("music: " + (game != null && game.GetComponent<AudioSource>().isPlaying ? "on" : "off"));
	}

	static void Print(GameObject go, string kind, string value)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,-18} {1,-6} \"{2}\" at {3:F0}, {4:F0}", go.name, kind, value, p.x, p.y));
	}
}
