using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>A button as the host lays it out: named after the handler it calls on its target.</summary>
public class HostButton : MonoBehaviour
{
	public MonoBehaviour target;
	public string handler;
	public string release;
}

/// <summary>Marks a static method that lays out the scene of that name.</summary>
[AttributeUsage(AttributeTargets.Method)]
public sealed class SceneAttribute : Attribute
{
	public readonly string Name;
	public SceneAttribute(string name) { Name = name; }
}

/// <summary>
/// The host: does the Unity player's part. It registers a builder for each scene, loads the first
/// scene and runs the typed commands, printing what the screen would show.
/// </summary>
public static class Host
{
	public static bool Quit { get { return Engine.QuitRequested; } }

	/// <summary>A fresh start: the save in prefsFile, fresh ProjectDataControl values, every scene builder.</summary>
	public static void Reset(string prefsFile, int? seed = null)
	{
		Engine.Reset(prefsFile);
		FB.Reset();
		if (seed.HasValue) UnityEngine.Random.seed = seed.Value;
		foreach (var type in typeof(ProjectDataControl).Assembly.GetTypes())
			if (type.TypeInitializer != null && !type.IsGenericTypeDefinition) type.TypeInitializer.Invoke(null, null);
		foreach (var method in typeof(Host).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
			foreach (var scene in method.GetCustomAttributes<SceneAttribute>())
			{
				var build = (Action)Delegate.CreateDelegate(typeof(Action), method);
				Engine.Register(scene.Name, build);
			}
	}

	/// <summary>Loads the first scene, as the Unity player does, and shows its first frame.</summary>
	public static void Start()
	{
		Engine.LoadLevel("1_title");
		Engine.Step();
	}

	public static void Execute(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try
		{
			switch (w[0])
			{
				case "click": Click(w[1], true, true); break;
				case "press": Click(w[1], true, false); break;
				case "release": Click(w[1], false, true); break;
				case "stick":
					foreach (var j in UnityEngine.Object.FindObjectsOfType<UIJoystick>().Where(j => j.name == "joystick" + w[1].ToUpperInvariant()))
						j.position = new Vector2(Number(w[2]), Number(w[3]));
					Frame();
					break;
				case "key": Input.SetKey(KeyCode.Escape, w[2] == "down"); Frame(); break;
				case "drag": Touches(new Touch { position = new Vector2(640, 360), deltaPosition = new Vector2(Number(w[1]), Number(w[2])), phase = TouchPhase.Moved }); break;
				case "pinch":
					float d = Mathf.Max(Number(w[1]), -199f) / 2; // the fingers stop short of passing each other
					Touches(new Touch { position = new Vector2(540 - d, 360), deltaPosition = new Vector2(-d, 0), phase = TouchPhase.Moved },
						new Touch { fingerId = 1, position = new Vector2(740 + d, 360), deltaPosition = new Vector2(d, 0), phase = TouchPhase.Moved });
					break;
				case "type":
					var field = Visible<UILabel>().FirstOrDefault(l => l.name == w[1]);
					if (field == null) Engine.Out.WriteLine("no text field " + w[1]);
					else field.text = line.Trim().Substring(line.Trim().IndexOf(w[1]) + w[1].Length).Trim();
					break;
				case "fbuser": FB.SetUser(w[1]); break;
				case "wait": Engine.Run(Number(w[1])); break;
				case "show": Show(); break;
				default: Engine.Out.WriteLine("unknown command: " + w[0]); break;
			}
		}
		catch (IndexOutOfRangeException) { Engine.Out.WriteLine("missing argument: " + line.Trim()); }
		catch (FormatException) { Engine.Out.WriteLine("not a number: " + line.Trim()); }
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Touches(params Touch[] touches)
	{
		Input.SetTouches(touches);
		Frame();
		Input.SetTouches();
	}

	static System.Collections.Generic.IEnumerable<T> Visible<T>() where T : Component
	{
		return UnityEngine.Object.FindObjectsOfType<T>().Where(c => c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled));
	}

	/// <summary>Presses (and releases) the visible, enabled button of that name.</summary>
	static void Click(string name, bool down, bool up)
	{
		var button = Visible<HostButton>().FirstOrDefault(b => b.name == name);
		if (button == null) { Engine.Out.WriteLine("no button " + name + " on screen"); return; }
		var ui = button.GetComponent<UIButton>();
		if (ui != null && !ui.isEnabled) { Engine.Out.WriteLine("button " + name + " is disabled"); return; }
		// A toggle flips on its click before it notifies its handler, as NGUI's UIToggle does.
		if (down && button.GetComponent<UIToggle>() is UIToggle toggle) toggle.value = !toggle.value;
		if (down) Engine.Call(button.target, button.handler);
		if (up && button.release != null) Engine.Call(button.target, button.release);
		Frame();
	}

	/// <summary>One frame; where it loaded a scene, also the new scene's first frame, as the screen shows it.</summary>
	static void Frame()
	{
		int loads = Engine.Loads;
		Engine.Step();
		if (Engine.Loads != loads) Engine.Step();
	}

	/// <summary>The scene's name, then what is visible: labels, buttons, sliders, toggles and GUI text.</summary>
	public static void Show()
	{
		var o = Engine.Out;
		o.WriteLine("scene " + Application.loadedLevelName);
		foreach (var l in Visible<UILabel>()) o.WriteLine("  label " + l.name + ": " + l.text.Replace("\n", "\\n"));
		foreach (var b in Visible<HostButton>())
			o.WriteLine("  button " + b.name + (b.GetComponent<UIButton>() is UIButton u && !u.isEnabled ? " (disabled)" : ""));
		foreach (var s in Visible<UISlider>()) o.WriteLine("  slider " + s.name + ": " + s.value.ToString("0.00", CultureInfo.InvariantCulture));
		foreach (var t in Visible<UIToggle>()) o.WriteLine("  toggle " + t.name + ": " + (t.value ? "on" : "off"));
		foreach (var g in Engine.GuiText) o.WriteLine("  gui: " + g);
	}
}
