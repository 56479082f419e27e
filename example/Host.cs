using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>The engine's host part: starts the game and follows a user's typed commands.</summary>
public static class Host
{
	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) Do(line);
	}

	/// <summary>Registers the scenes and plays from build index 0 (the splash) into the menu.</summary>
	public static void Start()
	{
		Scenes.Register();
		SceneManager.LoadScene(0);
		Engine.Run(3 * Engine.Step);
	}

	public static void Do(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		GameObject target = w.Length > 1 ? Find(w[1]) : null;
		// Physics reports a trigger only while its object is active and its collider enabled.
		bool armed = target != null && target.activeInHierarchy && (target.GetComponent<Collider>() == null || target.GetComponent<Collider>().enabled);
		switch (w[0])
		{
			case "wait":
				Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
				return;
			case "key":
				Engine.Run(Engine.Step, Enum.Parse<KeyCode>(w[1]));
				return;
			case "click" when target != null && w.Length > 2:
				object arg = w.Length > 3 ? Arg(w[3]) : null;
				if (w[2] == "PurchaseSuccessful") Console.WriteLine("Only the store answers a purchase.");
				else if (w[2] == "SetActive") target.SetActive((bool)arg);
				else if (w[2] == "value") target.GetComponent<Slider>().value = Convert.ToSingle(arg);
				else target.SendMessage(w[2], arg);
				break;
			case "enter" when armed && w.Length > 2 && Find(w[2]) != null:
				target.SendMessage("OnTriggerEnter", Find(w[2]).GetComponent<Collider>());
				break;
			case "exit" when armed && w.Length > 2 && Find(w[2]) != null:
				target.SendMessage("OnTriggerExit", Find(w[2]).GetComponent<Collider>());
				break;
			case "show" when target != null:
				Console.WriteLine(Describe(target));
				return;
			default:
				Console.WriteLine("Can't follow: " + line);
				return;
		}
		Engine.Run(Engine.Step);
	}

	/// <summary>The object at a name or a path of names (parent/child), an active one first.</summary>
	public static GameObject Find(string path)
	{
		List<GameObject> pool = Engine.Roots;
		GameObject found = null;
		foreach (string name in path.Split('/'))
		{
			found = Search(pool, name, true) ?? Search(pool, name, false);
			if (found == null) return null;
			pool = new List<GameObject>();
			for (int i = 0; i < found.transform.childCount; i++) pool.Add(found.transform.GetChild(i).gameObject);
		}
		return found;
	}

	static GameObject Search(List<GameObject> pool, string name, bool activeOnly)
	{
		foreach (GameObject go in pool.ToArray())
		{
			if (go.name == name && (!activeOnly || go.activeInHierarchy)) return go;
			var children = new List<GameObject>();
			for (int i = 0; i < go.transform.childCount; i++) children.Add(go.transform.GetChild(i).gameObject);
			GameObject found = Search(children, name, activeOnly);
			if (found != null) return found;
		}
		return null;
	}

	static object Arg(string word)
	{
		if (int.TryParse(word, out int i)) return i;
		if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
		if (bool.TryParse(word, out bool b)) return b;
		return (object)Find(word) ?? word;
	}

	public static string Describe(GameObject go)
	{
		string s = go.name + ": " + (go.activeInHierarchy ? "active" : go.activeSelf ? "inactive (hidden parent)" : "inactive");
		if (go.GetComponent<Text>() != null) s += ", text \"" + go.GetComponent<Text>().text + "\"";
		if (go.GetComponent<Image>() != null && go.GetComponent<Image>().sprite != null) s += ", sprite " + go.GetComponent<Image>().sprite.name;
		if (go.GetComponent<Slider>() != null) s += ", value " + go.GetComponent<Slider>().value;
		if (go.GetComponent<AudioSource>() != null) s += ", volume " + go.GetComponent<AudioSource>().volume;
		if (go.transform is RectTransform) s += ", localPosition " + go.transform.localPosition;
		Vector3 p = go.transform.position, r = go.transform.eulerAngles;
		if (p.x != 0 || p.y != 0 || p.z != 0 || r.x != 0 || r.y != 0 || r.z != 0) s += ", position " + p + ", rotation " + r;
		return s;
	}
}
