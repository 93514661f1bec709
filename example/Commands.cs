// The typed commands: each turns into the input a user would give, then one frame runs
// (wait runs its seconds of frames). show prints the active objects.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Occult.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.Video;
using Vuforia;

public static class Commands
{
	/// <summary>Runs one typed line; false when it asks to quit.</summary>
	public static bool Execute(string line)
	{
		// Empty entries are dropped, so runs of spaces collapse. An object name is always the
		// single word words[1] and cannot contain a space.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string arg = words.Length > 1 ? words[1] : null;
		// Cases that return skip the Host.Step below, and every case that breaks gets one frame
		// after its input.
		switch (words[0])
		{
			case "quit":
				return false;
			case "wait":
				Host.Run(Number(arg));
				return true;
			case "show":
				Show(arg);
				return true;
			case "click":
				Click(arg);
				break;
			case "type":
				// The typed text is every word after the field's name, joined by single spaces:
				// "type Email a  b" sets "a b".
				Find<TMP_InputField>(arg, f => f.text = string.Join(" ", words.Skip(2)));
				break;
			case "tap":
				// The optional count picks the Nth match and defaults to 1.
				Tap(arg, words.Length > 2 ? int.Parse(words[2]) : 1);
				break;
			// Only "key escape" matches; any other key falls through to the unknown-command
			// message.
			case "key" when arg == "escape":
				Input.ReleaseKey(KeyCode.Escape);
				break;
			case "drag":
				Drag(Number(arg), Number(words[2]));
				break;
			case "page":
				Find<HorizontalScrollSnap>(arg, s => s.GoToScreen(int.Parse(words[2])));
				break;
			case "select":
				Find<MultiSelectDropdown>(arg, d => d.ToggleOption(int.Parse(words[2])));
				break;
			case "marker":
				if (arg == "none") VuMarkManager.See();
				else VuMarkManager.See(int.Parse(arg));
				break;
			case "video" when arg == "end":
				VideoPlayer.EndAll();
				break;
			default:
				Host.Out.WriteLine("unknown command: " + line);
				return true;
		}
		// A target that was not found still costs this frame.
		Host.Step();
		return true;
	}

	/// <summary>
	/// Invariant culture makes "1.5" parse the same under every machine locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Find<T>(string name, Action<T> act) where T : Component
	{
		// GameObject.Find only sees active objects, so an inactive target logs the same message as
		// a missing one and act is never called.
		GameObject go = GameObject.Find(name ?? "");
		T target = go == null ? null : go.GetComponent<T>();
		if (target == null) Debug.Log("no active " + typeof(T).Name + " named " + name);
		else Guard(() => act(target));
	}

	static void Guard(Action act)
	{
		// Exceptions from a listener go to Host.LogException instead of escaping, so the command
		// loop keeps reading lines.
		try { act(); }
		catch (Exception e) { Host.LogException(e, null, "a listener"); }
	}

	/// <summary>A button runs its listeners when interactable; a toggle turns on (in a group) or flips.</summary>
	static void Click(string name)
	{
		GameObject go = GameObject.Find(name ?? "");
		Selectable s = go == null ? null : go.GetComponent<Selectable>();
		// The checks run in order, and a Selectable that is neither Button nor Toggle passes them
		// all with nothing happening. A grouped toggle is always set on, so clicking one that is
		// already on changes nothing.
		if (s == null) Debug.Log("no active button or toggle named " + name);
		else if (!s.interactable) Debug.Log(name + " is not interactable");
		else if (CoveredBy(go) is GameObject cover) Debug.Log(name + " is covered by " + cover.name);
		else if (s is Button b) Guard(() => b.onClick.Invoke());
		else if (s is Toggle t) Guard(() => t.isOn = t.group != null || !t.isOn);
	}

