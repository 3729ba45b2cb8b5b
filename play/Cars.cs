using System.Linq;
using UnityEngine;

/// <summary>The tuning of a car, shared by the garage and free ride.</summary>
public static class Cars
{
	/// <summary>The body colours; colour 0 is owned.</summary>
	public static readonly Color[] Palette = { Color.white, Color.red, Color.blue, Color.yellow, Color.black };

	/// <summary>The skins: plain paint (skin 0, takes the body colour), camo and flames.</summary>
	public static Material[] Skins()
	{
		Material[] skins = { Editor.Paint("Paint", Color.white), Editor.Paint("Camo", Color.white), Editor.Paint("Flames", Color.white) };
		skins[1].mainTexture = new Texture("camo");
		skins[2].mainTexture = new Texture("flames");
		return skins;
	}

	/// <summary>Four wheels "Wheel0".."Wheel3" on the car, each with three rims; the rim sets for Rims.</summary>
	public static Rims.CarRims[] Wheels(Transform car)
	{
		Rims.CarRims[] sets = new Rims.CarRims[3];
		for (int s = 0; s < 3; s++) sets[s] = new Rims.CarRims { rim = new GameObject[4] };
		for (int w = 0; w < 4; w++)
		{
			GameObject wheel = Editor.Obj("Wheel" + w, car, w % 2 == 0 ? -0.8f : 0.8f, 0.3f, w < 2 ? 1.3f : -1.3f);
			for (int s = 0; s < 3; s++) sets[s].rim[w] = Editor.Mesh("Rims" + s, wheel.transform, Editor.Paint("Rims" + s, Color.gray)).gameObject;
		}
		return sets;
	}

	/// <summary>Part names per category, in CarPartCategories order; part 0 is the stock one.</summary>
	public static readonly string[][] Parts =
	{
		new[] { "Stock", "Sport", "Race" }, new[] { "Stock", "Sport" }, new[] { "Stock", "Wide" },
		new[] { "Stock", "Lip", "Wing" }, new[] { "Stock", "Vented" }, new[] { "Stock", "Twin" },
		new[] { "Halogen", "Xenon", "Led" }, new[] { "Clear", "Smoke", "Black" }, new[] { "Stock", "Low", "High" },
	};

	/// <summary>
	/// Builds the car's "Tuning" child (tag Tuning) with a ColorSetting of paint's palette and one
	/// CarPartCategory per category: bumpers to exhaust swap a stock mesh for part prefabs, headlights
	/// take textures, windows materials, and the suspension moves the car's "Wheel*" children (garage)
	/// or paint's body (game). Part n costs n x 250; part 0 is unlocked. Call after setting paint's
	/// carColors and body and adding the wheels.
	/// </summary>
	public static GameObject Tuning(Transform car, ColorSetting paint, bool isGarage)
	{
		GameObject tuning = Editor.Obj("Tuning", car);
		tuning.tag = "Tuning";
		Editor.Add<ColorSetting>(tuning, c => { c.carColors = paint.carColors; c.body = paint.body; c.simpleCarMat = paint.simpleCarMat; c.colorBtns = new Transform[0]; });
		Transform[] wheels = car.Cast<Transform>().Where(t => t.name.StartsWith("Wheel")).ToArray();
		for (int c = 0; c < Parts.Length; c++)
		{
			CarPartCategories name = (CarPartCategories)c;
			GameObject category = Editor.Obj(name.ToString(), tuning.transform);
			Transform model = c < 8 ? Editor.Mesh(name.ToString(), car, Editor.Paint(name + "Stock", Color.gray)).transform : null;
			CommonPart[] parts = new CommonPart[Parts[c].Length];
			for (int p = 0; p < parts.Length; p++)
			{
				GameObject part = Editor.Obj(Parts[c][p], category.transform);
				string partName = name + Parts[c][p];
				if (c == 6) Editor.Add<TexturedPart>(part, t => { t.tuningTexture = new Texture(partName); t.texturingModel = model; });
				else if (c == 7) Editor.Add<MaterialPart>(part, m => { m.material = Editor.Paint(partName, new Color(0.2f, 0.2f, 0.2f, 1f - 0.3f * p)); m.materialModel = model; });
				else if (c == 8) Editor.Add<LengthSetting>(part, l => { l.wheelDeltaPosY = (p == 1 ? 0.1f : -0.1f) * (p > 0 ? 1 : 0); l.wheels = wheels; l.isGarage = isGarage; l.carParts = paint.body ? new[] { paint.body.transform } : new Transform[0]; });
				else if (p == 0) Editor.Add<OriginalPart>(part, o => o.originalPart = new[] { model });
				else
				{
					GameObject prefab = Editor.Prefab(Editor.Mesh(partName, null, Editor.Paint(partName, Color.white)).gameObject);
					Editor.Add<ReplaceablePart>(part, r => { r.tuningPart = prefab.transform; r.mountPoint = model; r.chassis = car; r.colorSetting = paint; });
				}
				parts[p] = Editor.Add<CommonPart>(part, cp => { cp.carPartCategoryName = name; cp.carPartIndex = p; cp.unlocked = p == 0; cp.price = p * 250; });
			}
			Editor.Add<CarPartCategory>(category, cc => { cc.carPartCategoryName = name; cc.parts = parts; });
		}
		return tuning;
	}
}
