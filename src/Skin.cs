/*
 * Applies a skin material to every renderer in colorableParts. Awake loads the saved, clamped skin
 * index, and SetSkin or the taxi, police and pizza setters replace it. Skin 0 is marked owned, and
 * Skin calls ColorSetting.SetSkinColor only for skin 0.
 */
using UnityEngine;

public class Skin : MonoBehaviour
{
	public Material carSkin;
	public Transform[] colorableParts;
	public Material[] carSkins;

	public Material taxiCarMat;
	public Material policeCarMat;
	public Material pizzaCarMat;

	protected int carSkinNum;

	void Awake()
	{
		carSkinNum = PlayerPrefs.GetInt(Constants.CAR_SKIN_PREF, 0);
		carSkinNum = Mathf.Clamp(carSkinNum, 0, carSkins.Length - 1);

		PlayerPrefs.SetInt("Skin" + 0, 3);

		carSkin = carSkins[carSkinNum];
		PaintCar();
	}

	protected virtual void Start()
	{
		// SetColor runs after a delay of one frame's deltaTime rather than in Start itself.
		Invoke("SetColor", Time.deltaTime);
	}

	void SetColor()
	{
		// Only a body that wears skin 0 takes the body colour (not the taxi or police material).
		if(carSkinNum == 0 && carSkin == carSkins[0])
		{
			GetComponent<ColorSetting>().SetSkinColor();
		}
	}

	void PaintCar()
	{
		foreach(Transform part in colorableParts)
		{
			// Parts without a Renderer are skipped.
			if(part.GetComponent<Renderer>())
			{
				Renderer r = part.GetComponent<Renderer>();
				r.material = carSkin;
			}
		}
	}

	public virtual void SetSkin (int num) 
	{
		carSkinNum = num;
		SetSkin();
	}

	public void SetSkin()
	{
		carSkin = carSkins[carSkinNum];
		PaintCar();

		if(carSkinNum == 0)
		{ 
			GetComponent<ColorSetting>().SetSkinColor();
		}
	}

	public void SetPoliceMaterial()
	{
		// The special materials leave carSkinNum unchanged, so the carSkin check in SetColor tells
		// them apart from skin 0.
		carSkin = policeCarMat;
		PaintCar();
	}

	public void SetTaxiMaterial()
	{
		carSkin = taxiCarMat;
		PaintCar();
	}

	public void SetPizzaMaterial()
	{
		carSkin = pizzaCarMat;
		PaintCar();
	}
}
