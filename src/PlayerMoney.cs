using UnityEngine;

/// <summary>
/// The player's coins, saved under Constants.MONEY_PREF. The total shows through the GUI
/// controller on this object (GUIController in a race, GarageGUIController in the garage); the
/// menu and free ride have none to show it.
/// </summary>
public class PlayerMoney : MonoBehaviour
{
	private GUIController guiCtrl;
	private GarageGUIController garageGuiCtrl;

	void Awake()
	{
		guiCtrl = GetComponent<GUIController>();
		garageGuiCtrl = GetComponent<GarageGUIController>();
	}

	void Start()
	{
		ShowMoney(false, Color.white);
	}

	public int GetMoney()
	{
		return PlayerPrefs.GetInt(Constants.MONEY_PREF, 0);
	}

	/// <summary>
	/// A negative amount spends. Unless quiet, the total flashes green for a gain and red for a
	/// spend.
	/// </summary>
	public void AddMoney(int amount, bool quiet)
	{
		PlayerPrefs.SetInt(Constants.MONEY_PREF, GetMoney() + amount);
		ShowMoney(!quiet, amount < 0 ? Color.red : Color.green);
	}

	void ShowMoney(bool flash, Color clr)
	{
		string total = GetMoney().ToString();
		if(guiCtrl)
		{
			if(flash)
				guiCtrl.ShowMoney(total, clr);
			else
				guiCtrl.ShowMoney(total);
		}
		if(garageGuiCtrl)
		{
			if(flash)
				garageGuiCtrl.ShowMoney(total, clr);
			else
				garageGuiCtrl.ShowMoney(total);
		}
	}
}
