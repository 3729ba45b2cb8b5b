using UnityEngine;

/// <summary>init: the AdsManager for the market, which opens the menu.</summary>
public static class InitScene
{
	public static void Build(Market market)
	{
		Editor.Add<AdsManager>(Editor.Obj("AdsManager"), a =>
		{
			a.market = market;
			a.autoLoadNextScene = true;
			a.levelName = Constants.MENU_SCENE;
		});
	}
}
