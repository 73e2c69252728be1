/*
 * Drives the game from standard input: it registers the scenes, loads Splash, steps once, then
 * reads one command per line until input ends or PlayerLoop.quit is set. Each command is followed
 * by one PlayerLoop.Step, so its effects show before the next line is read. Show prints the
 * visible state of active objects.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host: registers the scenes, loads Splash and turns typed lines into taps, keys and time.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Application.LoadLevel("Splash");
		PlayerLoop.Step();
		string line;
		while (!PlayerLoop.quit && (line = Console.ReadLine()) != null)
		{
			// The limit of 2 keeps the rest of the line whole, so "tap Play Button" taps "Play
			// Button".
			string[] words = line.Trim().Split(' ', 2);
			// With no argument this is "", so a bare "wait" fails to parse and prints the command
			// list.
			string argument = words.Length > 1 ? words[1].Trim() : "";
			if (words[0] == "tap")
			{
				if (GameObject.Find(argument) is GameObject target) UICamera.Tap(target);
				else Console.WriteLine("no active object named " + argument);
			}
			else if (words[0] == "escape")
				Input.Press(KeyCode.Escape);
			else if (words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
				PlayerLoop.Run(seconds);
			else if (words[0] == "show")
				Show();
			else
				Console.WriteLine("commands: tap NAME (an active object), escape, wait SECONDS, show");
			PlayerLoop.Step();
		}
	}

	/// <summary>Each active object with its label's text, its sprite, its camera, its tween and a disabled button.</summary>
	static void Show()
	{
		foreach (GameObject go in PlayerLoop.Objects)
		{
			if (!go.activeInHierarchy) continue;
			// Newlines become " / " so each object prints on a single line.
			string shown = go.GetComponent<UILabel>() is UILabel label && label.enabled ? " \"" + label.text.Replace("\n", " / ") + "\"" : "";
			if (go.GetComponent<UISprite>() is UISprite sprite) shown += " [" + sprite.spriteName + "]";
			if (go.GetComponent<Camera>() is Camera camera) shown += " " + camera.rect + " size " + camera.orthographicSize;
			if (go.GetComponent<UITweener>() is UITweener tween) shown += " tween " + tween.tweenFactor;
			if (go.GetComponent<UIButton>() is UIButton button && !button.isEnabled) shown += " (disabled)";
			// Objects with none of these parts print nothing.
			if (shown != "") Console.WriteLine(go.name + ":" + shown);
		}
	}
}
