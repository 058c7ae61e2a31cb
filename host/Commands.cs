/*
 * Turns each typed line into one action on the loaded scene and writes any result or reason to the
 * given writer. Mouse, touch, press, type, slide and drop each run one frame of 1/30 s through
 * Frame; wait runs many frames; look, find and seed run none. Press, type, slide and drop first
 * find a control under the object named Canvas through Get. They act only when Usable accepts it,
 * and otherwise print why. An exception, such as a missing argument or a number that does not
 * parse, ends that command with an error line, and the next line still runs.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using BeautifulTransitions._Demo.Transitions.Scripts;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The typed commands; the game runs only in wait and the input commands.
public class Commands
{
	readonly TextWriter o;

	public Commands(TextWriter output)
	{
		o = output;
	}

	/// <summary>
	/// Numbers parse with the invariant culture, so 0.5 reads the same under any locale.
	/// </summary>
	static float N(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static void Frame() => Engine.RunFrame(1f / 30);

	static void Mouse(string[] a, bool held)
	{
		Input.SetMouse(new Vector3(N(a[1]), N(a[2]), 0), held);
		Frame();
	}

	public void Run(string line)
	{
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0)
			return;
		try
		{
			switch (a[0])
			{
				case "wait":
					// Seconds become frames at 30 per second: wait 0.5 runs 15 frames, and wait 0
					// runs none.
					for (int i = Mathf.RoundToInt(N(a[1]) * 30); i > 0; i--)
						Frame();
					break;
				case "click":
					// A click is a frame with the button held, then a frame with it released, at
					// the same point.
					Mouse(a, true);
					Mouse(a, false);
					break;
				case "mouse":
					// Any fourth word other than down releases the button.
					Mouse(a, a[3] == "down");
					break;
				case "touch":
					Input.SetTouches(new Touch { phase = Enum.Parse<TouchPhase>(a[1], true), position = new Vector2(N(a[2]), N(a[3])) });
					Frame();
					break;
				case "press":
					Button b = Get<Button>(a[1]);
					if (Usable(b, a[1]))
					{
						o.WriteLine("pressed " + a[1]);
						b.onClick.Invoke();
						Frame();
					}
					break;
				case "type":
					InputField f = Get<InputField>(a[1]);
					if (Usable(f, a[1]))
					{
						// Split dropped empty entries, so a run of spaces in the typed text
						// becomes a single space.
						f.text = string.Join(" ", a.Skip(2));
						f.onEndEdit.Invoke(f.text);
						Frame();
					}
					break;
				case "slide":
					Slider s = Get<Slider>(a[1]);
					if (Usable(s, a[1]))
					{
						s.value = N(a[2]);
						Frame();
					}
					break;
				case "drop":
					Drop(a[1]);
					break;
				case "look":
					GameObject c = GameObject.Find("Canvas");
					if (c)
						Look(c.transform, "");
					ScreenCameraController sw = UnityEngine.Object.FindObjectOfType<ScreenCameraController>();
					if (sw && sw.swiping)
						o.WriteLine("(swipe transition)");
					break;
				case "find":
					string n = string.Join(" ", a.Skip(1));
					// Matches the exact name, the name of an instantiated copy, or the tag.
					// Positions print with at most one decimal, so 12.34 shows as 12.3.
					foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
						if (t.name == n || t.name == n + "(Clone)" || t.CompareTag(n))
							o.WriteLine(t.name + " " + P(t.position));
					break;
				case "seed":
					UnityEngine.Random.InitState(int.Parse(a[1]));
					break;
				default:
					o.WriteLine("unknown command: " + a[0]);
					break;
			}
		}
		catch (Exception e)
		{
			o.WriteLine("error: " + e.Message);
		}
	}

	static string P(Vector3 v) => FormattableString.Invariant($"{v.x:0.#} {v.y:0.#} {v.z:0.#}");

	// A usable control is shown and interactable; otherwise say why.
	bool Usable(Selectable c, string n)
	{
		// Reasons are checked in order: missing, then inactive in the hierarchy, then not
		// interactable.
		string why = c == null ? "no " + n : !c.gameObject.activeInHierarchy ? n + " is hidden" : !c.interactable ? n + " is not interactable" : null;
		if (why != null)
			o.WriteLine(why);
		return why == null;
	}

	// The talent tile's drag ends over the slot; the pointer enters it only where it takes clicks.
	void Drop(string n)
	{
		// Inactive objects are not found, so the tile prefab under its inactive holder never
		// counts; only a spawned tile does.
		ItemDragHandler tile = UnityEngine.Object.FindObjectOfType<ItemDragHandler>();
		Image slot = Get<Image>(n);
		if (!tile || !slot)
		{
			o.WriteLine(tile ? "no " + n : "no tile is being dragged");
			return;
		}
		PointerEventData e = new PointerEventData(EventSystem.current);
		bool enter = slot.gameObject.activeInHierarchy && slot.raycastTarget;
		SlotTrigger trig = slot.GetComponent<SlotTrigger>();
		// The order is enter, end of drag, exit, so the slot counts as entered at the moment the
		// drag ends.
		if (enter && trig)
			trig.OnPointerEnter(e);
		o.WriteLine(enter ? "dropped on " + n : n + " takes no drop");
		tile.OnEndDrag(e);
		if (enter && trig)
			trig.OnPointerExit(e);
		Frame();
	}

	// Objects under the canvas, by name or by the end of their path (Window/Name); a shown and
	// usable one first, then a shown one, then a hidden one.
	static T Get<T>(string n) where T : Component
	{
		T best = null;
		int rank = 0;
		GameObject canvas = GameObject.Find("Canvas");
		foreach (Transform t in canvas ? Under(canvas.transform) : new Transform[0])
		{
			T c = t.GetComponent<T>();
			if (!c || !Match(t, n.Split('/')))
				continue;
			Selectable u = c as Selectable;
			// Rank 3 is shown and usable, or shown and not a Selectable; 2 is shown but not
			// interactable; 1 is hidden. Only a higher rank replaces, so among equals the first
			// match in depth-first order wins. Every window has its own UpdateTabSelected0, and
			// the one in the open window wins.
			int r = !t.gameObject.activeInHierarchy ? 1 : u && !u.interactable ? 2 : 3;
			if (r > rank)
			{
				best = c;
				rank = r;
			}
		}
		return best;
	}

	static bool Match(Transform t, string[] p)
	{
		// Example: Window/Name needs this object to be named Name and some ancestor, not only the
		// parent, to be named Window. Earlier parts must appear further up, in that order.
		if (t.name != p[^1])
			return false;
		for (int i = p.Length - 2; i >= 0 && t; i--)
			do t = t.parent; while (t && t.name != p[i]);
		return t;
	}

	static System.Collections.Generic.IEnumerable<Transform> Under(Transform t)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			Transform c = t.GetChild(i);
			yield return c;
			foreach (Transform d in Under(c))
				yield return d;
		}
	}

	void Look(Transform t, string indent)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			Transform c = t.GetChild(i);
			// An inactive object is skipped together with its whole subtree.
			if (!c.gameObject.activeSelf)
				continue;
			// A graphic turned off is not shown; its children still are.
			Graphic g = c.GetComponent<Graphic>();
			string s = indent + c.name;
			Text x = c.GetComponent<Text>();
			Slider sl = c.GetComponent<Slider>();
			InputField f = c.GetComponent<InputField>();
			Button b = c.GetComponent<Button>();
			if (x)
				s += ": " + x.text;
			if (sl)
				s += " = " + sl.value.ToString(CultureInfo.InvariantCulture);
			if (f)
				s += " [" + f.text + "]";
			if (b && !b.interactable)
				s += " (disabled)";
			if (!g || g.enabled)
				o.WriteLine(s);
			Look(c, indent + "  ");
		}
	}
}
