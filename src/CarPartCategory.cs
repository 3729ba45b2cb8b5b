using UnityEngine;

/// <summary>
/// One tuning category of a car: its parts and the part installed. A bought part is saved per car,
/// category and part, and read back on the next visit.
/// </summary>
public class CarPartCategory : MonoBehaviour
{
	public CarPartCategories carPartCategoryName;
	public CommonPart[] parts;
	public int installedPartIndex;

	void Awake()
	{
		foreach(CommonPart part in parts)
		{
			if(PlayerPrefs.GetInt(LockedPartKey(part.carPartIndex), 0) == 1)
				part.unlocked = true;
		}
	}

	public void UnlockedPart(int num)
	{
		PlayerPrefs.SetInt(LockedPartKey(num), 1);
	}

	/// <summary>
	/// The car index comes from the CarLocked of the garage car; in free ride there is none and the
	/// selected car is this one.
	/// </summary>
	string LockedPartKey(int num)
	{
		CarLocked car = GetComponentInParent<CarLocked>();
		int carIndex = car ? car.carIndex : PlayerPrefs.GetInt(Constants.SELECTED_CAR_PREF, 0);
		return Constants.LOCKED_PARTS_PREF + carIndex + (int)carPartCategoryName + num;
	}
}
