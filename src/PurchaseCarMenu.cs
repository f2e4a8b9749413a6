/*
 * Drives a car viewer with two modes. PurchaseCar browses every car from index 0 and offers a coin
 * or gold purchase, while Garage starts at the current car, steps only through purchased cars and
 * lets one be selected or customized. ShowCar is the shared path: it shows the chosen model, fills
 * name, score, stat labels and fill bars from that car's spec, and sets the purchase, owned or
 * select buttons for the mode. Enabling switches from the menu camera to the rig camera and hides
 * every car model first. Cars and cars_specs on CarsManager share the same car index.
 */
using UnityEngine;

public class PurchaseCarMenu : MonoBehaviour
{
	public MyBehaviour MyParent;
	public MenuManager menumanager;
	public CarsManager carmanager;	
	public AudioManager audiomanager;	

	public GameObject BackgroundSprites;
	public UILabel CarName_Label, CarScore_Label,CarPower_Label,CarWeight_Label,CarGrip_Label,CarGear_Label;
	public UISprite Power_Fillbar,Weight_FillBar,Grip_FillBar,Gear_FillBar;
	public UILabel Price,ProPrice;
	public int OnscreenCarId;
	public string CarName;
	public GameObject OnScreenCar;

	public GameObject PurchaseButton, Pro_PurchaseButton,OwnedButton;
	public UILabel CarLevel_Label;
	public enum MyMenu
	{
		PurchaseCar,
		Garage}

    ;

	public MyMenu mymenu;
	 
	private bool carfound;
	public int SelectedCarId;
	public GameObject SelectCarButton, SelectedCarButton;
	public GameObject CustomizeCarButton;
	public UILabel season;
	public GameData datamanager;
	public Color[] Colors;
	private void OnEnable ()
	{
		audiomanager = GameObject.FindWithTag ("AudioManager").GetComponent<AudioManager> ();
		BackgroundSprites.SetActive (false);
		menumanager.Menu_Cam.SetActive (false);
		menumanager.Rig_Cam.SetActive (true);
		// Loops over cars_specs.Length but hides Cars entries, so Cars needs at least as many
		// entries as cars_specs.
		for (int i = 0; i < carmanager.cars_specs.Length; i++) {
			carmanager.Cars [i].SetActive (false);
		}
		switch (mymenu) {
		case MyMenu.Garage:
			{
				OnscreenCarId = carmanager.C_CarID;
				break;
			}
		case MyMenu.PurchaseCar:
			{
				OnscreenCarId = 0;
				break;
			}
		}
		CarName = carmanager.cars_specs [OnscreenCarId].myName;
		ShowCar (OnscreenCarId);
	}

