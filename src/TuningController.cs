/*
 * Applies and stores a car's tuning. LoadConfig reads one digit per category and a colour index
 * from PlayerPrefs keys suffixed with carIndex, replays them through OnBtnCategory and OnBtnPart,
 * and SaveConfig writes them back. Part selection reaches the part scripts as an OnBtnPart message
 * to each CommonPart's GameObject. In the garage it also tints UI cells and shows price or
 * installed state; in the game it only applies the saved setup to the player car.
 */
using UnityEngine;

public class TuningController : MonoBehaviour
{
	public Transform categoriesPanel;
	public Transform partsPanel;
	public Transform colorPanel;
	public bool isGarage;
	
	/// <summary>
	/// FindCategoryByIndex looks these up by enum value, not array position.
	/// </summary>
	private CarPartCategory[] usedCarPartCategories;
	private ColorSetting colorSetting;
	private Transform[] partsCell;
	private Transform[] categoriesCell;
	/// <summary>
	/// -1 means none chosen, so the first OnBtnCategory call always counts as a change.
	/// </summary>
	private int curCategoryIndex = -1;
	private int prevCategoryIndex;
	private int curPartIndex = -1;
	private int prevPartIndex;
	private Transform currentCar;
	/// <summary>
	/// Makes OnBtnPart reapply an unchanged part index, since the same index in another category is
	/// a different part.
	/// </summary>
	private bool changedCategory;
	private bool isExit;

	/// <summary>
	/// One digit per category, e.g. "020000000" puts part 2 in category 1 and part 0 elsewhere;
	/// installedPartsInt is its parsed copy.
	/// </summary>
	private string installedPartsStr;
	private int[] installedPartsInt;
	private int carColorInt;
	private int carIndex;

	/// <summary>
	/// Colour of the first OnBtnColor call for the current car, which RestoreColor goes back to. -1
	/// until then.
	/// </summary>
	private int initColor = -1;

	/// <summary>
	/// False during the LoadConfig replay, so OnBtnPart then leaves installedPartsInt alone and no
	/// category cell is highlighted.
	/// </summary>
	private bool initComplete;
	
	private int currentPartPrice;
	private Color colorNormal = Color.white;
	private Color colorSelectedLocked = new Color(1f, 0.5f, 0.25f);
	private Color colorSelectedUnlocked = new Color(0.25f, 0.5f, 1f);
	private GarageGUIController garageGuiCtrl;

	void Awake()
	{
		if(isGarage)
		{
			FillCategoriesCell();
			FillPartsCell();
			HidePartsCell();

			garageGuiCtrl = FindObjectOfType(typeof(GarageGUIController)) as GarageGUIController;
		}
	}

	void Start()
	{
		if(!isGarage)
		{
			Invoke("SetCurrentCarGame",  Time.deltaTime);
		}
	}

	void FillCategoriesCell()
	{
		int a = 0;
		// Category cells are later indexed by enum value, so panel children must be ordered to
		// match the enum.
		categoriesCell = new Transform[categoriesPanel.childCount]; 
		foreach (Transform cell in categoriesPanel)
		{
			categoriesCell[a++] = cell;
		}
	}

	void FillPartsCell()
	{
		int a = 0;
		partsCell = new Transform[partsPanel.childCount]; 
		foreach (Transform cell in partsPanel)
		{
			partsCell[a++] = cell;
		}
	}

	void HidePartsCell()
	{
		foreach (Transform cell in partsPanel)
		{
			cell.gameObject.SetActive(false);
		}
	}

	public void SetCurrentCarGarage(Transform car)
	{
		// Saves the outgoing car first, but only once it has finished loading.
		if(initComplete)
		{
			SaveConfigByExit();
		}
		
		Transform tuningComponent = null;
		
		usedCarPartCategories = null;
		
		currentCar = car;

		initComplete = false;
		curCategoryIndex = -1;
		initColor = -1;
		
		// Each non-matching child hides the panels, and a matching one re-shows them and ends the
		// loop. The panels end visible only when an unlocked car has a "Tuning" child; a car with
		// no children leaves them as they were.
		foreach (Transform child in currentCar)
		{
			if(child.gameObject.CompareTag("Tuning") && !car.GetComponent<CarLocked>().carLocked)
			{
				categoriesPanel.gameObject.SetActive(true);
				partsPanel.gameObject.SetActive(true);
				colorPanel.gameObject.SetActive(true);

				tuningComponent = child;
				usedCarPartCategories = tuningComponent.GetComponentsInChildren<CarPartCategory>();
				colorSetting = tuningComponent.GetComponentInChildren<ColorSetting>();
				carIndex = car.GetComponent<CarLocked>().carIndex;
				LoadConfig();
				break;
			}
			else
			{
				categoriesPanel.gameObject.SetActive(false);
				partsPanel.gameObject.SetActive(false);
				colorPanel.gameObject.SetActive(false);
			}
		}
	}

