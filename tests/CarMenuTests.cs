/*
 * Drives the shop and garage menus on fresh scenes and checks labels, buttons, balances, car
 * materials and what survives a rebuild from PlayerPrefs. The shop steps over three cars with
 * wrap-around and buys car 1 with silver and car 2 with gold. The garage steps only over owned
 * cars, and selecting one stores it.
 */
using UnityEngine;
using Xunit;

public class CarMenuTests
{
	[Fact]
	public void ShopOpensOnCarZeroAndWrapsOverAllCars ()
	{
		var s = Fresh.Scene ();
		var shop = s.Shop;
		shop.gameObject.SetActive (true);
		Assert.Equal (0, shop.OnscreenCarId);
		Assert.True (shop.OwnedButton.Shown () && !shop.PurchaseButton.Shown () && !shop.Pro_PurchaseButton.Shown ());
		Assert.True (s.Menu.Rig_Cam.Shown () && !s.Menu.Menu_Cam.Shown ());

		// Car 1 is unowned and priced in silver, so only the plain purchase button shows and the
		// displayed model switches from car 0 to car 1.
		shop.NextCar ();
		Assert.Equal ("Viper", shop.CarName_Label.text);
		Assert.Equal ("2", shop.season.text);
		Assert.Equal ("B", shop.CarLevel_Label.text);
		Assert.Equal ("400", shop.CarScore_Label.text);
		Assert.Equal ("120", shop.CarPower_Label.text);
		Assert.Equal (0.45f, shop.Grip_FillBar.fillAmount);
		Assert.Equal ("5000", shop.Price.text);
		Assert.True (shop.PurchaseButton.Shown () && !shop.Pro_PurchaseButton.Shown () && !shop.OwnedButton.Shown ());
		Assert.True (s.Cars.Cars [1].Shown () && !s.Cars.Cars [0].Shown ());

		// Car 2 is priced in gold, shown through ProPrice and the pro purchase button. A third
		// step wraps to 0, and stepping back from 0 lands on 2.
		shop.NextCar ();
		Assert.Equal ("50", shop.ProPrice.text);
		Assert.True (shop.Pro_PurchaseButton.Shown () && !shop.PurchaseButton.Shown ());
		shop.NextCar ();
		Assert.Equal (0, shop.OnscreenCarId);
		shop.PrevCar ();
		Assert.Equal (2, shop.OnscreenCarId);
	}

	[Fact]
	public void BuyingACarSpendsItsCoinAndTheCarStaysOwned ()
	{
		var s = Fresh.Scene ();
		s.Shop.gameObject.SetActive (true);
		// Stepping back from car 0 reaches car 2, which is priced in gold: 100 gold minus its 50
		// leaves 50, and silver is untouched.
		s.Shop.PrevCar ();
		s.Shop.PurchaseCar ();
		Assert.Equal (50, s.Data.CurrentGoldCoins);
		Assert.Equal (1000, s.Data.CurrentCoins);
		Assert.True (s.Shop.OwnedButton.Shown () && !s.Shop.Pro_PurchaseButton.Shown ());

		// Car 1 then costs 5000 of the 6000 silver, leaving 1000, with gold unchanged.
		s.Data.CurrentCoins = 6000;
		s.Shop.PrevCar ();
		s.Shop.PurchaseCar ();
		Assert.Equal (1000, s.Data.CurrentCoins);
		Assert.Equal (50, s.Data.CurrentGoldCoins);

		// Building again without clearing PlayerPrefs shows that both purchases and the balance
		// were saved.
		s = Scene.Build ();
		Assert.True (s.Cars.cars_specs [2].isPurchased && s.Cars.cars_specs [1].isPurchased);
		Assert.Equal (1000, s.Data.CurrentCoins);
	}

