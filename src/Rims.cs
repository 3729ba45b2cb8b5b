/*
 * Shows one set of rim objects. Awake activates the saved set, clamped to the available range, and
 * SetRims switches sets without saving. Setting "Rims0" to 3 makes the first set count as owned.
 */
using UnityEngine;

public class Rims : MonoBehaviour
{
	[System.Serializable]
	public class CarRims
	{
		public GameObject[] rim;
	}
	public CarRims[] carRims;

	void Awake()
	{
		int rimsIndex = PlayerPrefs.GetInt(Constants.CAR_RIMS_PREF, 0);
		rimsIndex = Mathf.Clamp(rimsIndex, 0, carRims.Length - 1);
		PlayerPrefs.SetInt("Rims" + 0, 3);

		//disable all
		foreach(CarRims item in carRims)
		{
			foreach(GameObject rim in item.rim)
				rim.SetActive(false);
		}

		//active only chosen
		foreach(GameObject rim in carRims[rimsIndex].rim)
			rim.SetActive(true);
	}

	protected virtual void Start()
	{
		
	}

	public virtual void SetRims (int num) 
	{
		//disable all
		foreach(CarRims item in carRims)
		{
			foreach(GameObject rim in item.rim)
				rim.SetActive(false);
		}

		//active only chosen
		foreach(GameObject rim in carRims[num].rim)
			rim.SetActive(true);
	}
}