	void SetCurrentCarGame()
	{
		currentCar = GameObject.FindGameObjectWithTag(Constants.PLAYER_TAG).transform;
		
		Transform tuningComponent = null;
		
		foreach (Transform child in currentCar)
		{
			if(child.gameObject.CompareTag("Tuning"))
			{
				tuningComponent = child;
				usedCarPartCategories = tuningComponent.GetComponentsInChildren<CarPartCategory>();
				colorSetting = tuningComponent.GetComponentInChildren<ColorSetting>();
				// Here the car index comes from the selected-car preference, not a CarLocked
				// component.
				carIndex = PlayerPrefs.GetInt(Constants.SELECTED_CAR_PREF, 0);
				LoadConfig();
				break;
			}
		}
	}

	CarPartCategory FindCategoryByIndex(int index)
	{
		foreach (CarPartCategory category in usedCarPartCategories)
		{
			if((int)category.carPartCategoryName == index)
			{
				return category;
			}
		}
		return null;
	}

	public void OnBtnCategory(int num)
	{
		prevCategoryIndex = curCategoryIndex;
		
		curCategoryIndex = num;

		if(prevCategoryIndex != curCategoryIndex)
		{
			if(isGarage)
			{
				HidePartsCell();
				
				// Leaving a category resends its installed part as true and the rest as false,
				// replacing any previewed locked part; e.g. installed 0 with locked 3 previewed
				// puts 0 back.
				CarPartCategory prevCategory = FindCategoryByIndex(prevCategoryIndex);
				if(prevCategory != null)
				{
					foreach (CommonPart part in prevCategory.parts)
					{
						if(part.carPartIndex == prevCategory.installedPartIndex)
						{
							part.SendMessage("OnBtnPart", true);
							installedPartsInt[prevCategoryIndex] = prevCategory.installedPartIndex;
						}else
						{
							part.SendMessage("OnBtnPart", false);
						}
					}
				}
				
				CarPartCategory category = FindCategoryByIndex(curCategoryIndex);
				if(category != null)
				{
					int i = 0;
					foreach (CommonPart part in category.parts)
					{
						// Cell i follows the order of category.parts, so partsPanel needs at least
						// as many children as the category has parts.
						partsCell[i].gameObject.SetActive(true);
						partsCell[i].GetComponent<UnityEngine.UI.Image>().sprite = part.carPartIcon;
						
						if(part.unlocked)
						{ 
							partsCell[i].GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = false;
							
							if(part.selected)
							{
								partsCell[i].GetComponent<UnityEngine.UI.Image>().color = colorSelectedUnlocked;
							}
							else
							{
								partsCell[i].GetComponent<UnityEngine.UI.Image>().color = colorNormal;
							}
						}
						else
						{
							partsCell[i].GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = true;
							partsCell[i].GetComponent<UnityEngine.UI.Image>().color = colorNormal;
						}
						
						i++;
					}
				}
				
				if(category != null)
					OnBtnPart(category.installedPartIndex);
				
				foreach (CarPartCategory item in usedCarPartCategories)
				{
					categoriesCell[(int)item.carPartCategoryName].GetComponent<UnityEngine.UI.Image>().color = colorNormal;
				}
				
				if(initComplete)
				{
					categoriesCell[curCategoryIndex].GetComponent<UnityEngine.UI.Image>().color = colorSelectedUnlocked;
				}
			}
			
			changedCategory = true;
		}
	}

	public void OnBtnPart (int num)
	{
		prevPartIndex = curPartIndex;
		
		curPartIndex = num;
		
		if(prevPartIndex != curPartIndex || changedCategory)
		{
			//get num model of current category
			if(initComplete)
			{
				installedPartsInt[curCategoryIndex] = curPartIndex;
			}
			
			//get category of current tuning part
			CarPartCategory category = FindCategoryByIndex(curCategoryIndex);
			
			if (category != null) 
			{
				if (curPartIndex >= category.parts.Length) 
				{
					// An index past the parts array falls back to 0, e.g. a stored 5 in a
					// three-part category selects part 0.
					curPartIndex = 0;
				}
				
				int i = 0;
				foreach (CommonPart part in category.parts) 
				{
					if (part.carPartIndex == curPartIndex) 
					{
						part.SendMessage("OnBtnPart", true);
						
						if(isGarage)
						{
							// A locked part is previewed and priced, but installedPartIndex is
							// untouched, so leaving the category or saving restores the owned one.
							if(!part.unlocked)
							{
								currentPartPrice = part.price;
								
								garageGuiCtrl.ShowPartPrice(currentPartPrice.ToString());
								
								partsCell[i].GetComponent<UnityEngine.UI.Image>().color = colorSelectedLocked;
							}
							else
							{
								garageGuiCtrl.ShowInstalled();
								
								category.installedPartIndex = num;
								
								partsCell[i].GetComponent<UnityEngine.UI.Image>().color = colorSelectedUnlocked;
							}
						}
					} 
					else 
					{
						part.SendMessage ("OnBtnPart", false);
						
						if(isGarage)
						{
							partsCell[i].GetComponent<UnityEngine.UI.Image>().color = colorNormal;
						}
					}
					
					i++;
				}
			}
			
			changedCategory = false;
		}
	}

