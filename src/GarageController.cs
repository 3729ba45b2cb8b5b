/*
 * Runs the garage scene, where the player steps through carList, sees each car's lock state and
 * price, buys and selects cars, and spends money on tuning parts, colours, rims and skins. ShowCar
 * is the hub: it shows one car, refreshes its lock from OPEN_CAR_PREF, toggles the colour, rims
 * and skin panels and hands the car to TuningController. curCarIndex is the car on display, while
 * selCarIndex is the last unlocked one shown or bought, which exit saves. Colour, rims and skin
 * each keep a current and an origin index, so an unaffordable preview can be rolled back.
 */
using UnityEngine;
using System.Collections.Generic;

public class GarageController : MonoBehaviour {
	public List<GameObject> carList = new List<GameObject>();
	public GameObject shop;
	public GameObject shopBtn;
	public GameObject freeBtn;
	public int freeCoinsReward = 1000;

	private int curCarIndex;
	private int selCarIndex;
	private GarageGUIController guiController;
	private PlayerMoney money;
	private TuningController tuningController;
	
	/// <summary>
	/// The origin fields hold the choice made before the last preview button; the Restore methods
	/// return to it.
	/// </summary>
	private int currentColor;
	private int originColor;
	private int currentRims;
	private int originRims;
	private int currentSkin;
	private int originSkin;

	private void Awake() {
		guiController = GetComponent<GarageGUIController>();
		money = GetComponent<PlayerMoney>();
	}

	// Use this for initialization
	private void Start () {
		selCarIndex = PlayerPrefs.GetInt(Constants.SELECTED_CAR_PREF, 0);
		curCarIndex = selCarIndex;
		tuningController = FindObjectOfType<TuningController>();
		ShowCar(curCarIndex);
		// Only the Google Play market gets the coin shop; elsewhere the free-coins button is shown
		// instead.
		if (AdsManager.Instance && AdsManager.Instance.market == Market.GooglePlay) {
			shopBtn.SetActive(true);
			freeBtn.SetActive(false);
		} else {
			shopBtn.SetActive(false);
			freeBtn.SetActive(true);
		}
		// Saved indices are clamped to the garage arrays, e.g. saved rims 5 with three rims
		// becomes 2.
		currentRims = Mathf.Clamp(PlayerPrefs.GetInt(Constants.CAR_RIMS_PREF, 0), 0, FindObjectOfType<RimsGarage>().carRims.Length - 1);
		currentColor = Mathf.Clamp(PlayerPrefs.GetInt(Constants.CAR_COLOR_PREF, 0), 0, FindObjectOfType<ColorSettingGarage>().carColors.Length - 1);
		currentSkin = Mathf.Clamp(PlayerPrefs.GetInt(Constants.CAR_SKIN_PREF, 0), 0, FindObjectOfType<SkinGarage>().carSkins.Length - 1);
	}
	
