using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh game: a new data folder, the engine emptied, and the game's statics
// back at their first values, then plays it through the host's scenes and commands.
public abstract class GameTest
{
	static readonly Dictionary<FieldInfo, object> firstStatics = Statics().ToDictionary(f => f, f => Copy(f.GetValue(null)));
	protected readonly StringWriter output = new StringWriter();
	readonly Commands commands;
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "festival-test-" + Guid.NewGuid());

	protected GameTest()
	{
		Restart();
		Scenes.Register();
		commands = new Commands(output);
	}

	// A new run of the game on the same data folder.
	protected void Restart()
	{
		Engine.Reset();
		foreach (var s in firstStatics)
			s.Key.SetValue(null, Copy(s.Value));
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
	}

	static IEnumerable<FieldInfo> Statics() =>
		typeof(FestivalManager).Assembly.GetTypes().Concat(new[] { typeof(BE.MobileRTSCam) })
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly);

	static object Copy(object v) => v is Array a ? a.Clone() : v;

	// Runs the commands and returns what they printed.
	protected string Run(params string[] lines)
	{
		output.GetStringBuilder().Clear();
		foreach (string line in lines)
			commands.Run(line);
		return output.ToString();
	}

	// The Town scene of a returning player who has done the tutorial (as SaveManager leaves it).
	protected void Town(int seed = 1)
	{
		SceneManager.LoadSceneNow("Town");
		GameObject.Find("Tutorial").SetActive(false);
		Run("seed " + seed, "wait 0.1");
	}

	protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	protected static FestivalManager Fest => FestivalManager.mThisManager;
}
