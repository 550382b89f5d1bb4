// The player's console: builds the scene, then runs frames and reads typed commands.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Static entry point: it builds the scene, then reads one console command per line and drives
/// clicks, waits and drags until input ends or `quit`.
/// </summary>
public static class Program
{
	/// <summary>
	/// Printed in the start greeting and again after an unknown command.
	/// </summary>
	const string Usage = "Commands: click NAME, wait SECONDS, drag DX DY, show, quit";

	public static void Main()
	{
		var output = new Output();
		// Output reads Console.Out into its field when constructed. Creating it before SetOut
		// makes it wrap the real console, not itself.
		Console.SetOut(output);
		Host.Print = true;
		SceneBuilder.Build();
		// One step after Build lets the new scene run a frame before the greeting is printed and
		// commands are read.
		Host.Step();
		Console.WriteLine("Game started. " + Usage);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Spaces and tabs split the line and empty pieces are dropped. So "  click
			// StartButton " gives two arguments, and a blank line gives none.
			var args = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			// Flushing here keeps a run of folded sound lines from one command apart from the next
			// command's output, even when the same sound follows.
			output.Done();
			if (args.Length == 0)
				continue;
			// When input comes from a file or pipe, the command is echoed so the transcript shows
			// what produced each reply.
			if (Console.IsInputRedirected)
				Console.WriteLine("> " + line.Trim());
			float x, y;
			switch (args[0].ToLowerInvariant())
			{
			case "click":
				// A missing name or extra arguments leave go null and print usage. A name with no
				// active object prints the not-found message.
				var go = args.Length == 2 ? Host.FindActive(args[1]) : null;
				if (go == null)
				{
					Console.WriteLine(args.Length == 2 ? "Nothing active is named " + args[1] + "." : "Usage: click NAME");
					break;
				}
				Host.Click(go);
				Host.Step();
				break;
			case "wait":
				// Unparsable or negative seconds, as in "wait -1", print usage instead of running.
				if (args.Length == 2 && Number(args[1], out x) && x >= 0)
					Host.Run(x);
				else
					Console.WriteLine("Usage: wait SECONDS");
				break;
			case "drag":
				if (args.Length == 3 && Number(args[1], out x) && Number(args[2], out y))
					Drag(x, y);
				else
					Console.WriteLine("Usage: drag DX DY");
				break;
			case "show":
				// Write, not WriteLine, because Show already ends every line with a newline.
				Console.Write(Show());
				break;
			case "quit":
				// Returning skips the flush after the loop, so anything held is flushed here.
				output.Done();
				return;
			default:
				Console.WriteLine("Unknown command. " + Usage);
				break;
			}
		}
		output.Done();
	}

	/// <summary>
	/// The invariant culture means "0.5" parses with a dot on any locale. NumberStyles.Float also
	/// accepts signs and exponents such as "1e2".
	/// </summary>
	static bool Number(string text, out float value)
	{
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	// Mouse pressed at the screen centre, moved by (dx, dy) over five frames, released.
	static void Drag(float dx, float dy)
	{
		var centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		Host.SetMouse(centre, true);
		Host.Step();
		for (int i = 1; i <= 5; i++)
		{
			// Each step moves a fifth of the way. For "drag 100 0" the mouse goes to +20, +40,
			// +60, +80 and +100 px from the centre.
			Host.SetMouse(centre + new Vector3(dx, dy, 0) * (i / 5f), true);
			Host.Step();
		}
		// Released at the full offset, where the last move already left it, so the release frame
		// adds no movement.
		Host.SetMouse(centre + new Vector3(dx, dy, 0), false);
		Host.Step();
	}

	// The screen in text: active panels, visible texts, the code digits and the game's state.
	public static string Show()
	{
		StringBuilder panels = new StringBuilder(), texts = new StringBuilder(), buttons = new StringBuilder();
		// Roots that compare equal to null, such as destroyed objects, are skipped.
		foreach (var root in SceneBuilder.Roots)
			if (root != null)
				Walk(root.transform, panels, texts, buttons);
		var sb = new StringBuilder();
		sb.AppendLine("Panels:" + panels);
		sb.Append(texts);
		sb.AppendLine("Buttons:" + buttons);
		var fade = Singleton<GUIGroup>.Instance.FadeSprite;
		if (fade.gameObject.activeInHierarchy)
			sb.AppendLine("Fade: " + fade.color);
		var code = "";
		// Digits are joined in list order: digits 1, 0, 2, 5 give "1025".
		foreach (var number in GameController.Instance.Stage.Elevator.Controller.Numbers)
			code += number.GetNumber();
		var bgm = GameManager.Sound.BGMPlayer;
		sb.AppendLine("Code: " + code + "  Status: " + GameController.Instance.Status
			+ "  Stage: " + StageController.Instance.CurrentStage + "  Coins: " + PlayerDatas.Instance.Coin
			+ "  BGM: " + (bgm.isPlaying && bgm.clip != null ? bgm.clip.name : "none")
			+ "  View: " + GameController.Instance.Stage._camera.transform.localRotation.eulerAngles);
		return sb.ToString();
	}

	static void Walk(Transform t, StringBuilder panels, StringBuilder texts, StringBuilder buttons)
	{
		// activeInHierarchy is false under any inactive parent, so one inactive object hides its
		// whole subtree from the listing.
		if (!t.gameObject.activeInHierarchy)
			return;
		var panel = t.GetComponent<Panel>();
		if (panel != null)
			panels.Append(" " + t.name + " (" + panel.Status + ")");
		var text = t.GetComponent<tk2dTextMesh>();
		if (text != null && !string.IsNullOrEmpty(text.text))
			texts.AppendLine("  " + t.name + ": " + text.text.Replace("\n", "\n    "));
		var renderer = t.GetComponent<Renderer>();
		var picture = renderer != null && renderer.material != null ? renderer.material.mainTexture : null;
		if (picture != null)
			texts.AppendLine("  " + t.name + ": [picture " + picture.name + " " + picture.width + "x" + picture.height + "]");
		if (t.GetComponent<Button>() != null)
			buttons.Append(" " + t.name);
		foreach (Transform child in t)
			Walk(child, panels, texts, buttons);
	}
}

// Console output that folds a run of the same sound (e.g. the typewriter's) into one line.
sealed class Output : TextWriter
{
	/// <summary>
	/// The console writer taken at construction; all output finally goes here.
	/// </summary>
	readonly TextWriter o = Console.Out;
	/// <summary>
	/// The held sound line, or null when nothing is held.
	/// </summary>
	string pending;
	int count;

	public override Encoding Encoding { get { return o.Encoding; } }

	public override void Write(char value)
	{
		// Flushes the held line first so it keeps its place before the new text.
		Done();
		o.Write(value);
	}

	public override void Write(string value)
	{
		Done();
		o.Write(value);
	}

	public override void WriteLine(string value)
	{
		// An equal line only raises the count. Three equal "Sound: " lines in a row print once
		// with " (x3)".
		if (value != null && value == pending)
		{
			count++;
			return;
		}
		Done();
		// Only lines starting "Sound: " are held; any other line flushes and prints at once.
		if (value != null && value.StartsWith("Sound: "))
		{
			pending = value;
			count = 1;
		}
		else
			o.WriteLine(value);
	}

	/// <summary>
	/// Prints the held line, adding "(xN)" only when N is above 1, then clears it. It does nothing
	/// when nothing is held.
	/// </summary>
	public void Done()
	{
		if (pending != null)
			o.WriteLine(count > 1 ? pending + " (x" + count + ")" : pending);
		pending = null;
	}
}
