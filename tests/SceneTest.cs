using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test opens a scene as the example builds it, from an empty engine, empty prefs and no ads,
/// and runs one frame so that its scripts have started.
/// </summary>
public abstract class SceneTest {
	protected readonly StringWriter output = new StringWriter();

	protected SceneTest () {
		Engine.Reset();
		AdsScript.OnScreen.Clear();
		AudioListener.volume = 1;
		MainMenu.isLevelSelection = MainMenu.isMainMenu = false;
		Engine.SceneLoader = Play.Build;
		Console.SetOut(output);
	}

	protected static void Open (string scene) {
		SceneManager.LoadScene(scene);
		Engine.Run(Engine.Step);
	}

	protected static GameObject Find (string name) => GameObject.Find(name);

	protected static bool On (string name) => GameObject.Find(name) != null;

	protected static bool[] Row (string name, int count) => Enumerable.Range(0, count).Select(i => On(name + i)).ToArray();
}
