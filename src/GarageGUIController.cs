/*
 * Holds the garage screen's labels, buttons and dialogs and offers small methods that show them or
 * set their text. Besides these references it only remembers the money label's starting colour,
 * captured in Awake and restored by ChangeColor.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GarageGUIController : MonoBehaviour {
	public GameObject selectLbl;
	public GameObject priceLbl;
	public GameObject buyBtn;
	public GameObject lockIcon;
	public GameObject colorPanel;
	public GameObject rimsPanel;
	public GameObject skinPanel;
	public GameObject dialogBuying;
	public GameObject dialogBuyingPart;
	public GameObject dialogBuyingColor;
	public GameObject dialogBuyingRims;
	public GameObject dialogBuyingSkin;
	public GameObject dialogNoMoney;
	public GameObject dialogNoVideo;
	public GameObject dialogFreeCoins;
	public GameObject partPriceLbl;
	public GameObject partBuyBtn;
	public GameObject partInstalledLbl;

	public Text moneyTxt;

	private string prefacePrice = "price : ";
	private Color moneyColor;

	void Awake() {
		moneyColor = moneyTxt.color;
	}

	/// <summary>
	/// selectLbl is hidden in both states; the price, buy button and lock icon show only for a
	/// locked car.
	/// </summary>
	public void CarLocked(bool locked) {
		selectLbl.SetActive(false);
		priceLbl.SetActive(locked);

		buyBtn.SetActive(locked);
		lockIcon.SetActive(locked);
	}
	
	public void SetPrice(int price) {
		// For example, 5000 gives "price : 5000".
		priceLbl.GetComponent<Text>().text = prefacePrice + price;
	}

	public void ShowDialogBuying() {
		dialogBuying.SetActive(true);
	}

	public void ShowDialogNoMoney() {
		dialogNoMoney.SetActive(true);
	}

	public void ShowDialogNoVideo() {
		dialogNoVideo.SetActive(true);
	}

	public void ShowDialogFreeCoins() {
		dialogFreeCoins.SetActive(true);
	}

	public void ShowMoney(string message) {
		moneyTxt.text = message;
	}
	
	/// <summary>
	/// The label takes the given colour for one second, then goes back to its own colour.
	/// </summary>
	public void ShowMoney(string message, Color clr) {
		moneyTxt.text = message;
		// Started by name, so the colour is reset one second after this call.
		StartCoroutine("ChangeColor", clr);
	}

	private IEnumerator ChangeColor(Color clr) {
		moneyTxt.color = clr;
		yield return new WaitForSeconds(1);
		moneyTxt.color = moneyColor;
	}

	/// <summary>
	/// Price and buy button replace the installed label; ShowInstalled does the reverse.
	/// </summary>
	public void ShowPartPrice(string price) {
		partPriceLbl.SetActive(true);
		partPriceLbl.GetComponent<Text>().text = prefacePrice + price;
		
		partBuyBtn.SetActive(true);
		partInstalledLbl.SetActive(false);
	}

	public void ShowInstalled() {
		partPriceLbl.SetActive(false);
		partBuyBtn.SetActive(false);
		
		partInstalledLbl.SetActive(true);
	}

	public void ShowDialogBuyingColor() {
		dialogBuyingColor.SetActive(true);
	}

}