	public void RestoreColor()
	{
		OnBtnColor(initColor);
	}

	/// <summary>
	/// Records num for saving and repaints every part; the parts read colorSetting.carColor as it
	/// stands, since this method does not change it.
	/// </summary>
	public void OnBtnColor (int num) 
	{
		if(initColor == -1)
		{
			initColor = num;
		}

		foreach (CarPartCategory category in usedCarPartCategories) 
		{
			foreach (CommonPart part in category.parts) 
			{
				part.SendMessage ("PaintPart", SendMessageOptions.DontRequireReceiver);
			}
		}

		carColorInt = num;
	}

	public void LoadConfig()
	{
		installedPartsStr = PlayerPrefs.GetString(Constants.INSTALLED_PARTS_PREF + carIndex, "000000000");
		installedPartsInt = new int[installedPartsStr.Length];
		
		for (int i = 0; i < installedPartsStr.Length; i++)
		{
			installedPartsInt[i] = int.Parse(installedPartsStr[i].ToString());
			
			// Digits beyond the category count are kept and saved back unchanged.
			if(i < usedCarPartCategories.Length)
			{
				OnBtnCategory(i);
				OnBtnPart(installedPartsInt[i]);
			}
		}

		// The random colour applies only when this car has none saved, and it is stored at once.
		carColorInt = Random.Range(0, colorSetting.carColors.Length);

		if(PlayerPrefs.HasKey(Constants.CAR_COLOR_PREF + carIndex))
		{
			carColorInt = PlayerPrefs.GetInt(Constants.CAR_COLOR_PREF + carIndex);
		}
		else
		{
			PlayerPrefs.SetInt(Constants.CAR_COLOR_PREF + carIndex, carColorInt);
		}
		
		if(colorSetting.carColors.Length > 0)
		{
			OnBtnColor(carColorInt);
		}

		initComplete = true;

		// Reselects category 0 with initComplete set, when it differs from the last replayed
		// category, so its cell is highlighted.
		OnBtnCategory(0);
	}

	public void SaveConfigByExit()
	{
		// Replaces a previewed locked part in the current category with its installed index before
		// saving.
		CarPartCategory category = FindCategoryByIndex(curCategoryIndex);
		if (category != null) 
		{
			foreach (CommonPart part in category.parts) 
			{
				if (part.carPartIndex == category.installedPartIndex) 
				{
					installedPartsInt[curCategoryIndex] = category.installedPartIndex;
					break;
				}
			}
		}

		SaveConfig();
	}

	public void SaveConfig()
	{
		string[] pname = new string[installedPartsStr.Length];
		
		for (int i = 0; i < installedPartsStr.Length; i++)
		{
			pname[i] = installedPartsInt[i].ToString();
		}
		
		installedPartsStr = string.Join(string.Empty, pname);
		
		PlayerPrefs.SetString(Constants.INSTALLED_PARTS_PREF + carIndex, installedPartsStr);
		// The key is the prefix plus carIndex, so ColorSetting's unsuffixed CAR_COLOR_PREF is a
		// separate key.
		PlayerPrefs.SetInt(Constants.CAR_COLOR_PREF + carIndex, carColorInt);
	}

	public int GetCurrentPartPrice()
	{
		return currentPartPrice;
	}

	public void PlayerBuyPart()
	{
		CarPartCategory category = FindCategoryByIndex(curCategoryIndex);
		
		if (category != null) 
		{
			category.UnlockedPart(curPartIndex);
			
			foreach (CommonPart part in category.parts) 
			{
				if (part.carPartIndex == curPartIndex) 
				{
					part.unlocked = true;
					category.installedPartIndex = curPartIndex;
					
					// partsCell is indexed by carPartIndex here, which matches cell order only
					// when category.parts is ordered by carPartIndex.
					partsCell[curPartIndex].GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = false;
					partsCell[curPartIndex].GetComponent<UnityEngine.UI.Image>().color = colorSelectedUnlocked;
					
					garageGuiCtrl.ShowInstalled();
					
					return;
				}
			}
		}
	}
}