	// Update is called once per frame
	private void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			OnBtnExit();
		}
	}

	public void OnBtnExit() {
		// The selection is only written when the displayed car is unlocked, so leaving from a
		// locked car keeps the earlier saved choice.
		if (!carList[curCarIndex].GetComponent<CarLocked>().carLocked) {
			PlayerPrefs.SetInt(Constants.SELECTED_CAR_PREF, selCarIndex);
			// A locked car has no tuning loaded, so there is nothing to save.
			tuningController.SaveConfigByExit();
		}
		Application.LoadLevel(Constants.MENU_SCENE);
	}
	
	public void OnBtnNext() {
		curCarIndex++;
		// Wraps forward, e.g. with three cars index 2 goes to 0.
		if (curCarIndex == carList.Count) {
			curCarIndex = 0;
		}
		ShowCar(curCarIndex);
	}
	
	public void OnBtnPrev() {
		curCarIndex--;
		// Wraps backward from 0 to the last car.
		if (curCarIndex == -1) {
			curCarIndex = carList.Count - 1;
		}
		ShowCar(curCarIndex);
	}
	
	/// <summary>
	/// Only opens the confirmation dialog; money is taken in PlayerBuyCar. Money equal to the price
	/// counts as enough.
	/// </summary>
	public void OnBtnBuy() {
		int playerMoney = money.GetMoney();
		int carPrice = carList[curCarIndex].GetComponent<CarLocked>().carPrice;
		if (playerMoney >= carPrice) {
			guiController.ShowDialogBuying();
		} else {
			guiController.ShowDialogNoMoney();
		}
	}

	public void OnBtnBuyPart() {
		if (money.GetMoney() >= tuningController.GetCurrentPartPrice()) {
			guiController.dialogBuyingPart.SetActive(true);
		} else {
			guiController.ShowDialogNoMoney();
		}
	}

	public void FreeCoinsReward() {
		money.AddMoney(freeCoinsReward, false);
	}
	
	public void OnBtnFreeCoins() {
		guiController.ShowDialogFreeCoins();
	}

	public void OnBtnShowRewardedVideo() {
		// The no-video dialog appears only when an AdsManager exists and ShowAdsReward returns
		// false; without one nothing happens.
		if (AdsManager.Instance && !AdsManager.Instance.ShowAdsReward()) {
			guiController.ShowDialogNoVideo();
		}
	}

	public void OnBtnSelect() {
		selCarIndex = curCarIndex;
		PlayerPrefs.SetInt(Constants.SELECTED_CAR_PREF, selCarIndex);
		ShowCar(curCarIndex);
	}
	
	/// <summary>
	/// Hiding every car first leaves exactly one active. Callers pass curCarIndex, since the lock
	/// and selection checks read curCarIndex rather than index.
	/// </summary>
	private void ShowCar(int index) {
		foreach (GameObject car in carList) {
			car.SetActive(false);
		}
		carList[index].SetActive(true);
		CheckCarLock();
		// Any unlocked car shown becomes the selection, so browsing past unlocked cars changes
		// what exit saves.
		if (!carList[curCarIndex].GetComponent<CarLocked>().carLocked) {
			selCarIndex = curCarIndex;
		}
		if (carList[index].GetComponent<ColorSetting> ()) {
			guiController.colorPanel.SetActive(true);
		} else {
			guiController.colorPanel.SetActive(false);
		}
		if (carList[index].GetComponent<Rims> () && carList[index].GetComponent<Rims> ().enabled) {
			guiController.rimsPanel.SetActive(true);
		} else {
			guiController.rimsPanel.SetActive(false);
		}
		if (carList[index].GetComponent<Skin> () && carList[index].GetComponent<Skin> ().enabled) {
			guiController.skinPanel.SetActive(true);
		} else {
			guiController.skinPanel.SetActive(false);
		}
		// Saves the tuning of the car shown before and loads this one's.
		tuningController.SetCurrentCarGarage(GetCarTransform());
	}
	
	/// <summary>
	/// A car flagged locked is unlocked when its OPEN_CAR_PREF key with the index appended holds
	/// non-zero, e.g. index 2 with a stored 1. An unlocked car is never relocked here.
	/// </summary>
	private void CheckCarLock() {
		CarLocked carLock = carList[curCarIndex].GetComponent<CarLocked>();
		if (carLock.carLocked) {
			int val = PlayerPrefs.GetInt(Constants.OPEN_CAR_PREF + curCarIndex, 0);
			carLock.carLocked = (val == 0);
		}
		if (carLock.carLocked) {
			guiController.CarLocked(true);
			guiController.SetPrice(carLock.carPrice);
		} else {
			guiController.CarLocked(false);
		}
	}
	
	/// <summary>
	/// Called after the buy dialog confirms. The unlock is saved and the flag cleared before
	/// ShowCar, so the GUI switches to the unlocked state.
	/// </summary>
	public void PlayerBuyCar() {
		int price = carList[curCarIndex].GetComponent<CarLocked>().carPrice;
		money.AddMoney(-price, false);
		PlayerPrefs.SetInt(Constants.OPEN_CAR_PREF + curCarIndex, 1);
		carList[curCarIndex].GetComponent<CarLocked>().carLocked = false;
		ShowCar(curCarIndex);
		selCarIndex = curCarIndex;
	}

	public void PlayerBuyPart() {
		money.AddMoney(-tuningController.GetCurrentPartPrice(), false);
		tuningController.PlayerBuyPart();
	}

	public Transform GetCarTransform() {
		return carList[curCarIndex].transform;
	}

	public void OnBtnShop() {
		shop.SetActive(true);
	}

	public void OnBtnPurchase(int num) {
		FindObjectOfType<Purchaser>().BuyConsumable(num);
	}

	public void OnBtnColor(int num) {
		// Remembers the previous colour so RestoreColor can undo a preview that is not paid for.
		originColor = currentColor;
		currentColor = num;
		FindObjectOfType<ColorSettingGarage>().SetColor(currentColor);
	}

	public void PlayerWantBuyColor() {
		ColorSettingGarage colorSettingGarage = FindObjectOfType<ColorSettingGarage>();
		int playerMoney = money.GetMoney();
		int colorPrice = colorSettingGarage.GetCurrentColorPrice(currentColor);
		if (playerMoney >= colorPrice) {
			money.AddMoney(-colorPrice, false);
			// Writes 3 under "Color" plus the index, e.g. "Color4" for colour 4.
			PlayerPrefs.SetInt("Color" + currentColor, 3);
			colorSettingGarage.UnlockButton(currentColor);
			colorSettingGarage.SetColor(currentColor);
		} else {
			// With too little money the no-money dialog opens and the preview reverts to
			// originColor.
			guiController.dialogNoMoney.SetActive(true);
			RestoreColor();
		}
	}

	public void RestoreColor() {
		currentColor = originColor;
		FindObjectOfType<ColorSettingGarage>().SetColor(currentColor);
	}

	public void OnBtnRims(int num) {
		originRims = currentRims;
		currentRims = num;
		FindObjectOfType<RimsGarage>().SetRims(currentRims);
	}

	/// <summary>
	/// Same flow as PlayerWantBuyColor, with "Rims" keys and RestoreRims on failure.
	/// </summary>
	public void PlayerWantBuyRims() {
		RimsGarage rimsScript = FindObjectOfType<RimsGarage>();
		int playerMoney = money.GetMoney();
		int rimsPrice = rimsScript.GetCurrentRimsPrice(currentRims);
		if (playerMoney >= rimsPrice) {
			money.AddMoney(-rimsPrice, false);
			PlayerPrefs.SetInt("Rims" + currentRims, 3);
			rimsScript.UnlockButton(currentRims);
			rimsScript.SetRims(currentRims);
		} else {
			guiController.dialogNoMoney.SetActive(true);
			RestoreRims();
		}
	}

	public void RestoreRims() {
		currentRims = originRims;
		FindObjectOfType<RimsGarage>().SetRims(currentRims);
	}

	/// <summary>
	/// Credits purchased coins and switches ads off through AdsManager when one exists.
	/// </summary>
	public void PurchaseComplete(int moneyAmount) {
		money.AddMoney(moneyAmount, false);
		if (AdsManager.Instance) {
			AdsManager.Instance.DisableAds();
		}
	}

	public void OnBtnSkin(int num) {
		originSkin = currentSkin;
		currentSkin = num;
		FindObjectOfType<SkinGarage>().SetSkin(currentSkin);
	}

	/// <summary>
	/// Same flow as PlayerWantBuyColor, with "Skin" keys and RestoreSkin on failure.
	/// </summary>
	public void PlayerWantBuySkin() {
		SkinGarage skinScript = FindObjectOfType<SkinGarage>();
		int playerMoney = money.GetMoney();
		int skinPrice = skinScript.GetCurrentSkinPrice(currentSkin);
		if (playerMoney >= skinPrice) {
			money.AddMoney(-skinPrice, false);
			PlayerPrefs.SetInt("Skin" + currentSkin, 3);
			skinScript.UnlockButton(currentSkin);
			skinScript.SetSkin(currentSkin);
		} else {
			guiController.dialogNoMoney.SetActive(true);
			RestoreSkin();
		}
	}

	public void RestoreSkin() {
		currentSkin = originSkin;
		FindObjectOfType<SkinGarage>().SetSkin(currentSkin);
	}
}
