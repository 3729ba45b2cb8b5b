using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The player's typed commands. Each command but `wait` is followed by one frame, so what it starts
/// (a scene load, a message) happens before the next command.
/// </summary>
public static class Commands
{
	public const string Help = "commands: look | car | click NAME [ARG] | key Escape | wait SECONDS | drive NAME | press NAME [ARG] | release NAME | tilt X | crash | prefs | quit";

	/// <summary>Starts the game as the Unity player does: every scene registered, then `init`.</summary>
	public static void Start(Market market)
	{
		Engine.Reset();
		Scenes.RegisterAll(market);
		Engine.LoadScene(Constants.INIT_SCENE);
		Engine.Wait(2 * Engine.FrameTime);
	}

	/// <summary>Runs one command line; false when the game should end.</summary>
	public static bool Run(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string arg = words.Length > 1 ? words[1] : null;
		string arg2 = words.Length > 2 ? words[2] : null;
		switch (words[0])
		{
			case "quit": return false;
			case "look": Engine.Print(Look()); return true;
			case "car": Engine.Print(Car()); return true;
			case "prefs":
				Engine.Print(string.Join("\n", PlayerPrefs.All.Select(p => "  " + p.Key + " = " + p.Value)));
				return true;
			case "wait":
				float? seconds = arg == null ? 1 : Number(arg);
				if (seconds != null) Engine.Wait(seconds.Value);
				return !Engine.QuitRequested;
			case "key":
				KeyCode key;
				if (!Enum.TryParse(arg, out key)) { Engine.Print("no key " + arg); return true; }
				Engine.TapKey(key);
				Engine.Step();
				break;
			case "click": Click(arg, arg2); break;
			case "press": Hold(arg, true, arg2); break;
			case "release": Hold(arg, false, arg2); break;
			case "tilt":
				float? x = Number(arg);
				if (x == null) return true;
				Input.acceleration = new Vector3(x.Value, 0, 0);
				break;
			case "drive": Drive(arg); break;
			case "crash": Crash(); break;
			default: Engine.Print(Help); return true;
		}
		int loads = Engine.SceneLoads;
		Engine.Step();
		// A scene loaded at the end of that frame gets its first frame (Start) before the next command.
		if (Engine.SceneLoads != loads) Engine.Step();
		return !Engine.QuitRequested;
	}

	static GameObject FindActive(string name)
	{
		return Engine.Roots.SelectMany(r => r.GetComponentsInChildren<Transform>()).Select(t => t.gameObject)
			.FirstOrDefault(g => g.name == name);
	}

