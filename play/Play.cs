// The host's part that Unity would play: starts the game at a scene, runs frames on input lines and shows the objects.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using Unity.Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Play
{
	/// <summary>
	/// With no argument the game starts at MainMenu; each line read from standard input is then run
	/// in turn until input ends.
	/// </summary>
	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : "MainMenu");
		string line;
		while ((line = Console.ReadLine()) != null) Line(line);
	}

	public static void Start(string scene)
	{
		// Invariant culture makes float.Parse read tokens such as mouse=12.5,40 with a dot on any
		// machine, and makes printed numbers use a dot too.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// The builders are registered before the boot gets the scene name, so the name can be
		// found in SceneManager.scenes.
		Scenes.Register();
		Engine.Boot(scene);
	}

	// "N [token ...]" runs N frames holding the tokens; "show [TEXT]" shows the active objects.
	public static void Line(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Blank lines, and lines whose first word starts with #, are skipped as comments.
		if (words.Length == 0 || words[0].StartsWith('#')) return;
		if (words[0] == "show")
		{
			Show(words.Length > 1 ? words[1] : "");
			return;
		}
		if (!int.TryParse(words[0], out int frames))
		{
			Console.WriteLine($"? {line}: a line is 'N [token ...]' or 'show [TEXT]'");
			return;
		}
		// Axes hold only what this line names, for all of its frames; a line with no axis token
		// runs with none.
		Input.axes.Clear();
		foreach (string token in words.Skip(1))
		{
			string[] kv = token.Split('=');
			// A bare token is added to Input.down, with click standing for Mouse0.
			if (kv.Length == 1) Input.down.Add(token == "click" ? "Mouse0" : token);
			else if (kv[0] == "mouse")
			{
				string[] xy = kv[1].Split(',');
				// mouse=100,200 puts the pointer at (100, 200, 0); a missing part or a non-number
				// throws.
				Input.mousePosition = new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0);
			}
			else if (kv[0] == "click") Click(kv[1]);
			else Input.axes[kv[0]] = float.Parse(kv[1]);
		}
		// Frames run only after every token is applied, so a line of 0 frames just sets input and
		// performs clicks.
		for (int i = 0; i < frames; i++) Engine.Frame();
	}

	static void Click(string name)
	{
		// The first enabled button with exactly that name is pressed by invoking its onClick
		// listeners directly.
		Button button = UnityEngine.Object.FindObjectsByType<Button>(FindObjectsSortMode.None).FirstOrDefault(b => b.name == name && b.enabled);
		if (button) button.onClick.Invoke();
		else Console.WriteLine($"no active button {name}");
	}

	static void Show(string text)
	{
		Console.WriteLine($"scene {SceneManager.GetActiveScene().name}");
		// An empty text matches every name, so a bare show lists all active objects.
		foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy && o.name.Contains(text)))
		{
			string s = $"{o.name} {o.transform.position}";
			foreach (Component c in o.components)
				s += c switch
				{
					TMP_Text t => $" text=\"{t.text}\" alpha={t.color.a:F2}",
					Image i => $" alpha={i.color.a:F2}",
					Renderer r => $" material={r.material?.name}" + string.Concat(r.material?.colors.Values.Select(k => $" color={k}") ?? []),
					Light l => $" intensity={l.intensity:F2}",
					AudioSource a => $" {a.clip?.name} {(a.isPlaying ? "playing" : "stopped")} volume={a.volume:F2} pitch={a.pitch:F2}",
					CinemachineCamera cam => $" Priority={cam.Priority}",
					Rigidbody b => $" velocity={b.linearVelocity}",
					_ => ""
				} + (c is Behaviour { enabled: false } ? $" {c.GetType().Name} disabled" : "");
			if ((o.transform.localScale - Vector3.one).magnitude > 1e-4f) s += $" scale={o.transform.localScale}";
			Console.WriteLine(s);
		}
	}
}
