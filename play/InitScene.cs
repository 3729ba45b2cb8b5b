/*
 * Builds the init scene: one AdsManager set up for the given market with the ad ids of every
 * store, ads allowed in every place, and the menu scene as its levelName.
 */
using UnityEngine;

/// <summary>init: the AdsManager for the market, which opens the menu.</summary>
public static class InitScene
{
	public static void Build(Market market)
	{
		Editor.Add<AdsManager>(Editor.Obj("AdsManager"), a =>
		{
			a.market = market;
			a.adcolonyAppId_GP = "app-gp"; a.adcolonyZone_GP = "zone-gp"; a.adcolonyZoneV4VC_GP = "v4vc-gp";
			a.adcolonyAppId_Amazon = "app-am"; a.adcolonyZone_Amazon = "zone-am"; a.adcolonyZoneV4VC_Amazon = "v4vc-am";
			a.adcolonyAppId_AppStore = "app-ios"; a.adcolonyZone_AppStore = "zone-ios"; a.adcolonyZoneV4VC_AppStore = "v4vc-ios";
			a.unityadsGameId_GP = "1000001"; a.unityadsGameId_AppStore = "1000002";
			a.unityadsZoneV4VC = "rewardedVideo"; a.unityadsDefaultZone = "video";
			a.adsInMainMenu = a.adsInGarage = a.adsInLoading = a.adsAtPause = a.adsAtMissionEnd = a.adsInGame = true;
			a.delayBetweenAds = 60;
			a.autoLoadNextScene = true;
			a.levelName = Constants.MENU_SCENE;
			// AdColony's ShowAd pays a reward only for zones found in this list, so without it
			// these rewarded zones would grant nothing.
			AdColony.Ads.RewardedZones.AddRange(new[] { a.adcolonyZoneV4VC_GP, a.adcolonyZoneV4VC_Amazon, a.adcolonyZoneV4VC_AppStore });
		});
	}
}
