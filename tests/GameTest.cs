using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is global state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the example host anew and reads what it prints.</summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(log);
		Host.Boot();
	}

	public void Dispose() => Console.SetOut(console);

	/// <summary>Everything printed since the start.</summary>
	protected string Log => log.ToString();

	/// <summary>Runs host commands and returns what they printed.</summary>
	protected string Play(params string[] commands)
	{
		int from = log.GetStringBuilder().Length;
		foreach (string command in commands) Host.Run(command);
		return Log.Substring(from);
	}

	protected static T[] All<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>();
	protected static ZombieHealth Zombie(string name) => All<ZombieHealth>().Last(z => z.gameObject.name == name + "(Clone)");
	protected static string HealthText(ZombieHealth z) => Host.HealthLabel(z).text;
	protected static string Ammo(int gun) => GameScene.AmmoText[gun].text;
	protected static string HeroHealth => GameScene.HealthText.text;
	protected static Vector3 HeroAt => GameScene.Hero.transform.position;
}