	private void ShowCar (int ID)
	{
		// Owned cars show only the owned button; unowned pro cars show their price on the pro
		// button, others on the normal purchase button.
		if (mymenu == MyMenu.PurchaseCar) {
			if (carmanager.cars_specs [ID].isPurchased) {
				Pro_PurchaseButton.SetActive (false);
				PurchaseButton.SetActive (false);
				OwnedButton.SetActive (true);
			} else {
				if (carmanager.cars_specs [ID].isPro) {
					Pro_PurchaseButton.SetActive (true);
					PurchaseButton.SetActive (false);
					OwnedButton.SetActive (false);
					ProPrice.text = string.Empty + carmanager.cars_specs [ID].Price;

				} else {
					Pro_PurchaseButton.SetActive (false);
					PurchaseButton.SetActive (true);
					OwnedButton.SetActive (false);
					Price.text = string.Empty + carmanager.cars_specs [ID].Price;
				}
            
			}
		}
		season.text = string.Empty + carmanager.cars_specs [ID].CarLevel;
		CarLevel_Label.text = string.Empty + carmanager.cars_specs [ID].engineclass;

		carmanager.Dis_Cars ();
		carmanager.Cars [ID].SetActive (true);
		CarName = carmanager.cars_specs [ID].myName;
		CarName_Label.text = string.Empty + CarName;	      
		CarScore_Label.text = string.Empty + carmanager.cars_specs [ID].C_Car_Score;
    
		CarPower_Label.text = string.Empty + carmanager.cars_specs [ID].StockPower_Value;
		CarWeight_Label.text = string.Empty + carmanager.cars_specs [ID].StockeWeight_Value;
		CarGrip_Label.text = string.Empty + carmanager.cars_specs [ID].StockGrip_Value;
		CarGear_Label.text = string.Empty + carmanager.cars_specs [ID].StockGear_Value;
		Power_Fillbar.fillAmount = carmanager.cars_specs [ID].Power_FillBar_Value;
		Weight_FillBar.fillAmount = carmanager.cars_specs [ID].Weight_FillBar_Value;
		Grip_FillBar.fillAmount = carmanager.cars_specs [ID].Grip_FillBar_Value;
		Gear_FillBar.fillAmount = carmanager.cars_specs [ID].Gear_FillBar_Value;

		// SelectedCarId holds the car last drawn by ShowCar, not the current car in CarsManager;
		// NextCar and PrevCar compare against it to skip redrawing.
		SelectedCarId = ID;
		// In Garage the select button becomes the selected button when the shown car is the
		// current car, and the car's saved paint and vinyl are applied.
		if (mymenu == MyMenu.Garage) {
			if (carmanager.C_CarID == ID) {
				SelectCarButton.SetActive (false);
				SelectedCarButton.SetActive (true);
			} else {
				SelectedCarButton.SetActive (false);
				SelectCarButton.SetActive (true);
			}
			ShowCarVisuals (ID);
		}
		if (mymenu == MyMenu.PurchaseCar) {
			if (carmanager.cars_specs [ID].isPurchased == false) {
				OwnedButton.SetActive (false);
				if (carmanager.cars_specs [ID].isPro) {
					PurchaseButton.SetActive (false);
					Pro_PurchaseButton.SetActive (true);
				} else {
					PurchaseButton.SetActive (true);
					Pro_PurchaseButton.SetActive (false);
				}
			} else {
				PurchaseButton.SetActive (false);
				Pro_PurchaseButton.SetActive (false);
				OwnedButton.SetActive (true);
			}
		}

	}

	public void ShowCarVisuals (int ID)
	{
		// Vinyl index 0 turns the decal off; any other index turns it on, tinted by that vinyl's
		// colour ID: vinyl 2 with VinylsColorID[2] = 4 uses Colors[4].
		int vinylIndex = carmanager.cars_specs [ID].CurrentVinylIndex;
		Color vinylColor = Colors [carmanager.cars_specs [ID].VinylsColorID [vinylIndex]];
                
		// The body colour always comes from CarColorID, whatever the vinyl.
		carmanager.cars_specs [ID].mymaterial.color = Colors [carmanager.cars_specs [ID].CarColorID];
		if (vinylIndex == 0) {
			carmanager.cars_specs [ID].mymaterial.SetFloat ("_decalPower", 0f);
		} else {
			carmanager.cars_specs [ID].mymaterial.SetFloat ("_decalPower", 1.0f);
			carmanager.cars_specs [ID].mymaterial.SetColor ("_DecalColor", vinylColor);
		}
		carmanager.cars_specs [ID].ShowTempTexture (carmanager.cars_specs [ID].myTextures [vinylIndex]);
	}


