using System;
using System.Reflection;
using BeautifulTransitions._Demo.Transitions.Scripts;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The scenes, built in code as the Unity scenes would hold them. Helpers below; the Town scene in
// TownScene.cs (world) and TownUI.cs (canvas).
public static partial class Scenes
{
	public static void Register()
	{
		SceneManager.RegisterScene("Start", Start);
		SceneManager.RegisterScene("Menu", Menu);
		SceneManager.RegisterScene("Town", Town);
	}

	public static void Start() => G("StartScene").A<StartScene>();

	public static void Menu()
	{
		MainMenu m = G("MainMenu").A<MainMenu>();
		m.transitionScript = G("transitionScript").A<ScreenCameraController>();
		Btn(G("Canvas").transform, "LoadGame", m.LoadGame);
	}

	// An object at local (x, y, z) under p.
	static GameObject G(string n, Transform p = null, float x = 0, float z = 0, bool on = true, float y = 0)
	{
		GameObject g = new GameObject(n);
		g.transform.SetParent(p, false);
		g.transform.localPosition = new Vector3(x, y, z);
		g.SetActive(on);
		return g;
	}

	static T A<T>(this GameObject g) where T : Component => g.AddComponent<T>();

	static T[] Arr<T>(int n, Func<int, T> f)
	{
		T[] r = new T[n];
		for (int i = 0; i < n; i++)
			r[i] = f(i);
		return r;
	}

	// Sets a field by name, public or serialized private, as the scene file would.
	static void F(object o, string f, object v) => o.GetType().GetField(f, (BindingFlags)52).SetValue(o, v);

	static BoxCollider Box(GameObject g, float x, float y, float z, float cy = 0)
	{
		BoxCollider b = g.A<BoxCollider>();
		b.size = new Vector3(x, y, z);
		b.center = new Vector3(0, cy, 0);
		return b;
	}

	static Material Mat(string n) => new Material { name = n };

	static Text Txt(Transform p, string n, string s = "", bool on = true)
	{
		Text t = G(n, p, on: on).A<Text>();
		t.text = s;
		return t;
	}

	static Image Img(Component c) => c.GetComponent<Image>();

	// A button whose click runs the given calls, as the scene's persistent listeners.
	static Button Btn(Transform p, string n, params UnityAction[] a)
	{
		GameObject g = G(n, p);
		g.A<Image>();
		Button b = g.A<Button>();
		foreach (UnityAction x in a)
			UnityEventTools.AddPersistentListener(b.onClick, x);
		return b;
	}

	static Button Btn(Transform p, string n, string label, params UnityAction[] a)
	{
		Button b = Btn(p, n, a);
		Txt(b.transform, "label", label);
		return b;
	}

	// A hidden popup with a message and a close button named after it.
	static GameObject Pop(Transform p, string n, string s = null)
	{
		GameObject g = G(n, p, on: false);
		if (s != null)
			Txt(g.transform, "text", s);
		Btn(g.transform, n + "Close", () => g.SetActive(false));
		return g;
	}

	static Slider Sld(Transform p, string n, float max, UnityAction<float> a = null)
	{
		Slider s = G(n, p).A<Slider>();
		s.maxValue = max;
		if (a != null)
			UnityEventTools.AddPersistentListener(s.onValueChanged, a);
		return s;
	}

	static InputField Inp(Transform p, string n, string s, UnityAction<string> a)
	{
		InputField f = G(n, p).A<InputField>();
		f.text = s;
		UnityEventTools.AddPersistentListener(f.onEndEdit, a);
		return f;
	}
}

// The time slot's event trigger: the pointer entering or leaving a slot during a drag.
public class SlotTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	public TimelineCoordinator timeCoord;

	public void OnPointerEnter(PointerEventData e) => timeCoord.EnterTimeSlot(gameObject);

	public void OnPointerExit(PointerEventData e) => timeCoord.ExitTimeSlot();
}
