// The start: does the host's part. It registers the game's scenes, loads Splash, then carries out
// typed commands, one a line, until the input ends, and quits with PlayerPrefs saved.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using EleckTek;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		Engine.Load("Splash");
		string line;
		while ((line = Console.ReadLine()) != null)
			Console.Write(Run(line));
		Engine.Quit();
	}

	/// <summary>Carries out one typed command and returns what it prints.</summary>
	public static string Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case "frames":
				for (var i = int.Parse(words[1]); i > 0; i--)
					Engine.Frame();
				return Screen();
			case "tap":
				// A UI button: calls that public method on the scene's components that have it.
				foreach (var script in Engine.Live().SelectMany(g => g.GetComponents<MonoBehaviour>()))
					script.GetType().GetMethod(words[1], Type.EmptyTypes)?.Invoke(script, null);
				return "";
			case "key":
				Input.Press(Enum.Parse<KeyCode>(words[1]));
				return "";
			case "touch":
				CFInput.Press(words[1]);
				return "";
			case "axis":
				Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
				return "";
			case "click":
				GUI.Click(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
				return "";
			case "hit":
				// A shell strikes the object with that tag nearest to the player.
				var player = GameObject.FindGameObjectWithTag("Player");
				var from = player ? player.transform.position : Vector3.zero;
				GameObject.FindGameObjectsWithTag(words[1]).OrderBy(g => Vector3.Distance(g.transform.position, from))
					.FirstOrDefault()?.SendMessage("ApplyDamage", int.Parse(words[2]));
				return "";
			case "focus":
				Engine.Focus();
				return "";
			default:
				return "unknown command: " + line + "\n";
		}
	}

	/// <summary>What a player would see: the scene, its texts, icons, panels, audio, GUI and HP.</summary>
	static string Screen()
	{
		var live = Engine.Live();
		var screen = new StringBuilder($"== {Engine.SceneName}, {Time.time:0.00} s\n");
		screen.AppendLine("texts: " + string.Join(" | ", live.SelectMany(g => g.GetComponents<Text>()).Select(t => t.name + " " + t.text)
			.Concat(live.SelectMany(g => g.GetComponents<TextMesh>()).Select(t => "popup " + t.text))));
		screen.AppendLine("icons: " + string.Join(" | ", live.SelectMany(g => g.GetComponents<Image>())
			.Select(i => i.name + " " + (i.sprite ? i.sprite.name : "") + (i.enabled && i.color.a > 0 ? "" : " hidden"))));
		screen.AppendLine("panels: " + string.Join(", ", Scenes.Panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
		screen.AppendLine("audio: playing " + string.Join(", ", AudioController.Playing)
			+ "; volume " + string.Join(", ", AudioController.CategoryVolumes.Select(v => v.Key + " " + v.Value))
			+ "; muted " + string.Join(", ", live.SelectMany(g => g.GetComponents<AudioSource>()).Where(a => a.mute).Select(a => a.name)));
		screen.AppendLine("gui: " + string.Join("; ", GUI.Drawn));
		screen.AppendLine("hp: " + string.Join("; ", live.SelectMany(g => g.GetComponents<DamageManager>())
			.Select(d => $"{d.tag} {d.HP} at {d.transform.position}")));
		var score = (BuyMenu)UnityEngine.Object.FindObjectOfType(typeof(BuyMenu));
		if (score)
			screen.AppendLine($"destroyed: {score.Score1} tanks, {score.Score2} airplanes");
		return screen.ToString();
	}
}
