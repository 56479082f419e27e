/*
 * Drives the game from standard input: Main builds the scenes through Start, then reads one
 * command per line and hands it to Do until input ends. Do resolves object names with Find, which
 * walks Engine.Roots and each object's children. It then waits, presses a key, calls a method by
 * name, fakes a trigger enter or exit, or prints the object through Describe. A click, enter or
 * exit is followed by one engine frame so the object's scripts can respond.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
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
		while ((line = Console.ReadLine()) != null)
		{
			try { Do(line); }
			catch (Exception)
			{
				Console.WriteLine("Can't follow: " + line);
			}
		}
	}

	/// <summary>Registers the scenes and plays from build index 0 (the splash) into the menu.</summary>
	public static void Start()
	{
		Scenes.Register();
		SceneManager.LoadScene(0);
		// Three frames of 0.02 seconds: the end of the first frame builds the pending scene, and
		// the next two give its scripts their Start and first Updates.
		Engine.Run(3 * Engine.Step);
	}

	public static void Do(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		GameObject target = w.Length > 1 ? Find(w[1]) : null;
		GameObject other = w.Length > 2 ? Find(w[2]) : null;
		// Physics reports a trigger only while its object is active and its collider enabled.
		Collider trigger = target != null ? target.GetComponent<Collider>() : null;
		// A trigger fires only if the target is active in the hierarchy, its collider (if it has
		// one) is enabled, and a second object was named as the one entering or leaving.
		bool armed = target != null && target.activeInHierarchy && (trigger == null || trigger.enabled) && other != null;
		switch (w[0])
		{
			case "wait":
				// Seconds become whole frames: wait 1 runs round(1 / 0.02) = 50 frames, and wait
				// 0.001 still runs one.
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
			case "enter" when armed:
				target.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
				break;
			case "exit" when armed:
				target.SendMessage("OnTriggerExit", other.GetComponent<Collider>());
				break;
			case "show" when target != null:
				Console.WriteLine(Describe(target));
				return;
			default:
				Console.WriteLine("Can't follow: " + line);
				return;
		}
		// Only click, enter and exit reach this frame; wait and key have already run their frames,
		// and show changes nothing.
		Engine.Run(Engine.Step);
	}

	/// <summary>The object at a name or a path of names (parent/child): an active one first, then
	/// one hidden only by itself, then any.</summary>
	public static GameObject Find(string path)
	{
		List<GameObject> pool = Engine.Roots;
		GameObject found = null;
		foreach (string name in path.Split('/'))
		{
			// Each path part is tried in three passes, so an active match anywhere beats a hidden
			// one: RemoveAdsButton alone gives the main menu's button, not the one in the hidden
			// store.
			found = Search(pool, name, 0) ?? Search(pool, name, 1) ?? Search(pool, name, 2);
			if (found == null) return null;
			pool = Children(found);
		}
		return found;
	}

	static List<GameObject> Children(GameObject go)
	{
		var children = new List<GameObject>();
		for (int i = 0; i < go.transform.childCount; i++) children.Add(go.transform.GetChild(i).gameObject);
		return children;
	}

	static GameObject Search(List<GameObject> pool, string name, int hidden)
	{
		foreach (GameObject go in pool.ToArray())
		{
			Transform parent = go.transform.parent;
			// Pass 0 wants an object active in the hierarchy. Pass 1 also takes an inactive object
			// whose parent is active, or that has no parent. Pass 2 takes any object.
			bool shown = hidden == 0 ? go.activeInHierarchy : hidden == 2 || parent == null || parent.gameObject.activeInHierarchy;
			if (go.name == name && shown) return go;
			GameObject found = Search(Children(go), name, hidden);
			if (found != null) return found;
		}
		return null;
	}

	static object Arg(string word)
	{
		// Tried in this order, so "1" becomes an int, "0.5" a float, "true" a bool, a findable
		// name its object, and anything else stays a string.
		if (int.TryParse(word, out int i)) return i;
		if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
		if (bool.TryParse(word, out bool b)) return b;
		return (object)Find(word) ?? word;
	}

	/// <summary>Whether the object is active, where it is, and the plain values of its components.</summary>
	public static string Describe(GameObject go)
	{
		string s = go.name + ": " + (go.activeInHierarchy ? "active" : go.activeSelf ? "active, under a hidden parent" : "inactive");
		if (go.transform is RectTransform) s += ", localPosition " + go.transform.localPosition;
		Vector3 p = go.transform.position, r = go.transform.eulerAngles;
		if (p.x != 0 || p.y != 0 || p.z != 0 || r.x != 0 || r.y != 0 || r.z != 0) s += ", position " + p + ", rotation " + r;
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is Transform) continue;
			var values = new List<string>();
			if (c is Behaviour b && !b.enabled) values.Add("disabled");
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (Plain(f.FieldType)) values.Add(f.Name + "=" + Value(f.GetValue(c)));
			foreach (PropertyInfo pi in c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				if (Plain(pi.PropertyType)) values.Add(pi.Name + "=" + Value(pi.GetValue(c)));
			if (c is Animator a) foreach (var pair in a.bools) values.Add(pair.Key + "=" + pair.Value);
			s += "\n  " + c.GetType().Name + (values.Count > 0 ? " " + string.Join(", ", values) : "");
		}
		return s;
	}

	static bool Plain(Type t)
	{
		// && binds tighter than ||, so the GameObject exclusion only narrows the engine-object
		// case; a Text or Sprite field is still printed, by its name.
		return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(UnityEngine.Object).IsAssignableFrom(t) && t != typeof(GameObject);
	}

	static string Value(object v)
	{
		if (v == null) return "none";
		if (v is UnityEngine.Object o) return o ? o.name : "none";
		return v is string ? "\"" + v + "\"" : Convert.ToString(v, CultureInfo.InvariantCulture);
	}
}
