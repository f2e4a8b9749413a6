/*
 * Covers the exchange offers and the quick boost on fresh scenes. Clicking an offer trades one
 * currency for the other, saves both balances and shows a collected pop-up, while a shortfall
 * opens a warning instead. GoBack swaps cameras and closes the panel after a delay. The quick
 * boost sets the race count, or routes to the out-of-coins pop-up when gold is short.
 */
using UnityEngine;
using Xunit;

public class OfferTests
{
	static Scene Open ()
	{
		var s = Fresh.Scene ();
		s.Offers.gameObject.SetActive (true);
		return s;
	}

	[Fact]
	public void OffersShowCostAndPayoutAndExchangeBothWays ()
	{
		var s = Open ();
		Assert.Equal ("10", s.OfferGold._toconvert.text);
		Assert.Equal ("1000", s.OfferGold._inreturn.text);
		Assert.Equal ("800", s.OfferSilver._toconvert.text);
		Assert.Equal ("5", s.OfferSilver._inreturn.text);

		// The gold offer spends 10 of 100 gold for 1000 silver, leaving 90 gold and 2000 silver.
		// The pop-up shows the silver icon and the amount received.
		s.OfferGold.gameObject.SendMessage ("OnClick");
		Assert.Equal (90, s.Data.CurrentGoldCoins);
		Assert.Equal (2000, s.Data.CurrentCoins);
		Assert.Equal (2000, PlayerPrefs.GetInt (s.Data.CoinsPref));
		Assert.Equal (90, PlayerPrefs.GetInt (s.Data.GoldCoinsPref));
		Assert.True (s.Offers.CoinsCollectedPopUP.Shown () && !s.Offers.MyContent.Shown ());
		Assert.True (s.Offers.Silver.Shown () && !s.Offers.Gold.Shown ());
		Assert.Equal ("1000", s.Offers.Coins.text);

		s.Offers.ExchangedPopUPBack ();
		Assert.True (s.Offers.MyContent.Shown () && !s.Offers.CoinsCollectedPopUP.Shown ());

		// The silver offer then spends 800 of 2000 silver for 5 gold, leaving 1200 silver and 95
		// gold.
		s.OfferSilver.gameObject.SendMessage ("OnClick");
		Assert.Equal (95, s.Data.CurrentGoldCoins);
		Assert.Equal (1200, s.Data.CurrentCoins);
		Assert.Equal (95, PlayerPrefs.GetInt (s.Data.GoldCoinsPref));
		Assert.True (s.Offers.Gold.Shown () && !s.Offers.Silver.Shown ());
		Assert.Equal ("5", s.Offers.Coins.text);
	}

	[Fact]
	public void ShortOfCoinsTheWarningOpensAndNothingMoves ()
	{
		var s = Open ();
		// Each balance sits one below its offer's cost. The coins key is never written because
		// PlayerPrefs start empty.
		s.Data.CurrentGoldCoins = 9;
		s.Data.CurrentCoins = 799;
		s.OfferGold.gameObject.SendMessage ("OnClick");
		Assert.True (s.Offers.OutofCoinsWarning.Shown ());
		s.Offers.OutofCoinsWarning.SetActive (false);
		s.OfferSilver.gameObject.SendMessage ("OnClick");
		Assert.True (s.Offers.OutofCoinsWarning.Shown ());
		Assert.Equal (9, s.Data.CurrentGoldCoins);
		Assert.Equal (799, s.Data.CurrentCoins);
		Assert.False (s.Offers.CoinsCollectedPopUP.Shown ());
		Assert.False (PlayerPrefs.HasKey (s.Data.CoinsPref));
	}

	[Fact]
	public void GoBackOpensTheVideoPopUpSwapsCamerasAndClosesLater ()
	{
		var s = Open ();
		// Starting with the rig camera on makes the swap to the menu camera observable.
		s.Menu.Rig_Cam.SetActive (true);
		s.Menu.Menu_Cam.SetActive (false);
		s.Offers.GoBack ();
		Assert.True (s.Menu.VideoAddViewPopUp.Shown () && s.Menu.Menu_Cam.Shown () && !s.Menu.Rig_Cam.Shown ());
		Assert.False (s.Offers.MyContent.Shown ());
		// The panel is still active at 0.08 s and inactive by 0.1 s.
		Engine.Advance (0.08f);
		Assert.True (s.Offers.gameObject.Shown ());
		Engine.Advance (0.02f);
		Assert.False (s.Offers.gameObject.Shown ());
	}

	[Fact]
	public void QuickBoostSetsTheRaceCountAndDisplaysTheRootsContents ()
	{
		var s = Fresh.Scene ();
		s.QuickBoost.MyRootParent.SetActive (true);
		// A stored count of 5 becoming 3 shows that the click sets the count rather than adding to
		// it.
		PlayerPrefs.SetInt (s.Data.PowerBonusCountPref, 5);
		s.QuickBoost.OnClick ();
		Assert.Equal (3, s.Data.PowerBonusCount);
		Assert.Equal (3, PlayerPrefs.GetInt (s.Data.PowerBonusCountPref));
		Assert.False (s.QuickBoost.MyRootParent.Shown ());
		Assert.True (s.QuickBoost.MyRootParent.GetComponent<MyBehaviour> ().MyContentsToDisplay.Shown ());
	}

	[Fact]
	public void QuickBoostShortOfGoldRecordsWhereTheOutOfCoinsPopUpCameFrom ()
	{
		var s = Fresh.Scene ();
		s.QuickBoost.MyRootParent.SetActive (true);
		// 19 gold is short for the boost, so the menu records where the pop-up came from and keeps
		// the quick boost as the recent index.
		s.Data.CurrentGoldCoins = 19;
		s.QuickBoost.OnClick ();
		Assert.False (s.Menu.QuickBoostPopUp.Shown ());
		Assert.True (s.Menu.OutOfCOinsPopUp.Shown ());
		Assert.Equal (MenuIndex.atNoCoins_frm_Quickboost, s.Menu.currentmenuindex);
		Assert.Equal (MenuIndex.atQuickBoost, s.Menu.recentmenuindex);
		Assert.Equal (0, s.Data.PowerBonusCount);
	}
}
