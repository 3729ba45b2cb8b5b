/*
 * Keeps the car body's colour. Awake loads the saved palette index, and SetColor(int) paints and
 * saves a chosen entry. SetColor() paints a random one. Other scripts read carColor as the current
 * tint. The material setters swap the body renderer's material, and the simple material is
 * retinted to carColor each time it is set.
 */
using UnityEngine;

public class ColorSetting : MonoBehaviour
{
	public Material simpleCarMat;
	public Material taxiCarMat;
	public Material policeCarMat;
	public Material pizzaCarMat;
	
	public Color carColor;
	public Renderer body;

	public Color[] carColors;
	public Transform[] colorBtns;
	[Range (0f, 1f)]
	public float btnOpacity;

	public bool colorMaskShader;

	private int newColor;
	private int oldColor;
	private bool firstPaint = true;

	void Awake()
	{
		// A stored index outside the palette is clamped, e.g. 7 with five colours gives 4.
		int colorIndex = PlayerPrefs.GetInt(Constants.CAR_COLOR_PREF, 0);
		colorIndex = Mathf.Clamp(colorIndex, 0 , carColors.Length - 1);
		// Colour 0 is always marked owned.
		PlayerPrefs.SetInt("Color" + 0, 3);
		carColor = carColors[colorIndex];
	}

	protected virtual void Start()
	{
		SetColorButtons();
	}

	void PaintCar()
	{
		body.material = simpleCarMat;
		body.material.SetColor("_Color", carColor);
	}

	void SetColorButtons()
	{
		// Buttons past the end of carColors are hidden, and null slots are skipped.
		for (int i = 0; i < colorBtns.Length; i++)
		{
			if(colorBtns[i] != null)
			{
				if(i < carColors.Length)
				{
					colorBtns[i].gameObject.SetActive(true);
					// The button shows the palette colour with its alpha replaced by btnOpacity.
					colorBtns[i].GetComponent<UnityEngine.UI.Image>().color = new Color(carColors[i].r, carColors[i].g, carColors[i].b, btnOpacity);
				}
				else
				{
					colorBtns[i].gameObject.SetActive(false);
				}
			}
		}
	}

	public virtual void SetColor (int num) 
	{
		carColor = carColors[num];
		PaintCar();
		PlayerPrefs.SetInt(Constants.CAR_COLOR_PREF, num);
	}

	public void SetMaterial(Material mat)
	{ 
		body.material = mat;
	}

	public void SetPoliceMaterial()
	{
		body.material = policeCarMat;
	}

	public void SetTaxiMaterial()
	{
		body.material = taxiCarMat;
	}

	public void SetPizzaMaterial()
	{
		body.material = pizzaCarMat;
	}

	public void SetSimpleMaterial()
	{
		body.material = simpleCarMat;
		body.material.SetColor("_Color", carColor);
	}

	/// <summary>
	/// Skin 0 keeps its own material on the body and takes carColor as its tint.
	/// </summary>
	public void SetSkinColor()
	{
		body.material.SetColor("_Color", carColor);
	}

	/// <summary>
	/// Picks a random palette entry. After the first call, drawing the same index as last time
	/// gives a random opaque RGB colour instead, so with a one-colour palette every call after the
	/// first is random.
	/// </summary>
	public void SetColor()
	{
		oldColor = newColor;
		newColor = Random.Range(0, carColors.Length);
		
		if(firstPaint)
			carColor = carColors[newColor];
		else
		{
			if(newColor == oldColor)
				carColor = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f), 1f);
			else
				carColor = carColors[newColor];
		}
		
		PaintCar();
		firstPaint = false;
	}
}