	/// <summary>A covering panel drawn later (above) that takes the click while its image is a raycast target.</summary>
	static GameObject CoveredBy(GameObject target)
	{
		List<GameObject> order = new List<GameObject>();
		foreach (GameObject root in Host.Objects().Where(g => g.transform.parent == null)) Walk(root.transform, order);
		// Objects after the target in this pre-order list are drawn above it. If the target is not
		// in the list, IndexOf gives -1 and the whole list is searched.
		return order.Skip(order.IndexOf(target) + 1).FirstOrDefault(g => Scenes.Covering.Contains(g) && g.activeInHierarchy && g.GetComponent<Image>().raycastTarget);
	}

	static void Walk(Transform t, List<GameObject> order)
	{
		order.Add(t.gameObject);
		foreach (Transform child in t) Walk(child, order);
	}

	/// <summary>A touch on the Nth active object of that name: its scripts' OnMouseDown.</summary>
	static void Tap(string name, int n)
	{
		// With n = 2 the first match is skipped and the second taken; an n past the number of
		// matches yields null.
		GameObject go = Host.Objects().Where(g => g.name == name && g.activeInHierarchy).Skip(n - 1).FirstOrDefault();
		if (go == null) Debug.Log("no active object named " + name);
		else Host.Send(go, "OnMouseDown");
	}

	/// <summary>A press at the screen's centre, a move by (dx, dy), and the release: three frames.</summary>
	static void Drag(float dx, float dy)
	{
		// Integer division: a screen 1025 pixels wide gives x = 512.
		Vector3 from = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		Input.Pointer(from, true);
		Host.Step();
		Input.Pointer(from + new Vector3(dx, dy, 0), true);
		Host.Step();
		// The release frame is the Host.Step that Execute runs after Drag returns.
		Input.Pointer(from + new Vector3(dx, dy, 0), false);
	}

	static void Show(string name)
	{
		if (name == null)
		{
			Host.Out.WriteLine("scene " + Host.ActiveScene + ", t=" + Time.time.ToString("F2", CultureInfo.InvariantCulture) + "s");
			// Only roots with activeSelf are printed, and Print also skips inactive children.
			foreach (GameObject root in Host.Objects().Where(g => g.transform.parent == null && g.activeSelf)) Print(root.transform, 0);
			return;
		}
		GameObject go = GameObject.Find(name);
		if (go == null) Host.Out.WriteLine("no active object named " + name);
		else Print(go.transform, 0);
	}

	static void Print(Transform t, int depth)
	{
		string line = new string(' ', depth * 2) + t.name + Describe(t);
		Host.Out.WriteLine(line);
		foreach (Transform child in t)
			if (child.gameObject.activeSelf) Print(child, depth + 1);
	}

	static string Describe(Transform t)
	{
		string d = "";
		if (t.localPosition != Vector3.zero) d += " @" + t.localPosition;
		if (t.localRotation != Quaternion.identity) d += " rot" + t.localEulerAngles;
		foreach (Component c in t.gameObject.GetComponents<Component>())
		{
			if (c is Behaviour b && !b.enabled) d += " [" + c.GetType().Name + " off]";
			// An image is listed only when it has a sprite or a tint other than white.
			if (c is Image image && (image.sprite != null || image.color != Color.white))
				d += " [image " + (image.sprite == null ? "" : image.sprite.name + " ") + image.color + "]";
			if (c is Renderer r && r.material != null) d += " [material " + r.material.name + "]";
			if (c is Animator a && a.playing != null) d += " [animator " + a.playing + "]";
			if (c is Selectable s && !s.interactable) d += " [not interactable]";
			if (c is Toggle toggle) d += toggle.isOn ? " [on]" : " [off]";
			// Any component with a public field named text of type string has its value shown,
			// quoted and shortened.
			FieldInfo text = c.GetType().GetField("text");
			if (text != null && text.FieldType == typeof(string)) d += " \"" + Short((string)text.GetValue(c)) + "\"";
		}
		return d;
	}

	static string Short(string s)
	{
		// Null becomes empty, and only the first line after trimming is kept; a 100-character line
		// is cut to its first 70 characters plus an ellipsis.
		s = (s ?? "").Trim().Split('\n')[0];
		return s.Length > 70 ? s.Substring(0, 70) + "…" : s;
	}
}
