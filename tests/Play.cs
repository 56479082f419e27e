using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes through the same commands a user types.</summary>
public static class Play
{
	static StringWriter output = new StringWriter();

	/// <summary>No objects or saved data left from another test, and the scenes registered as the
	/// program registers them.</summary>
	public static void Fresh()
	{
		foreach (GameObject go in Engine.Roots.ToArray()) UnityEngine.Object.Destroy(go);
		Engine.Run(Engine.Step);
		PlayerPrefs.DeleteAll();
		Scenes.Register();
		output = new StringWriter();
		Console.SetOut(output);
	}

	public static void Load(int scene)
	{
		SceneManager.LoadScene(scene);
		Engine.Run(Engine.Step);
	}

	/// <summary>The menu, then gameplay scene 2, 3 or 5 at the given level, as the menu loads it.</summary>
	public static void Level(int level, int scene = 2)
	{
		Load(1);
		PlayerPrefs.SetInt(MyGameConstants.currentLevel, level);
		Load(scene);
	}

	public static void Do(params string[] lines)
	{
		foreach (string line in lines) Host.Do(line);
	}

	public static GameObject Find(string name) { return Host.Find(name); }
	public static bool Active(string name) { return Find(name).activeInHierarchy; }
	public static string Text(string name) { return Find(name).GetComponent<Text>().text; }
	public static string Printed { get { return output.ToString(); } }
	public static int Coins { get { return MyStoreHandler.myStoreInstance.getTotalCoins(); } }
	public static int Scene { get { return SceneManager.GetActiveScene().buildIndex; } }
}