	[Fact]
	public void ShortOfCoinsOnlyTheOutOfCoinsPopUpOpens ()
	{
		var s = Fresh.Scene ();
		s.Shop.gameObject.SetActive (true);
		s.Shop.NextCar ();
		s.Shop.PurchaseCar ();
		Assert.True (s.Menu.OutOfCOinsPopUp.Shown ());
		Assert.False (s.Cars.cars_specs [1].isPurchased);
		Assert.Equal (1000, s.Data.CurrentCoins);

		s.Menu.OutOfCOinsPopUp.SetActive (false);
		// Being one gold short of car 2's price of 50 still opens the pop-up and spends nothing.
		s.Data.CurrentGoldCoins = 49;
		s.Shop.NextCar ();
		s.Shop.PurchaseCar ();
		Assert.True (s.Menu.OutOfCOinsPopUp.Shown ());
		Assert.False (s.Cars.cars_specs [2].isPurchased);
		Assert.Equal (49, s.Data.CurrentGoldCoins);
	}

	static Scene GarageWithCarTwoOwned ()
	{
		var s = Fresh.Scene ();
		// Owning car 2 but not car 1 makes garage stepping go 0, 2, 0.
		s.Cars.cars_specs [2].PurchaseCar ();
		s.Garage.MyParent.gameObject.SetActive (true);
		return s;
	}

	[Fact]
	public void GarageStepsOnlyOverOwnedCarsAndShowsTheirLook ()
	{
		var s = GarageWithCarTwoOwned ();
		var garage = s.Garage;
		var falcon = s.Cars.cars_specs [0].mymaterial;
		Assert.Equal (0, garage.OnscreenCarId);
		Assert.True (garage.SelectedCarButton.Shown () && !garage.SelectCarButton.Shown ());
		Assert.Equal (garage.Colors [1], falcon.color);
		Assert.Equal (1f, falcon.GetFloat ("_decalPower"));
		Assert.Equal (garage.Colors [2], falcon.GetColor ("_DecalColor"));
		Assert.Equal ("Flames", falcon.GetTexture ("_DecalTex").name);

		garage.NextCar ();
		Assert.Equal (2, garage.OnscreenCarId);
		Assert.True (garage.SelectCarButton.Shown () && !garage.SelectedCarButton.Shown ());
		var phantom = s.Cars.cars_specs [2].mymaterial;
		Assert.Equal (garage.Colors [3], phantom.color);
		Assert.Equal (0f, phantom.GetFloat ("_decalPower"));
		Assert.Equal ("NoVinyl", phantom.GetTexture ("_DecalTex").name);

		garage.NextCar ();
		Assert.Equal (0, garage.OnscreenCarId);
		garage.PrevCar ();
		Assert.Equal (2, garage.OnscreenCarId);
	}

	[Fact]
	public void SelectingACarStoresItAndTheTopBarReadsTheBalancesBack ()
	{
		var s = GarageWithCarTwoOwned ();
		s.Garage.NextCar ();
		// The coins value is written straight to PlayerPrefs before selecting. The top bar showing
		// 777 rather than the in-memory 1000 proves it reads the stored balance.
		PlayerPrefs.SetInt (s.Data.CoinsPref, 777);
		s.Garage.SelectCar ();
		Assert.Equal (2, s.Cars.C_CarID);
		Assert.Equal (2, PlayerPrefs.GetInt ("CurrentCar"));
		Assert.True (s.Garage.SelectedCarButton.Shown () && !s.Garage.SelectCarButton.Shown ());
		Assert.Equal ("777", s.TopBar.Coins_Label.text);
		Assert.Equal ("100", s.TopBar.GoldCoins_Label.text);

		s = Scene.Build ();
		s.Garage.MyParent.gameObject.SetActive (true);
		Assert.Equal (2, s.Garage.OnscreenCarId);
	}

	[Fact]
	public void GarageHandsOverToTheCustomizeMenu ()
	{
		var s = GarageWithCarTwoOwned ();
		// Seeding a different menu index shows that CutomizeCar overwrites it with atCust_frm_Grg.
		s.Menu.currentmenuindex = MenuIndex.atQuickBoost;
		s.Garage.CutomizeCar ();
		Assert.False (s.Garage.gameObject.Shown ());
		Assert.True (s.Menu.CarCustomizeMenu.Shown ());
		Assert.Equal (MenuIndex.atCust_frm_Grg, s.Menu.currentmenuindex);
	}
}
