/*
 * Garage rims picker. It shows lock images for sets not marked owned with 3 and saves a chosen set
 * only when it is owned. An unowned set stays on display while the buying dialog opens with its
 * price.
 */
using UnityEngine;

public class RimsGarage : Rims
{
	public TuningButton[] t_Button;
	private GarageGUIController garageGUIController;

	protected override void Start()
	{
		base.Start();
		garageGUIController = FindObjectOfType(typeof(GarageGUIController)) as GarageGUIController;
		
		CheckForLockButtons();
	}

	void CheckForLockButtons()
	{
		// Loops over carRims but indexes t_Button, so t_Button needs at least as many entries as
		// carRims.
		for(int i = 0; i < carRims.Length; i++)
		{
			if(PlayerPrefs.GetInt("Rims" + i, 0) == 3)
			{
				UnlockButton(i);
			}
			else
			{
				LockButton(i);
			}
		}
	}

	public override void SetRims (int num) 
	{
		base.SetRims(num);

		if(PlayerPrefs.GetInt("Rims" + num, 0) == 3)
		{
			PlayerPrefs.SetInt(Constants.CAR_RIMS_PREF, num);
			garageGUIController.priceLbl.SetActive(false);
		}
		else
		{
			// CAR_RIMS_PREF is left unchanged, so the saved set returns on the next Awake.
			garageGUIController.dialogBuyingRims.SetActive(true);
			garageGUIController.SetPrice(t_Button[num].price);
			garageGUIController.priceLbl.SetActive(true);
		}
	}

	public void UnlockButton(int num)
	{
		t_Button[num].button.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = false;
	}
	
	public void LockButton(int num)
	{
		t_Button[num].button.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = true;
	}

	public int GetCurrentRimsPrice(int num)
	{
		return t_Button[num].price;
	}
}
