/*
 * Builds the garage scene: MAIN holds the garage, GUI, tuning, money, purchase and ads
 * controllers, and Build fills their fields with the canvas, shop panels and dialogs it makes.
 * Three cars are built under a turntable that the camera targets, each with the garage versions of
 * the colour, rim and skin components plus the tuning child from Cars. Shop and Dialog build the
 * repeated buttons, and each click reaches a controller method through a lambda.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>garage: three cars on a turntable (car 0 owned), their shop (colours, rims, skins, tuning parts), free coins and the coin shop.</summary>
public static class GarageScene
{
	/// <summary>
	/// One price per shop button, with index 0 free in each. ColorPrices has five entries for
	/// Cars.Palette's five colours, and RimPrices and SkinPrices have three each for the three rim
	/// sets and skins; changing a length changes how many buttons Shop makes.
	/// </summary>
	static readonly int[] CarPrices = { 0, 800, 3000 }, ColorPrices = { 0, 150, 150, 200, 250 }, RimPrices = { 0, 200, 300 }, SkinPrices = { 0, 300, 400 };

	public static void Build()
	{
		GameObject main = Editor.Obj("MAIN");
		main.tag = Constants.MAIN_TAG;
		GarageGUIController gui = Editor.Add<GarageGUIController>(main);
		GarageController garage = Editor.Add<GarageController>(main);
		Editor.Add<PlayerMoney>(main);
		TuningController tuning = Editor.Add<TuningController>(main, t => t.isGarage = true);
		Editor.Add<Purchaser>(main, p => p.coins = new[] { 5000, 15000, 50000 });
		Editor.Add<AdsPeriodically>(main, a => { a.loc = Location.Garage; a.timeToShowAds = 30; });

		Transform canvas = Editor.Ui("Canvas", null).transform;
		gui.moneyTxt = Editor.Label("Money", canvas);
		Transform bar = Editor.Ui("CarBar", canvas).transform;
		Editor.Button("Prev", bar, garage.OnBtnPrev);
		Editor.Button("Next", bar, garage.OnBtnNext);
		Editor.Button("Exit", bar, garage.OnBtnExit);
		gui.selectLbl = Editor.Label("Selected", bar, "selected", false).gameObject;
		gui.lockIcon = Editor.Picture("CarLock", bar, false).gameObject;
		gui.priceLbl = Editor.Label("Price", bar, "", false).gameObject;
		gui.buyBtn = Editor.Button("Buy", bar, garage.OnBtnBuy, false).gameObject;
		garage.freeBtn = Editor.Button("FreeCoins", canvas, garage.OnBtnFreeCoins, false).gameObject;
		garage.shopBtn = Editor.Button("Shop", canvas, garage.OnBtnShop, false).gameObject;
		garage.shop = Editor.Ui("ShopPanel", canvas, false);
		// Pack n passes n, the index into Purchaser's coins set above.
		for (int i = 0; i < 3; i++) { int n = i; Editor.Button("Pack" + i, garage.shop.transform, () => garage.OnBtnPurchase(n)); }
		Editor.Button("CloseShop", garage.shop.transform, () => garage.shop.SetActive(false));

		gui.colorPanel = Editor.Ui("ColorPanel", canvas);
		tuning.colorPanel = Editor.Ui("Palette", gui.colorPanel.transform).transform;
		// A colour click goes to both controllers, garage first; the colour dialog's No likewise
		// restores both.
		TuningButton[] colors = Shop("Color", tuning.colorPanel, ColorPrices, n => { garage.OnBtnColor(n); tuning.OnBtnColor(n); });
		gui.rimsPanel = Editor.Ui("RimsPanel", canvas);
		TuningButton[] rims = Shop("Rims", gui.rimsPanel.transform, RimPrices, garage.OnBtnRims);
		gui.skinPanel = Editor.Ui("SkinPanel", canvas);
		TuningButton[] skins = Shop("Skin", gui.skinPanel.transform, SkinPrices, garage.OnBtnSkin);
		tuning.categoriesPanel = Editor.Ui("Categories", canvas).transform;
		// One button per Cars.Parts category, passing its index, which is also its
		// CarPartCategories value.
		for (int i = 0; i < Cars.Parts.Length; i++) { int n = i; Editor.Button(((CarPartCategories)i).ToString(), tuning.categoriesPanel, () => tuning.OnBtnCategory(n)); }
		tuning.partsPanel = Editor.Ui("Parts", canvas).transform;
		// Three part buttons, the most parts any category in Cars.Parts has, each with the Lock
		// child from LockedButton.
		for (int i = 0; i < 3; i++) { int n = i; Editor.LockedButton("Part" + i, tuning.partsPanel, () => tuning.OnBtnPart(n)); }
		Transform partInfo = Editor.Ui("PartInfo", canvas).transform;
		gui.partPriceLbl = Editor.Label("PartPrice", partInfo, "", false).gameObject;
		gui.partBuyBtn = Editor.Button("BuyPart", partInfo, garage.OnBtnBuyPart, false).gameObject;
		gui.partInstalledLbl = Editor.Label("Installed", partInfo, "installed", false).gameObject;

		gui.dialogBuying = Dialog(canvas, "BuyCarDlg", "Buy this car?", "BuyYes", garage.PlayerBuyCar, "BuyNo", null);
		gui.dialogBuyingPart = Dialog(canvas, "BuyPartDlg", "Buy this part?", "PartYes", garage.PlayerBuyPart, "PartNo", null);
		gui.dialogBuyingColor = Dialog(canvas, "BuyColorDlg", "Buy this colour?", "ColorYes", garage.PlayerWantBuyColor, "ColorNo", () => { garage.RestoreColor(); tuning.RestoreColor(); });
		gui.dialogBuyingRims = Dialog(canvas, "BuyRimsDlg", "Buy these rims?", "RimsYes", garage.PlayerWantBuyRims, "RimsNo", garage.RestoreRims);
		gui.dialogBuyingSkin = Dialog(canvas, "BuySkinDlg", "Buy this skin?", "SkinYes", garage.PlayerWantBuySkin, "SkinNo", garage.RestoreSkin);
		// With no yes action and no second button, these two dialogs only show an OK that closes
		// them.
		gui.dialogNoMoney = Dialog(canvas, "NoMoneyDlg", "Not enough coins", "NoMoneyOk", null, null, null);
		gui.dialogNoVideo = Dialog(canvas, "NoVideoDlg", "No video available, try later", "NoVideoOk", null, null, null);
		gui.dialogFreeCoins = Dialog(canvas, "FreeCoinsDlg", "Watch a video for 1000 coins?", "Watch", garage.OnBtnShowRewardedVideo, "NoThanks", null);

		Transform turntable = Editor.Obj("Turntable").transform;
		Editor.Add<EVP.VehicleCameraController>(Editor.Obj("Camera"), c => c.target = turntable);
		Material[] skinMats = Cars.Skins();
		for (int i = 0; i < 3; i++)
		{
			// Car n becomes carList[n] and is named Constants.carName[n]; only car 0 starts
			// unlocked, at price 0. All three cars share the same colour, rim and skin button
			// arrays and the same skin materials.
			int n = i;
			GameObject car = Editor.Obj(Constants.carName[i], turntable);
			garage.carList.Add(car);
			Editor.Add<CarLocked>(car, l => { l.carLocked = n > 0; l.carPrice = CarPrices[n]; l.carIndex = n; });
			MeshRenderer body = Editor.Mesh("Body", car.transform, skinMats[0]);
			Rims.CarRims[] sets = Cars.Wheels(car.transform);
			ColorSettingGarage paint = Editor.Add<ColorSettingGarage>(car, c => { c.simpleCarMat = skinMats[0]; c.body = body; c.carColors = Cars.Palette; c.colorBtns = new Transform[0]; c.btnOpacity = 1; c.t_Button = colors; });
			Editor.Add<RimsGarage>(car, r => { r.carRims = sets; r.t_Button = rims; });
			Editor.Add<SkinGarage>(car, s => { s.carSkins = skinMats; s.colorableParts = new[] { body.transform }; s.t_button = skins; });
			// Called after paint and the wheels exist, with isGarage true.
			Cars.Tuning(car.transform, paint, true);
		}
	}

	/// <summary>
	/// Makes one LockedButton per price, named name plus its index, each passing its index to
	/// onClick; the returned TuningButtons pair each button's transform with its price.
	/// </summary>
	static TuningButton[] Shop(string name, Transform panel, int[] prices, Action<int> onClick)
	{
		TuningButton[] buttons = new TuningButton[prices.Length];
		for (int i = 0; i < prices.Length; i++)
		{
			int n = i;
			buttons[i] = new TuningButton { button = Editor.LockedButton(name + i, panel, () => onClick(n)).transform, price = prices[i] };
		}
		return buttons;
	}

	/// <summary>A closed dialog with its buttons (no second one: an OK); each closes it first.</summary>
	static GameObject Dialog(Transform canvas, string name, string question, string yesName, Action yes, string noName, Action no)
	{
		// Because a button hides the dialog before its action runs, an action that shows the
		// dialog again leaves it open; a null action only closes it.
		GameObject dlg = Editor.Ui(name, canvas, false);
		Editor.Label("Question", dlg.transform, question);
		Editor.Button(yesName, dlg.transform, () => { dlg.SetActive(false); if (yes != null) yes(); });
		if (noName != null) Editor.Button(noName, dlg.transform, () => { dlg.SetActive(false); if (no != null) no(); });
		return dlg;
	}
}
