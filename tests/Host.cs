using System;
using System.IO;
using CoreSystem;
using UnityEngine;
using UnityEngine.UI;

/** Plays the scenes as the example does, with fresh save data, options and read log each play. */
static class Host
{
	static Host() { Scenes.Register(); }

	public static void Play(string scene)
	{
		GameDataSaveSet.Instance = null;
		OptionSaveSet.Save = new OptionSaveSet();
		SystemDataSet.Save = new SystemDataSet();
		Player.Play(scene);
	}

	public static void Run(float seconds) { Player.Run(seconds); }

	public static void Key(KeyCode key)
	{
		Input.SetKey(key, true);
		Player.Frame();
		Input.SetKey(key, false);
	}

	public static void Click(string path)
	{
		GameObject.Find(path).GetComponent<Button>().onClick.Invoke();
		Player.Frame();
	}

	public static T Get<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }

	/** What the action writes to the log. */
	public static string Log(Action action)
	{
		var previous = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(previous); }
		return log.ToString();
	}
}