	static void Click(string name, string arg)
	{
		GameObject go = FindActive(name ?? "");
		Button button = go ? go.GetComponent<Button>() : null;
		Toggle toggle = go ? go.GetComponent<Toggle>() : null;
		if (toggle && toggle.interactable) { toggle.isOn = !toggle.isOn; return; }
		if (!button) { Engine.Print("no button " + name + " on screen"); return; }
		if (!button.interactable) { Engine.Print(name + " is not interactable"); return; }
		Action<int> withValue;
		if (Editor.ValueClicks.TryGetValue(button, out withValue))
		{
			int value;
			if (arg == null) Engine.Print(name + " needs a value: click " + name + " ARG");
			else if (!int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out value)) Engine.Print(Help);
			else Call(() => withValue(value));
		}
		else button.onClick.Invoke();
	}

	static void Hold(string name, bool down, string arg)
	{
		GameObject go = FindActive(name ?? "");
		Action<bool, float> handler;
		if (!go || !Editor.Holds.TryGetValue(go, out handler)) { Engine.Print("no control " + name + " on screen"); return; }
		float? value = arg == null ? 0 : Number(arg);
		if (value != null) Call(() => handler(down, value.Value));
	}

	/// <summary>A typed number; one that is not prints the usage line, as an unknown command does.</summary>
	static float? Number(string text)
	{
		float value;
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) return value;
		Engine.Print(Help);
		return null;
	}

	/// <summary>A handler called as the player's event system calls it: its exception is logged and the game goes on.</summary>
	static void Call(UnityAction handler)
	{
		UnityEvent e = new UnityEvent();
		e.AddListener(handler);
		e.Invoke();
	}

	/// <summary>The car the camera follows.</summary>
	public static Transform DrivenCar()
	{
		EVP.VehicleCameraController cam = UnityEngine.Object.FindObjectOfType<EVP.VehicleCameraController>();
		return cam && cam.target ? cam.target : null;
	}

	static void Drive(string name)
	{
		Transform car = DrivenCar();
		GameObject place = FindActive(name ?? "") ?? FindActive(name + "(Clone)");
		if (!car || !place) { Engine.Print(!car ? "no car to drive" : "no place " + name); return; }
		car.position = place.transform.position;
		Rigidbody body = car.GetComponent<Rigidbody>();
		if (body) body.velocity = Vector3.zero;
	}

	static void Crash()
	{
		Transform car = DrivenCar();
		if (!car) { Engine.Print("no car to crash"); return; }
		Engine.Print("[crash] " + car.name + " hits a wall");
		car.SendMessage("IsDamagedCar", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>The scene and its active screen: panels, texts, buttons, toggles and held controls.</summary>
	public static string Look()
	{
		StringBuilder sb = new StringBuilder("scene: " + Application.loadedLevelName);
		foreach (GameObject root in Engine.Roots.Where(r => r.activeSelf && r.transform is RectTransform))
			Describe(root.transform, 1, sb);
		return sb.ToString();
	}

	static void Describe(Transform t, int depth, StringBuilder sb)
	{
		string line = Entry(t.gameObject);
		if (line != null) sb.Append('\n').Append(' ', depth * 2).Append(line);
		else depth--;
		foreach (Transform child in t)
			if (child.gameObject.activeSelf) Describe(child, depth + 1, sb);
	}

	static string Entry(GameObject go)
	{
		Button b = go.GetComponent<Button>();
		Toggle tg = go.GetComponent<Toggle>();
		Text tx = go.GetComponent<Text>();
		Image im = go.GetComponent<Image>();
		if (b) return "[" + go.name + "]" + (b.interactable ? "" : " (disabled)") + Colour(b.image);
		if (tg) return (tg.isOn ? "[x] " : "[ ] ") + go.name;
		if (Editor.Holds.ContainsKey(go)) return "<" + go.name + ">";
		if (tx) return tx.enabled ? go.name + ": \"" + tx.text + "\"" + Colour(tx) : null;
		if (im) return im.enabled ? go.name + (im.sprite ? " (" + im.sprite.name + ")" : "") : null;
		return go.transform.childCount > 0 ? go.name + ":" : null;
	}

	static string Colour(Graphic g)
	{
		if (!g || g.color == Color.white) return "";
		Color32 c = g.color;
		return " #" + c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2") + (c.a < 255 ? c.a.ToString("X2") : "");
	}

	/// <summary>The driven car: position, state, and each active part with its material and colour.</summary>
	public static string Car()
	{
		Transform car = DrivenCar();
		if (!car) return "no car";
		StringBuilder sb = new StringBuilder("car: " + car.name + " at " + car.position);
		CarStuffs stuffs = car.GetComponent<CarStuffs>();
		if (stuffs && stuffs.isDamagedCar) sb.Append(" (damaged)");
		Rigidbody body = car.GetComponent<Rigidbody>();
		if (body && body.isKinematic) sb.Append(" (held)");
		InputManager3 input = UnityEngine.Object.FindObjectOfType<InputManager3>();
		if (input) sb.Append("\n  input: steer " + input.Steer.ToString("0.00", CultureInfo.InvariantCulture) + (input.Accelerate ? ", gas" : "") + (input.Brake ? ", brake" : "") + ", gear " + input.TransmissionInput);
		foreach (Transform child in car) if (child.gameObject.activeSelf) Part(child, 1, sb);
		return sb.ToString();
	}

	// An active part with its material, or its active parts; the tuning shop's part entries are not parts.
	static void Part(Transform t, int depth, StringBuilder sb)
	{
		if (t.GetComponent<CommonPart>()) return;
		StringBuilder own = new StringBuilder();
		foreach (Transform child in t) if (child.gameObject.activeSelf) Part(child, depth + 1, own);
		Renderer r = t.GetComponent<Renderer>();
		bool painted = r && r.enabled && r.sharedMaterial != null;
		if (!painted && own.Length == 0 && t.childCount > 0) return;
		sb.Append('\n').Append(' ', depth * 2).Append(t.name);
		if (painted)
		{
			Material m = r.sharedMaterial;
			Color32 c = m.color;
			sb.Append(": ").Append(m.name).Append(" #").Append(c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2"));
			if (m.mainTexture) sb.Append(" texture ").Append(m.mainTexture.name);
		}
		sb.Append(own);
	}
}
