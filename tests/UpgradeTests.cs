/*
 * Exercises the car upgrade menu, which browses seven upgrade kinds with wrap-around, previews the
 * effect on the car in use and buys a stage with silver. A purchase copies the previewed stat,
 * fill bar and score onto the car's specs, saves them under keys such as Falcon_TireStage, charges
 * the price and raises the stage up to 3. Short of silver, the out-of-coins pop-up opens and
 * nothing changes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class UpgradeTests
{
	static Scene Open (out MyCarUpgradeMenu menu)
	{
		var s = Fresh.Scene ();
		menu = s.Upgrade;
		menu.gameObject.SetActive (true);
		return s;
	}

	static string Text (GameObject label) => label.GetComponent<UILabel> ().text;

	[Fact]
	public void OpensOnTheEngineOfTheCarInUse ()
	{
		// The previewed score of 350 is 300 plus the first-stage bonus of 50 that the table below
		// gives kind 3. Power's bar is coloured Positive and grip's Negative.
		Open (out var menu);
		Assert.Equal (new[] { 3 }, Enumerable.Range (0, 7).Where (i => menu.UpgradesSprites [i].Shown ()));
		Assert.True (menu.UpgradesBannerDesc [3].Shown () && !menu.UpgradesBannerDesc [0].Shown ());
		Assert.Equal (menu.SelectedColour, menu.UpgradesIcons [3].color);
		Assert.Equal (menu.UnSelectedColor, menu.UpgradesIcons [2].color);
		Assert.Equal ("100", menu.Cost.text);
		Assert.True (menu.PurchaseButton.Shown () && !menu.MaxFittedButton.Shown ());
		Assert.True (menu.CurrentStage [0].Shown () && menu.NextStage [1].Shown () && !menu.CurrentStage [1].Shown ());
		Assert.Equal ("10", Text (menu.Upg_Power_Label));
		Assert.Equal ("25", Text (menu.Upg_Grip_Label));
		Assert.Equal ("300", menu.C_Car_Score_Label.text);
		Assert.Equal ("350", menu.Upgraded_Score_Label.text);
		Assert.Equal (0.55f, menu.Power_FillBar.fillAmount, 3);
		Assert.Equal (menu.Positive, menu.Power_FillBar.color);
		Assert.Equal (0.44f, menu.Grip_FillBar.fillAmount, 3);
		Assert.Equal (menu.Negative, menu.Grip_FillBar.color);
	}

	[Fact]
	public void BrowsingWrapsAndAnIconPicksAKind ()
	{
		Open (out var menu);
		// From kind 3, three steps reach kind 6, the last, and a fourth wraps to 0.
		menu.NextUpgrade ();
		menu.NextUpgrade ();
		menu.NextUpgrade ();
		Assert.Equal (6, menu.OnScreenUpgrade);
		menu.NextUpgrade ();
		Assert.Equal (0, menu.OnScreenUpgrade);
		Assert.True (menu.UpgradesSprites [0].Shown () && !menu.UpgradesSprites [6].Shown ());
		menu.PrevUpgrade ();
		Assert.Equal (6, menu.OnScreenUpgrade);
		// MoveToUpgrade jumps straight to a kind, and later steps continue from there.
		menu.MoveToUpgrade (1);
		Assert.True (menu.UpgradesSprites [1].Shown () && !menu.UpgradesSprites [6].Shown ());
		Assert.Equal (menu.SelectedColour, menu.UpgradesIcons [1].color);
		Assert.Equal (menu.UnSelectedColor, menu.UpgradesIcons [6].color);
		menu.NextUpgrade ();
		Assert.Equal (2, menu.OnScreenUpgrade);
	}

	[Fact]
	public void BuyingStoresThePreviewRaisesTheStageAndTakesThePrice ()
	{
		var s = Open (out var menu);
		var car = s.Cars.cars_specs [0];
		menu.MoveToUpgrade (0);
		// Stage 1 of kind 0 costs 100 and adds 26 to the score. Stages cost 100, 200 and 300, so
		// 1000 silver ends at 400 after three.
		menu.UpgradeCar ();
		Assert.Equal (70, car.StockGrip_Value);
		Assert.Equal (0.46f, car.Grip_FillBar_Value, 3);
		Assert.Equal (1, car.Tire_Stage);
		Assert.Equal (326, car.C_Car_Score);
		Assert.Equal (900, s.Data.CurrentCoins);
		Assert.Equal (1, PlayerPrefs.GetInt ("Falcon_TireStage"));
		Assert.Equal (326, PlayerPrefs.GetInt ("Falcon_Score"));
		Assert.Equal (900, PlayerPrefs.GetInt (s.Data.CoinsPref));
		Assert.Equal ("200", menu.Cost.text);
		Assert.True (menu.UpgradesSprites [0].GetComponent<Animation> () ["Upgrade"].enabled);
		Assert.False (s.Menu.OutOfCOinsPopUp.Shown ());

		menu.UpgradeCar ();
		menu.UpgradeCar ();
		Assert.Equal (3, car.Tire_Stage);
		Assert.True (menu.MaxFittedButton.Shown () && !menu.PurchaseButton.Shown () && !menu.Cost.gameObject.Shown ());
		Assert.Equal ("" + car.C_Car_Score, menu.Upgraded_Score_Label.text);
		// A purchase at stage 3 is refused without charging.
		menu.UpgradeCar ();
		Assert.Equal (3, car.Tire_Stage);
		Assert.Equal (400, s.Data.CurrentCoins);
	}

	[Fact]
	public void ShortOfSilverOnlyTheOutOfCoinsPopUpOpens ()
	{
		var s = Open (out var menu);
		s.Data.CurrentCoins = 99;
		menu.UpgradeCar ();
		Assert.True (s.Menu.OutOfCOinsPopUp.Shown ());
		Assert.Equal (0, s.Cars.cars_specs [0].Engine_Stage);
		Assert.Equal (300, s.Cars.cars_specs [0].C_Car_Score);
		Assert.Equal (99, s.Data.CurrentCoins);

		s.Menu.OutOfCOinsPopUp.SetActive (false);
		// Having exactly the price is enough: 100 silver buys the stage and leaves 0.
		s.Data.CurrentCoins = 100;
		menu.UpgradeCar ();
		Assert.False (s.Menu.OutOfCOinsPopUp.Shown ());
		Assert.Equal (1, s.Cars.cars_specs [0].Engine_Stage);
		Assert.Equal (0, s.Data.CurrentCoins);
	}

	/// <summary>
	/// Each row gives a kind, its first-stage score gain and its second-stage gain over the base
	/// score of 300; kind 0 gives 326, then 346.
	/// </summary>
	[Theory]
	[InlineData (0, 26, 20)]
	[InlineData (1, 30, 20)]
	[InlineData (2, 41, 30)]
	[InlineData (3, 50, 25)]
	[InlineData (4, 42, 20)]
	[InlineData (5, 58, 30)]
	[InlineData (6, 33, 25)]
	public void TheFirstStageOfEachKindAddsItsBonus (int kind, int firstGain, int laterGain)
	{
		var s = Open (out var menu);
		var car = s.Cars.cars_specs [0];
		menu.MoveToUpgrade (kind);
		menu.UpgradeCar ();
		Assert.Equal (300 + firstGain, car.C_Car_Score);
		menu.UpgradeCar ();
		Assert.Equal (300 + firstGain + laterGain, car.C_Car_Score);
	}

	[Fact]
	public void EachKindStoresItsOwnStatAndBar ()
	{
		var s = Open (out var menu);
		var car = s.Cars.cars_specs [0];
		menu.UpgradeCar ();
		Assert.Equal (110, car.StockPower_Value);
		Assert.Equal (15, car.StockGrip_Value);
		Assert.Equal (0.55f, car.Power_FillBar_Value, 3);
		Assert.Equal (0.44f, car.Grip_FillBar_Value, 3);
		// Kind 4 previews its own gear bar, and buying it stores gear values without touching
		// power. Returning to kind 3 then raises power's bar from 0.55 to 0.6.
		menu.NextUpgrade ();
		Assert.Equal (0.38f, menu.Gear_FillBar.fillAmount, 3);
		menu.UpgradeCar ();
		Assert.Equal (33, car.StockGear_Value);
		Assert.Equal (0.38f, car.Gear_FillBar_Value, 3);
		menu.PrevUpgrade ();
		menu.UpgradeCar ();
		Assert.Equal (0.6f, car.Power_FillBar_Value, 3);
	}

	[Fact]
	public void BodyTakesGripOnlyWhenTheNextValueIsAboveThirty ()
	{
		var s = Open (out var menu);
		var car = s.Cars.cars_specs [0];
		menu.MoveToUpgrade (0);
		// Three tire stages lift grip to 145 and spend 600, leaving 400 silver.
		for (int i = 0; i < 3; i++)
			menu.UpgradeCar ();
		Assert.Equal (145, car.StockGrip_Value);
		menu.MoveToUpgrade (5);
		// With grip at 145, kind 5's first stage hides the grip change and leaves grip alone. At
		// its second stage the label shows 10, and grip drops from 145 to 135 as weight rises to
		// 105.
		Assert.False (menu.Upg_Grip_Label.Shown ());
		menu.UpgradeCar ();
		Assert.Equal (70, car.StockeWeight_Value);
		Assert.Equal (145, car.StockGrip_Value);
		Assert.Equal (0.46f, car.Weight_FillBar_Value, 3);
		Assert.Equal (0.45f, car.Grip_FillBar_Value, 3);
		Assert.Equal (300, s.Data.CurrentCoins);

		Assert.True (menu.Upg_Grip_Label.Shown ());
		Assert.Equal ("10", Text (menu.Upg_Grip_Label));
		menu.UpgradeCar ();
		Assert.Equal (105, car.StockeWeight_Value);
		Assert.Equal (135, car.StockGrip_Value);
		Assert.Equal (100, s.Data.CurrentCoins);
	}
}
