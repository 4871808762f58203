using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test gets a fresh engine and its own prefs file, and starts the game as the player does.</summary>
public abstract class PlayerTest : IDisposable
{
	protected readonly List<string> log = new List<string>();
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	protected PlayerTest()
	{
		Host.Reset();
		UnityEngine.Random.Seed(1);
		PlayerPrefs.Use(prefs);
		Debug.output = s => log.Add(s);
		EasyStoreKit.Reset();
		GoogleBilling.Reset();
		Scenes.RegisterAll();
	}

	/// <summary>A launch of the app: a fresh process on the same prefs file.</summary>
	protected void Launch()
	{
		Host.Reset();
		PlayerPrefs.Use(prefs);
		Scenes.RegisterAll();
		Host.LoadScene(Scenes.Startup);
		Host.Frame();
	}

	protected void Load(string scene) { Host.LoadScene(scene); Host.Frame(); }
	protected static void Wait(float seconds) { Host.Run(seconds); }
	protected static void Tap(string name) { Assert.True(Device.Tap(name), "no tappable " + name); }
	protected static string Scene { get { return Host.loadedLevel; } }
	protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	public void Dispose() { File.Delete(prefs); }
}
