/*
 * Opens the garage with a given money pref and checks browsing and buying cars, colours, rims,
 * skins and tuning parts, free coins, the coin shop, and which choices are saved. Garage runs
 * Start first, sets the money and then calls Load. Load loads the garage scene and steps the
 * engine once so the scene's start code has run before the first command. Pref defaults to -1, so
 * a key that was never written is told apart from 0. Locked takes a button's first child Image
 * being enabled as its lock.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests : GameTest
{
	void Garage(int money = 0, Market market = Market.GooglePlay)
	{
		Start(market);
		PlayerPrefs.SetInt(Constants.MONEY_PREF, money);
		Load();
	}

	static void Load()
	{
		Engine.LoadScene(Constants.GARAGE_SCENE);
		Engine.Step();
	}

	static int Pref(string key) { return PlayerPrefs.GetInt(key, -1); }
	static Color Body { get { return Find("Body").GetComponent<Renderer>().sharedMaterial.color; } }
	static bool Shown(string name) { return Find(name).activeInHierarchy; }
	static bool Rim(int set) { return Find("Wheel0").transform.Find("Rims" + set).gameObject.activeSelf; }
	static bool Locked(string button) { return Find(button).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled; }

	[Fact]
	public void G1_browse_wraps_and_shows_locked_car()
	{
		// Prev from car 0 wraps to car 2, locked at 3000; Next from car 2 wraps back to car 0,
		// which is owned and shows no Buy.
		Garage();
		Run("click Prev");
		Assert.True(Shown(Constants.carName[2]));
		Assert.Contains("Price: \"price : 3000\"", Screen);
		Assert.Contains("CarLock", Screen);
		Assert.Contains("[Buy]", Screen);
		Run("click Next");
		Assert.True(Shown(Constants.carName[0]));
		Assert.DoesNotContain("[Buy]", Screen);
	}

	[Fact]
	public void G2_buy_car_with_and_without_coins()
	{
		Garage();
		// Car 1 cannot be bought with 0 coins. With 1000 the purchase leaves 200, so car 1 costs
		// 800; Exit then saves it as selected.
		Run("click Next", "click Buy");
		Assert.Contains("NoMoneyDlg", Screen);
		PlayerPrefs.SetInt(Constants.MONEY_PREF, 1000);
		Run("click NoMoneyOk", "click Buy", "click BuyYes");
		Assert.Equal(200, Pref(Constants.MONEY_PREF));
		Assert.Equal(1, Pref(Constants.OPEN_CAR_PREF + 1));
		Assert.DoesNotContain("[Buy]", Screen);
		Run("click Exit");
		Assert.Equal(1, Pref(Constants.SELECTED_CAR_PREF));
	}

	[Fact]
	public void G3_locked_car_not_saved_as_selected()
	{
		Garage();
		PlayerPrefs.SetInt(Constants.OPEN_CAR_PREF + 2, 1);
		// From car 0 two Prevs reach car 1, which is still locked, so leaving by Escape writes no
		// selection. After the reload one Prev reaches car 2, which is open, and Exit saves 2.
		Run("click Prev", "click Prev", "key Escape");
		Assert.Equal(Constants.MENU_SCENE, Scene);
		Assert.Equal(-1, Pref(Constants.SELECTED_CAR_PREF));
		Load();
		Run("click Prev", "click Exit");
		Assert.Equal(Constants.MENU_SCENE, Scene);
		Assert.Equal(2, Pref(Constants.SELECTED_CAR_PREF));
	}

	[Fact]
	public void G4_colours_preview_save_and_buy()
	{
		Garage(350);
		// Colour 1 previews red before it is paid for. Buying it and colour 2 at 150 each takes
		// 350 down to 50.
		Run("click Color1");
		Assert.Equal(Color.red, Body);
		Assert.Contains("Price: \"price : 150\"", Screen);
		Run("click ColorYes", "click Color2", "click ColorYes");
		Assert.Equal(50, Pref(Constants.MONEY_PREF));
		Assert.Equal(2, Pref(Constants.CAR_COLOR_PREF));
		Assert.False(Locked("Color1"));
		// Two spends within the second of a flash: the money label still goes back to its own colour.
		Run("wait 1.1");
		Assert.Equal(Color.white, Find("Money").GetComponent<UnityEngine.UI.Text>().color);
		// With 50 coins colour 3 cannot be bought: the buy dialog gives way to NoMoneyDlg and the
		// blue preview stays until a colour is picked.
		Run("click Color3", "click ColorYes");
		Assert.Contains("NoMoneyDlg", Screen);
		Assert.DoesNotContain("BuyColorDlg", Screen);
		Assert.Equal(Color.blue, Body);
		// Colour 0 is owned, so clicking it saves pref 0 without any dialog.
		Run("click NoMoneyOk", "click Color0");
		Assert.Equal(0, Pref(Constants.CAR_COLOR_PREF));
		Assert.DoesNotContain("Dlg", Screen);
	}

	[Fact]
	public void G5_rims_preview_and_buy()
	{
		// Rims 1 cost exactly the 200 given, leaving 0.
		Garage(200);
		Run("click Rims1");
		Assert.True(Rim(1));
		Assert.Contains("BuyRimsDlg", Screen);
		Run("click RimsYes");
		Assert.Equal(0, Pref(Constants.MONEY_PREF));
		Assert.Equal(1, Pref(Constants.CAR_RIMS_PREF));
		Assert.False(Locked("Rims1"));
	}

	[Fact]
	public void G6_skins_colour_panel_only_with_skin_0()
	{
		Garage(300);
		// A skin other than 0 hides the colour panel; going back to skin 0 shows it again.
		Run("click Skin1");
		Assert.DoesNotContain("ColorPanel", Screen);
		Assert.Equal("camo", Find("Body").GetComponent<Renderer>().sharedMaterial.mainTexture.name);
		Run("click SkinYes");
		Assert.Equal(1, Pref(Constants.CAR_SKIN_PREF));
		Assert.False(Locked("Skin1"));
		Run("click Skin0");
		Assert.Contains("ColorPanel", Screen);
	}

	[Fact]
	public void G7_tuning_part_price_buy_and_kept()
	{
		Garage(300);
		// Part 2 costs 500, more than the 300 held. Part 1 leaves 50, so it costs 250.
		Run("click Spoiler", "click Part2");
		Assert.Contains("PartPrice: \"price : 500\"", Screen);
		Run("click BuyPart");
		Assert.Contains("NoMoneyDlg", Screen);
		Run("click NoMoneyOk", "click Part1", "click BuyPart", "click PartYes");
		Assert.Equal(50, Pref(Constants.MONEY_PREF));
		Assert.Contains("Installed", Screen);
		Assert.True(Shown("SpoilerLip(Clone)"));
		Run("click Exit");
		// The part is saved per car only on Exit. After the reload part 1 is unlocked and part 2
		// still locked, and the game scene fits the part on the player-tagged car.
		Assert.Equal("000100000", PlayerPrefs.GetString(Constants.INSTALLED_PARTS_PREF + 0));
		Load();
		Run("click Spoiler");
		Assert.False(Locked("Part1"));
		Assert.True(Locked("Part2"));
		Run("key Escape");
		Engine.LoadScene(Constants.GAME_SCENE);
		Run("wait 1");
		Assert.True(GameObject.FindGameObjectWithTag(Constants.PLAYER_TAG).transform.Find("SpoilerLip(Clone)").gameObject.activeSelf);
	}

	[Fact]
	public void G8_free_coins_first_no_video_then_reward()
	{
		// On Amazon the garage offers free coins and no shop. The first video request finds no
		// video and pays nothing; the second pays 1000.
		Garage(0, Market.Amazon);
		Assert.DoesNotContain("[Shop]", Screen);
		Run("click FreeCoins", "click Watch");
		Assert.Contains("NoVideoDlg", Screen);
		Assert.Equal(0, Pref(Constants.MONEY_PREF));
		Run("click NoVideoOk", "click FreeCoins", "click Watch");
		Assert.Equal(1000, Pref(Constants.MONEY_PREF));
	}

	[Fact]
	public void G9_coin_shop_sends_packs_to_the_store()
	{
		// On Google Play there is a shop and no free coins. A purchase that does not complete pays
		// nothing; once completed, pack 1 pays 15000 and turns ads off.
		Garage();
		Assert.DoesNotContain("[FreeCoins]", Screen);
		Run("click Shop", "click Pack1");
		Assert.True(Printed("purchase of pack 1 did not complete"));
		Assert.Equal(0, Pref(Constants.MONEY_PREF));
		Purchaser.CompletePurchasesInTests = true;
		Run("click Pack1");
		Assert.Equal(15000, Pref(Constants.MONEY_PREF));
		Assert.False(AdsManager.Instance.GetAdsEnabled());
	}

	[Fact]
	public void Refused_or_unpaid_buys_restore_the_owned_look()
	{
		Start();
		// A saved skin past the last one stands for the last.
		PlayerPrefs.SetInt("Skin2", 3);
		PlayerPrefs.SetInt(Constants.CAR_SKIN_PREF, 3);
		Load();
		// Refusing skin 1 restores the last skin and saves the clamped index 2 in place of 3.
		Run("click Skin1", "click SkinNo");
		Assert.Equal("flames", Find("Body").GetComponent<Renderer>().sharedMaterial.mainTexture.name);
		Assert.Equal(2, Pref(Constants.CAR_SKIN_PREF));
		// Rims 2 cannot be paid with no money; closing the no-money dialog restores rims 0.
		Run("click Skin0", "click Rims2", "click RimsYes", "click NoMoneyOk");
		Assert.True(Rim(0));
		Assert.False(Rim(2));
		Run("click Color4", "click ColorNo");
		Assert.Equal(Color.white, Body);
		Assert.DoesNotContain("Dlg", Screen);
		// A colour preview left by Escape is not saved: the pref stays 0.
		Run("click Color4", "key Escape");
		Assert.Equal(0, Pref(Constants.CAR_COLOR_PREF));
	}

	[Fact]
	public void Tuning_config_saved_per_car_without_previews()
	{
		Start();
		PlayerPrefs.SetInt(Constants.OPEN_CAR_PREF + 1, 1);
		for (int car = 0; car < 2; car++)
		{
			PlayerPrefs.SetInt(Constants.LOCKED_PARTS_PREF + car + "01", 1);
			PlayerPrefs.SetString(Constants.INSTALLED_PARTS_PREF + car, "100000000");
		}
		Load();
		// Previews on car 0 and car 1 leave both saved part strings unchanged on Exit, while car 1
		// still shows its installed sport bumper.
		Run("click Part1", "click Next");
		Assert.True(Find(Constants.carName[1]).transform.Find("BumperFrontSport(Clone)").gameObject.activeSelf);
		Run("click Part2", "click Prev", "click Exit");
		Assert.Equal("100000000", PlayerPrefs.GetString(Constants.INSTALLED_PARTS_PREF + 0));
		Assert.Equal("100000000", PlayerPrefs.GetString(Constants.INSTALLED_PARTS_PREF + 1));
	}

	[Fact]
	public void Car_without_a_category_or_with_fewer_colour_buttons_opens()
	{
		Start();
		Engine.LoadScene(Constants.GARAGE_SCENE);
		Transform car = Find(Constants.carName[0]).transform;
		// The car is changed after the scene loads and before its first step: its Spoiler category
		// is removed and its colour buttons cut to four.
		Object.DestroyImmediate(car.Find("Tuning/Spoiler").gameObject);
		ColorSettingGarage paint = car.GetComponent<ColorSettingGarage>();
		paint.t_Button = paint.t_Button.Take(4).ToArray();
		Engine.Step();
		// The fourth colour button, index 3, still gets its lock.
		Assert.True(Locked("Color3"));
		Run("click Spoiler");
		Assert.DoesNotContain("[Part0]", Screen);
		Run("click Hood");
		Assert.Contains("[Part0]", Screen);
	}
}
