/*
 * Garage skin picker. It shows lock images on unowned skins and saves a chosen skin only when
 * PlayerPrefs marks it owned with 3. Otherwise it opens the buying dialog with the price. The
 * colour panel is shown only for skin 0, matching Skin's tinting of skin 0 alone.
 */
using UnityEngine;

public class SkinGarage : Skin
{
	public TuningButton[] t_button;

	private GarageGUIController garageGUIController;

	protected override void Start()
	{
		base.Start();
		garageGUIController = FindObjectOfType(typeof(GarageGUIController)) as GarageGUIController;
		
		CheckForLockButtons();

		if(carSkinNum > 0)
		{
			garageGUIController.colorPanel.SetActive(false);
		}
		else
		{
			garageGUIController.colorPanel.SetActive(true);
		}
	}

	void CheckForLockButtons()
	{
		for(int i = 0; i < carSkins.Length; i++)
		{
			if(PlayerPrefs.GetInt("Skin" + i, 0) == 3)
			{
				UnlockButton(i);
			}
			else
			{
				LockButton(i);
			}
		}
	}

	public override void SetSkin (int num) 
	{
		// The base call paints the skin and sets carSkinNum before ownership is checked, so an
		// unowned skin is previewed while CAR_SKIN_PREF keeps the previous index.
		base.SetSkin(num);
	
	 	if(PlayerPrefs.GetInt("Skin" + num, 0) == 3)
		{
			PlayerPrefs.SetInt(Constants.CAR_SKIN_PREF, num);
			garageGUIController.priceLbl.SetActive(false);
		}
		else
		{
			garageGUIController.dialogBuyingSkin.SetActive(true);
			garageGUIController.SetPrice(t_button[num].price);
			garageGUIController.priceLbl.SetActive(true);
		}

		if(num > 0)
		{
			garageGUIController.colorPanel.SetActive(false);
		}
		else
		{
			garageGUIController.colorPanel.SetActive(true);
		}
	}

	public void UnlockButton(int num)
	{
		t_button[num].button.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = false;
	}
	
	public void LockButton(int num)
	{
		t_button[num].button.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = true;
	}

	public int GetCurrentSkinPrice(int num)
	{
		return t_button[num].price;
	}
}
