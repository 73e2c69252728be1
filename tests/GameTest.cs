/*
 * Base class for the xunit tests. Each test gets a fresh copy of the game's shared statics, as
 * they were when this class was first used, and then drives the player loop one step at a time
 * through helpers that load a scene, tap an object, press Escape, watch a sprite or capture the
 * console. Tests run one at a time because they all share those statics and PlayerLoop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new game, with the shared statics as they are at launch, and plays the
/// program's own scenes.
/// </summary>
public abstract class GameTest
{
	// The shared statics as the game launched, copied back before each test.
	static readonly Dictionary<FieldInfo, object> launch = new[] { typeof(PlayerStats), typeof(GeneratorScript), typeof(BackButtonMenu), typeof(MusicButtonController), typeof(Unibiller) }
		.SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(field => !field.IsInitOnly).ToDictionary(field => field, field => field.GetValue(null));

	protected GameTest()
	{
		foreach (var (field, value) in launch)
			field.SetValue(null, value is IDictionary ? Activator.CreateInstance(field.FieldType, value) : value is Array array ? array.Clone() : value);
		PlayerLoop.quit = false;
		Scenes.Register();
	}

	protected static void Load(string scene = "MainScene")
	{
		Application.LoadLevel(scene);
		// The step after loading runs each new script's Start.
		PlayerLoop.Step();
	}

	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static T Get<T>(string name) => Find(name).GetComponent<T>();
	protected static string Text(string name) => Get<UILabel>(name).text;
	protected static string Translation(string key) => TranslationManager.Instance.GetTranslation(key);

	protected static void Tap(string name, int times = 1)
	{
		for (int i = 0; i < times; i++) UICamera.Tap(Find(name));
		PlayerLoop.Step();
	}

	protected static void Escape()
	{
		Input.Press(KeyCode.Escape);
		PlayerLoop.Step();
	}

	protected static HashSet<string> SpritesSeen(UISprite sprite, float seconds)
	{
		var seen = new HashSet<string>();
		// Steps for as long as the given seconds of game time and records the sprite name after
		// each step, so a frame that is skipped over still counts.
		for (float t = 0; t < seconds; t += Time.deltaTime)
		{
			PlayerLoop.Step();
			seen.Add(sprite.spriteName);
		}
		return seen;
	}

	protected static string Logged(Action action)
	{
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}
}