	public void NextCar ()
	{
		if (mymenu == MyMenu.PurchaseCar) {
			carmanager.Cars [OnscreenCarId].SetActive (false);
			// PurchaseCar mode wraps: Next from the last car goes to 0, and Prev from 0 goes to
			// the last car.
			if (OnscreenCarId < carmanager.cars_specs.Length - 1) {
				OnscreenCarId++;
			} else {
				OnscreenCarId = 0;
			}			
			CarName = carmanager.cars_specs [OnscreenCarId].myName;
			ShowCar (OnscreenCarId);
		} else {
			// Garage search starts one past the current car and wraps at the end; the loop exits
			// only when a purchased car is found, so at least one must be owned. If the shown car
			// is the only owned one, the search comes back to it.
			int i = OnscreenCarId + 1;
			while (carfound == false) {
				if (i == carmanager.cars_specs.Length) {
					i = 0;
				}
				if (carmanager.cars_specs [i].isPurchased == true) {
					OnscreenCarId = i;
					carfound = true;
				}
				i++;
			}
			if (carfound) {
				// Landing back on the car already drawn redraws nothing.
				if (OnscreenCarId != SelectedCarId) {
					ShowCar (OnscreenCarId);
				}
				carfound = false;
			}
		}
	}
    
	public void PrevCar ()
	{
		if (mymenu == MyMenu.PurchaseCar) {
			carmanager.Cars [OnscreenCarId].SetActive (false);
			if (OnscreenCarId > 0) {
				OnscreenCarId--;
			} else {
				OnscreenCarId = carmanager.cars_specs.Length - 1;
			}
			CarName = carmanager.cars_specs [OnscreenCarId].myName;
			ShowCar (OnscreenCarId);
		}else {
			// The same search run backwards, wrapping below 0 to the last car.
			int i = OnscreenCarId - 1;
			while (carfound == false) {
				if (i < 0) {
					i = carmanager.cars_specs.Length - 1;
				}
				if (carmanager.cars_specs [i].isPurchased == true) { 
					OnscreenCarId = i;
					carfound = true;
				}
				i--;
			}
			if (carfound) {
				if (OnscreenCarId != SelectedCarId) {
					ShowCar (OnscreenCarId);
				}
				carfound = false;
			}
		}
	}
    	
	public void PurchaseCar ()
	{

		// Pro cars cost gold coins, others CurrentCoins; with enough funds the spec is marked
		// purchased, the price is taken off, the owned button is shown and a coin sound plays.
		if (carmanager.cars_specs [OnscreenCarId].isPro == true) {
			if (datamanager.CurrentGoldCoins < carmanager.cars_specs [OnscreenCarId].Price) {
				menumanager.OutOfCOinsPopUp.SetActive (true);
				Debug.Log ("Aha");
			} else {
				carmanager.cars_specs [OnscreenCarId].PurchaseCar ();
				datamanager.decGold (carmanager.cars_specs [OnscreenCarId].Price);
				PurchaseButton.SetActive (false);
				Pro_PurchaseButton.SetActive (false);
				OwnedButton.SetActive (true);			
				audiomanager.PlayCoins (0.15f);
			}
		} else {
			if (datamanager.CurrentCoins < carmanager.cars_specs [OnscreenCarId].Price) {
				menumanager.OutOfCOinsPopUp.SetActive (true);
			} else {
				carmanager.cars_specs [OnscreenCarId].PurchaseCar ();
				datamanager.decCoin (carmanager.cars_specs [OnscreenCarId].Price);
				PurchaseButton.SetActive (false);
				Pro_PurchaseButton.SetActive (false);
				OwnedButton.SetActive (true);			
				audiomanager.PlayCoins (0.15f);
			}
		}	
           
	}

	public void CutomizeCar ()
	{
		// Sends the parent to the customize menu and records that it was opened from the garage.
		MyParent.MyContentsToDisplay = menumanager.CarCustomizeMenu;
		menumanager.currentmenuindex = MenuIndex.atCust_frm_Grg;
		MyParent.DisplayContents ();
	}

	public void SelectCar ()
	{
		// Makes the shown car current, then reloads car and user data and refreshes the top bar so
		// they reflect the new car.
		carmanager.UpdateCar (OnscreenCarId);
		carmanager.ReadData ();
		SelectCarButton.SetActive (false);
		SelectedCarButton.SetActive (true);
		datamanager.UserPrefRead ();
		menumanager.TopBar.GetComponent<TopBarBeahviour> ().ReadUserData ();
	}
}
