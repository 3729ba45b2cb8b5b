using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// What the Unity editor does for a scene: makes GameObjects with components and inspector values,
/// and wires each button's OnClick list. Scene builders call these.
/// </summary>
public static class Editor
{
	/// <summary>OnClick lists that pass a value (click NAME ARG).</summary>
	public static readonly Dictionary<Button, Action<int>> ValueClicks = new Dictionary<Button, Action<int>>();
	/// <summary>Held controls (press / release NAME [ARG]).</summary>
	public static readonly Dictionary<GameObject, Action<bool, float>> Holds = new Dictionary<GameObject, Action<bool, float>>();

	static Editor()
	{
		Engine.Resetting += () => { ValueClicks.Clear(); Holds.Clear(); };
	}

	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static GameObject Ui(string name, Transform parent, bool active = true)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		if (parent) go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T>();
		if (set != null) set(c);
		return c;
	}

	public static Text Label(string name, Transform parent, string text = "", bool active = true)
	{
		Text t = Ui(name, parent, active).AddComponent<Text>();
		t.text = text;
		return t;
	}

	public static Image Picture(string name, Transform parent, bool active = true)
	{
		return Ui(name, parent, active).AddComponent<Image>();
	}

	public static Button Button(string name, Transform parent, UnityAction onClick, bool active = true)
	{
		Button b = Picture(name, parent, active).gameObject.AddComponent<Button>();
		if (onClick != null) b.onClick.AddListener(onClick);
		return b;
	}

	/// <summary>A button whose OnClick passes a value; `click NAME ARG` gives the value.</summary>
	public static Button ValueButton(string name, Transform parent, Action<int> onClick, bool active = true)
	{
		Button b = Button(name, parent, null, active);
		ValueClicks[b] = onClick;
		return b;
	}

	/// <summary>A button with a lock overlay as child 0 (the garage's shop buttons).</summary>
	public static Button LockedButton(string name, Transform parent, UnityAction onClick)
	{
		Button b = Button(name, parent, onClick);
		Picture("Lock", b.transform);
		return b;
	}

	public static Toggle Toggle(string name, Transform parent, bool isOn, UnityAction<bool> onChange = null)
	{
		Toggle t = Ui(name, parent).AddComponent<Toggle>();
		t.isOn = isOn;
		if (onChange != null) t.onValueChanged.AddListener(onChange);
		return t;
	}

	/// <summary>A control the player holds down (its pointer-down / pointer-up triggers).</summary>
	public static GameObject Hold(string name, Transform parent, Action<bool, float> handler)
	{
		GameObject go = Picture(name, parent).gameObject;
		Holds[go] = handler;
		return go;
	}

	/// <summary>
	/// The controls of both driving scenes: the control-selection buttons (Tilt, Arrows, Wheel) in
	/// select, and the three closed panels in canvas that InputManager3 switches between (tilt;
	/// Left / Right; the wheel), which it returns.
	/// </summary>
	public static GameObject[] Controls(Transform canvas, GameObject select, InputManager3 input, SteeringWheel wheel)
	{
		string[] controls = { "Tilt", "Arrows", "Wheel" };
		for (int i = 0; i < controls.Length; i++)
		{
			int type = i;
			Button(controls[i], select.transform, () => input.OnBtnControlType(type));
		}
		input.controlGui = new[] { Ui("TiltControls", canvas, false), Ui("ButtonControls", canvas, false), Ui("WheelControls", canvas, false) };
		Hold("Left", input.controlGui[1].transform, (down, value) => input.LeftSteerBtn = down);
		Hold("Right", input.controlGui[1].transform, (down, value) => input.RightSteerBtn = down);
		wheel.wheel = Wheel("SteeringWheel", input.controlGui[2].transform, wheel);
		return input.controlGui;
	}

	/// <summary>The gas and brake pedals the player holds.</summary>
	public static void Pedals(Transform parent, InputManager3 input)
	{
		Hold("Gas", parent, (down, value) => input.Accelerate = down);
		Hold("Brake", parent, (down, value) => input.Brake = down);
	}

	/// <summary>The on-screen steering wheel: `press NAME DEGREES` grabs its top and turns it that far clockwise.</summary>
	public static RectTransform Wheel(string name, Transform parent, SteeringWheel wheel)
	{
		return (RectTransform)Hold(name, parent, (down, degrees) =>
		{
			if (!down) { wheel.OnPointerUp(new PointerEventData()); return; }
			Vector2 c = wheel.wheel.position;
			float a = (90 - degrees) * Mathf.Deg2Rad;
			wheel.OnPointerDown(new PointerEventData { position = c + new Vector2(0, 100) });
			wheel.OnDrag(new PointerEventData { position = c + new Vector2((float)System.Math.Cos(a), (float)System.Math.Sin(a)) * 100 });
		}).transform;
	}

	public static Material Paint(string name, Color color)
	{
		Material m = new Material(name);
		m.color = color;
		return m;
	}

	public static MeshRenderer Mesh(string name, Transform parent, Material material, bool active = true)
	{
		GameObject go = Obj(name, parent);
		go.SetActive(active);
		go.AddComponent<MeshFilter>();
		MeshRenderer r = go.AddComponent<MeshRenderer>();
		r.sharedMaterial = material;
		return r;
	}

	public static T Trigger<T>(GameObject go, float radius) where T : Collider
	{
		T c = go.AddComponent<T>();
		c.isTrigger = true;
		c.radius = radius;
		return c;
	}

	/// <summary>Takes a built object out of the scene as a prefab, registered for Resources.Load under path when given.</summary>
	public static GameObject Prefab(GameObject go, string path = null)
	{
		Engine.MakePrefab(go);
		if (path != null) Resources.Register(path, go);
		return go;
	}
}
