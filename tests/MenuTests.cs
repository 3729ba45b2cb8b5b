/*
 * Checks the start-up, the main menu, the loading scene, the ads manager and the menu's links
 * through player commands and printed output. Shown collects, from Output, lines containing "
 * shows " and keeps the second space-separated word, which names the ad network. Reopen loads a
 * scene and waits a tenth of a second so its start code has run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	List<string> Shown() { return Output.Where(l => l.Contains(" shows ")).Select(l => l.Split(' ')[1]).ToList(); }

	void Reopen(string scene)
	{
		Engine.LoadScene(scene);
		Run("wait 0.1");
	}

	[Fact]
	public void M1_init_sets_up_ads_and_opens_menu()
	{
		// Amazon configures AdColony and does not init UnityAds. A second Start on Google Play
		// inits UnityAds and still leaves only one AdsManager.
		Start(Market.Amazon);
		Assert.True(Printed("AdColony configured app app-am with zones zone-am, v4vc-am"));
		Assert.False(Printed("UnityAds initialized"));
		Start();
		Assert.True(Printed("UnityAds initialized with game id 1000001"));
		Assert.Equal(Constants.MENU_SCENE, Scene);
		Assert.Single(Object.FindObjectsOfType<AdsManager>());
		Assert.True(AdsManager.Instance);
	}

	[Fact]
	public void M2_play_and_free_ride_open_free_ride_through_loading()
	{
		foreach (string button in new[] { "Play", "FreeRide" })
		{
			Start();
			Run("click " + button);
			Assert.Equal(Constants.LOAD_SCENE, Scene);
			Run("wait 2");
			Assert.Equal(Constants.GAME_SCENE, Scene);
		}
	}

	[Fact]
	public void M3_garage_opens_through_loading()
	{
		Start();
		Run("click Garage");
		Assert.Equal(Constants.LOAD_SCENE, Scene);
		Run("wait 2");
		Assert.Equal(Constants.GARAGE_SCENE, Scene);
	}

	[Fact]
	public void M4_level_locked_until_previous_complete()
	{
		Start();
		// Level 2 stays disabled behind its lock until race1Complete is saved; after a reopen its
		// lock child is hidden and it loads race2 through the loading scene.
		Run("wait 0.1", "click Level2");
		Assert.Contains("[Level2] (disabled)\n        Lock", Screen);
		Assert.Equal(Constants.MENU_SCENE, Scene);
		PlayerPrefs.SetInt("race1Complete", 1);
		Reopen(Constants.MENU_SCENE);
		Assert.False(Find("Level2").transform.GetChild(0).gameObject.activeSelf);
		Run("click Level2");
		Assert.Equal(Constants.LOAD_SCENE, Scene);
		Run("wait 2");
		Assert.Equal("race2", Scene);
	}

	[Fact]
	public void M5_quality_highlighted_saved_and_panel_closes()
	{
		Start();
		// Quality 2 lights High in green, greys Medium, saves 2 and closes the panel after one
		// second, shown open at 0.9 s and gone at 1.0 s.
		Run("click Settings", "click Quality 2");
		Assert.Contains("High: \"High\" #00FF00", Screen);
		Assert.Contains("Medium: \"Medium\" #C9C9C9", Screen);
		Assert.Equal(2, PlayerPrefs.GetInt("Quality"));
		Run("wait 0.9");
		Assert.Contains("SettingsPanel", Screen);
		Run("wait 0.1");
		Assert.DoesNotContain("SettingsPanel", Screen);
		Reopen(Constants.MENU_SCENE);
		Assert.Equal(Color.green, Find("High").GetComponent<Text>().color);
		Engine.LoadScene(Constants.GAME_SCENE);
		// The saved High quality sets the game camera's far clip plane to 350.
		Assert.Equal(350f, Object.FindObjectOfType<Camera>().farClipPlane);
	}

	[Fact]
	public void M6_escape_opens_exit_dialog_and_yes_quits()
	{
		Start();
		Run("key Escape");
		Assert.Contains("Exit the game?", Screen);
		Run("click No");
		Assert.DoesNotContain("ExitDlg", Screen);
		Run("key Escape", "click Yes");
		Assert.True(Printed("[quit]") && Engine.QuitRequested);
	}

	[Fact]
	public void M7_links_open_their_addresses_per_market()
	{
		var more = new Dictionary<Market, string> { { Market.GooglePlay, "googleplay" }, { Market.Amazon, "amazon" }, { Market.AppStore, "appstore" } };
		foreach (var m in more)
		{
			Start(m.Key);
			Output.Clear();
			// All four clicks must print URL lines in this order, with the More link depending on
			// the market.
			Run("click Rate", "click More", "click Join", "click Join2");
			Assert.Equal(new[] { Constants.RATE_LINK, "https://publisher.example/games/" + m.Value, Constants.VK_LINK, Constants.FB_LINK },
				Output.Where(l => l.StartsWith("[url] ")).Select(l => l.Substring(6)));
		}
	}

	[Fact]
	public void M8_disable_ads_button_and_test_paid_purchase()
	{
		// Amazon shows no DisableAds button. On Google Play a completed purchase pays 10000 and
		// removes it.
		Start(Market.Amazon);
		Assert.DoesNotContain("DisableAds", Screen);
		Start();
		Run("wait 0.1", "click DisableAds");
		Assert.True(Printed("did not complete"));
		Assert.Contains("[DisableAds]", Screen);
		Purchaser.CompletePurchasesInTests = true;
		Run("click DisableAds");
		Assert.Equal(10000, PlayerPrefs.GetInt(Constants.MONEY_PREF));
		Assert.DoesNotContain("DisableAds", Screen);
		// a new launch: a fresh AdsManager reads the saved flag
		Object.DestroyImmediate(AdsManager.Instance.gameObject);
		Reopen(Constants.INIT_SCENE);
		Assert.Equal(Constants.MENU_SCENE, Scene);
		Assert.DoesNotContain("DisableAds", Screen);
		// After the relaunch no interstitial is shown in 40 seconds.
		Run("wait 40");
		Assert.Empty(Shown());
	}

	[Fact]
	public void M9_interstitials_after_9s_then_spaced_by_delay()
	{
		Start();
		// A request at 8.8 s is not shown. One ad has shown by 30.3 s, still only one by 100.3 s,
		// and a second by 106.3 s.
		Run("wait 8.8");
		AdsManager.Instance.ShowAds(Location.Garage);
		Assert.Empty(Shown());
		Run("wait 21.5");
		Assert.Single(Shown());
		Run("wait 70");
		Assert.Single(Shown());
		Run("wait 6");
		Assert.Equal(2, Shown().Count);
	}

	[Fact]
	public void Interstitial_switches_rotation_and_fallbacks_per_market()
	{
		var expected = new Dictionary<Market, string> { { Market.GooglePlay, "UnityAds UnityAds Chartboost UnityAds" }, { Market.Amazon, "Chartboost AdColony Chartboost AdColony" } };
		foreach (var m in expected)
		{
			Start(m.Key);
			Output.Clear();
			AdsManager ads = AdsManager.Instance;
			// With no delay and no garage ads, each of the six requests after nine seconds shows
			// one ad except the Garage one, so five networks are listed.
			ads.delayBetweenAds = 0;
			ads.adsInGarage = false;
			Run("wait 9.1");
			ads.ShowAds(Location.Garage);
			Assert.Empty(Shown());
			foreach (Location loc in new[] { Location.Loading, Location.MainMenu, Location.MissionEnd, Location.Garage, Location.Loading, Location.Pause })
			{
				ads.ShowAds(loc);
				Run("wait 0.1");
			}
			Assert.Equal(m.Value + " Chartboost", string.Join(" ", Shown()));
		}
	}

	[Fact]
	public void Rewarded_video_rotation_and_fallbacks_per_market()
	{
		var expected = new Dictionary<Market, string> { { Market.GooglePlay, "True True True True UnityAds UnityAds Chartboost UnityAds" }, { Market.Amazon, "False True True True AdColony Chartboost AdColony" } };
		foreach (var m in expected)
		{
			Start(m.Key);
			Reopen(Constants.GARAGE_SCENE);
			Output.Clear();
			int coins = PlayerPrefs.GetInt(Constants.MONEY_PREF);
			// Asks for four rewarded videos. On Google Play all four show; on Amazon the first
			// returns false and three show. Each shown video pays 1000.
			var answers = Enumerable.Range(0, 4).Select(i => AdsManager.Instance.ShowAdsReward().ToString()).ToList();
			Assert.Equal(m.Value, string.Join(" ", answers.Concat(Shown())));
			Assert.Equal(coins + 1000 * Shown().Count, PlayerPrefs.GetInt(Constants.MONEY_PREF));
		}
	}

	[Fact]
	public void L1_loading_opens_stored_scene_after_delay_or_at_30s()
	{
		Start();
		// The loading scene opens the stored scene after more than 1.4 s and by 1.6 s. With
		// WaitAds(true) it holds until after 29.5 s and opens by 30.1 s.
		Run("click Garage", "wait 1.4");
		Assert.Equal(Constants.LOAD_SCENE, Scene);
		Run("wait 0.2");
		Assert.Equal(Constants.GARAGE_SCENE, Scene);
		Reopen(Constants.LOAD_SCENE);
		Object.FindObjectOfType<LevelLoader>().WaitAds(true);
		Run("wait 29.5");
		Assert.Equal(Constants.LOAD_SCENE, Scene);
		Run("wait 0.6");
		Assert.Equal(Constants.GARAGE_SCENE, Scene);
	}
}
