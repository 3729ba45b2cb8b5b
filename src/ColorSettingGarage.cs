/*
 * Garage colour picker: buttons carry prices and locked colours show a lock image. Picking a
 * colour paints it, but it is saved only if PlayerPrefs marks it owned with 3. Otherwise the
 * previously saved index is written back and the buying dialog opens with the price.
 */
using UnityEngine;

[System.Serializable]
public class TuningButton
{
	public Transform button;
	public int price;
}

public class ColorSettingGarage : ColorSetting
{
	[Range (0f, 1f)]
	public float btnOpacity;
	public TuningButton[] t_Button;

	private GarageGUIController garageGUIController;

	protected override void Start()
	{
		base.Start();
		
		garageGUIController = FindObjectOfType(typeof(GarageGUIController)) as GarageGUIController;

		// This is the derived SetColorButtons, tinting t_Button images with the btnOpacity
		// declared here; base.Start has already run the ColorSetting version on colorBtns.
		SetColorButtons();
		CheckForLockButtons();
	}

	void SetColorButtons()
	{
		for (int i = 0; i < t_Button.Length; i++)
		{
			// carColors must be at least as long as t_Button.
			t_Button[i].button.GetComponent<UnityEngine.UI.Image>().color = new Color(carColors[i].r, carColors[i].g, carColors[i].b, btnOpacity);
		}
	}

	void CheckForLockButtons()
	{
		for(int i = 0; i < t_Button.Length; i++)
		{
			if(PlayerPrefs.GetInt("Color" + i, 0) == 3)
			{
				UnlockButton(i);
			}
			else
			{
				LockButton(i);
			}
		}
	}

	public override void SetColor (int num) 
	{
		// Read before base.SetColor overwrites the key with num.
		int savedColor = PlayerPrefs.GetInt(Constants.CAR_COLOR_PREF, 0);
		base.SetColor(num);
		
		if(PlayerPrefs.GetInt("Color" + num, 0) == 3)
		{
			PlayerPrefs.SetInt(Constants.CAR_COLOR_PREF, num);
			garageGUIController.priceLbl.SetActive(false);
		}
		else
		{
			PlayerPrefs.SetInt(Constants.CAR_COLOR_PREF, savedColor);
			garageGUIController.dialogBuyingColor.SetActive(true);
			garageGUIController.SetPrice(t_Button[num].price);
			garageGUIController.priceLbl.SetActive(true);
		}
	}

	public void UnlockButton(int num)
	{
		// Child 0 of each button is its lock image.
		t_Button[num].button.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = false;
	}

	public void LockButton(int num)
	{
		t_Button[num].button.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = true;
	}

	public int GetCurrentColorPrice(int num)
	{
		return t_Button[num].price;
	}
}
