/*
 * Drives a car upgrade screen with seven categories, indexed 0 to 6 as tire, nitrous, exhaust,
 * engine, gearbox, body and turbo, each with stages 0 to 3. ReadData copies the selected car's
 * stages, score and stock stats from its CarSpecs entry. EnableUpgradeSprites then shows one
 * category's cost or max state, and ShowUpgradeStat previews the next stage through labels, effect
 * sprites, fill bars and Upgrade_Score. UpgradeCar later reads that preview back, from label text,
 * fill amounts and Upgrade_Score, and writes it into the spec. So the preview for OnScreenUpgrade
 * must have been built before a purchase is made.
 */
using UnityEngine;

public class MyCarUpgradeMenu : MonoBehaviour{

public MenuManager					menumanager;
public GameData						datamanager;
public CarsManager					carmanager;
public AudioManager					audiomanager;
/// <summary>
/// Indexed by C_CarID. Each entry's per-category cost and value arrays are read at index stage + 1,
/// so they need at least four entries.
/// </summary>
public CarSpecs[]					cars_specs;


/// <summary>
/// UpgradesSprites and UpgradesBannerDesc are both indexed by category ID 0 to 6, and
/// DisableSprites walks them in step. The banner array must therefore be at least as long as the
/// sprite array.
/// </summary>
[Space(10)]
public GameObject[]         UpgradesSprites;
[Space(10)]
public UISprite[]           UpgradesIcons;
[Space(10)]
public GameObject[]         UpgradesBannerDesc;

public GameObject           C_Power_Label;
public GameObject           C_Weight_Label;
public GameObject           C_Grip_Label;
public GameObject           C_Gear_Label;

/// <summary>
/// The Upg_* labels hold the previewed change as plain integer text. UpgradeCar parses this text
/// back with int.Parse, so it must stay a bare number.
/// </summary>
public GameObject           Upg_Power_Label;
public GameObject           Upg_Weight_Label;
public GameObject           Upg_Grip_Label;
public GameObject           Upg_Gear_Label;


[Space(10)]
[Header ("Effect Sprites")]
[Space(10)]
public GameObject           Power_Inc_Effect;
public GameObject           Weight_Inc_Effect;
public GameObject           Grip_Inc_Effect;
public GameObject           Gear_Inc_Effect;
[Space(10)]
public GameObject           Power_Dec_Effect;
public GameObject           Weight_Dec_Effect;
public GameObject           Grip_Dec_Effect;
public GameObject           Gear_Dec_Effect;


/// <summary>
/// Positive tints previewed gains and Negative tints previewed losses, on both the labels and the
/// fill bars.
/// </summary>
public Color                Positive;
public Color                Negative;

public Color                SelectedColour;
public Color                UnSelectedColor;


public int                  C_CarID;


public int          		C_Car_TireStage;
public int          		C_Car_NitrousStage;
public int          		C_Car_ExhaustStage;
public int          		C_Car_EngineStage;
public int          		C_Car_GearBoxStage;
public int          		C_Car_BodyStage;
public int          		C_Car_TurboStage;
/// <summary>
/// The category shown when the menu opens, and the one UpgradeCar buys. It starts at 3, the engine,
/// and is kept in 0 to 6 by the navigation methods.
/// </summary>
public int					OnScreenUpgrade						=	3;

public UILabel				Cost;
public GameObject		 	PurchaseButton;
public GameObject			MaxFittedButton;

/// <summary>
/// Indexed by stage 0 to 3. NextStage is read at the same index as CurrentStage in the hide loop
/// and at stage + 1 when shown, so it needs at least as many entries.
/// </summary>
public GameObject[]			CurrentStage;
public GameObject[]			NextStage;


public UISprite				Power_FillBar;
public UISprite				Weight_FillBar;
public UISprite				Grip_FillBar;
public UISprite				Gear_FillBar;
public Color				FillBarColour;


public UILabel				C_Car_Score_Label;
public UILabel				Upgraded_Score_Label;
/// <summary>
/// Score gain of the previewed stage, set by ShowUpgradeStat and passed to UpGrade_Car by
/// UpgradeCar. A maxed category leaves the value from whichever category was previewed before it.
/// </summary>
private int 				Upgrade_Score;
/// <summary>
/// Cached copy of the spec's score, refreshed only by ReadData.
/// </summary>
private int 				C_Car_Score;


/// <summary>
/// Flat score gain per stage for each category. The first stage, bought from stage 0, adds a
/// category-specific bonus in ShowUpgradeStat.
/// </summary>
public int          		TireUpgrade;
public int          		NitroUpgrade;
public int          		ExhaustUpgrade;
public int					EngineUpgrade;
public int          		GearUpgrade;
public int          		BodyUpgrade;
public int          		TurboUpgrade;


/// <summary>
/// The AudioManager is looked up by tag on every enable, so an object with that tag must exist in
/// the scene. ReadData runs first so that C_CarID and the stages are current before any label is
/// written.
/// </summary>
void 				OnEnable(){

	audiomanager		=	GameObject.FindWithTag( "AudioManager" ).GetComponent< AudioManager >();
	ReadData();
	UnSelectUpgradesIcon();
	C_Car_Score_Label.text			=	"" + cars_specs[ C_CarID ].C_Car_Score;
	EnableUpgradeSprites( OnScreenUpgrade );
}


/// <summary>
/// Hides every category's sprite and banner, then shows the one for ID. If the stage is 3 it shows
/// the max button; otherwise it shows the cost of the next stage. It only sets the chosen icon to
/// SelectedColour and never clears the others, so callers run UnSelectUpgradesIcon first.
/// </summary>
public void 		EnableUpgradeSprites( int ID ){

	DisableSprites();
	UpgradesSprites[ ID ].SetActive( true );
	UpgradesBannerDesc[ ID ].SetActive( true );

	C_Car_Score_Label.text			=	"" + cars_specs[ C_CarID ].C_Car_Score;

	switch( ID ){

		case 0:
			// A stage of 3 is the cap for every category. Below it, stage + 1 indexes the cost of
			// the next stage. For example, tire stage 1 shows TireUpgrade_Cost[2].
			if( C_Car_TireStage == 3 ){

				PurchaseButton.SetActive( false );
				MaxFittedButton.SetActive( true );

			}else{

				MaxFittedButton.SetActive( false );
				PurchaseButton.SetActive( true );
				Cost.text					=	"" + cars_specs[ C_CarID ].TireUpgrade_Cost[  C_Car_TireStage + 1 ];

			}
			EnableCurrentStageSprite( C_Car_TireStage );
		break;

		case 1:
			if( C_Car_NitrousStage == 3 ){

				PurchaseButton.SetActive( false );
				MaxFittedButton.SetActive( true );

			}else{

				MaxFittedButton.SetActive( false );
				PurchaseButton.SetActive( true );
				Cost.text					=	"" + cars_specs[ C_CarID ].NitrousUpgrade_Cost[ C_Car_NitrousStage + 1 ];

			}
			EnableCurrentStageSprite( C_Car_NitrousStage );

		break;

		case 2:
			if( C_Car_ExhaustStage == 3 ){

				PurchaseButton.SetActive( false );
				MaxFittedButton.SetActive( true );

			}else{

				MaxFittedButton.SetActive( false );
				PurchaseButton.SetActive( true );
				Cost.text					=	"" + cars_specs[ C_CarID ].ExhaustUpgrade_Cost[ C_Car_ExhaustStage + 1 ];

			}
			EnableCurrentStageSprite( C_Car_ExhaustStage );

		break;

		case 3:
			if( C_Car_EngineStage == 3 ){

				PurchaseButton.SetActive( false );
				MaxFittedButton.SetActive( true );

			}else{

				MaxFittedButton.SetActive( false );
				PurchaseButton.SetActive( true );
				Cost.text					=	"" + cars_specs[ C_CarID ].EngineUpgrade_Cost[ C_Car_EngineStage + 1 ];

			}
			EnableCurrentStageSprite( C_Car_EngineStage );

		break;

		case 4:
			if( C_Car_GearBoxStage == 3 ){

				PurchaseButton.SetActive( false );
				MaxFittedButton.SetActive( true );

			}else{

				MaxFittedButton.SetActive( false );
				PurchaseButton.SetActive( true );
				Cost.text					=	"" + cars_specs[ C_CarID ].GearUpgrade_Cost[  C_Car_GearBoxStage + 1 ];

			}
			EnableCurrentStageSprite( C_Car_GearBoxStage );

		break;

		case 5:
			if( C_Car_BodyStage == 3 ){

				PurchaseButton.SetActive( false );
				MaxFittedButton.SetActive( true );

			}else{

				MaxFittedButton.SetActive( false );
				PurchaseButton.SetActive( true );
				Cost.text					=	"" + cars_specs[ C_CarID ].BodyUpgrade_Cost[  C_Car_BodyStage + 1 ];

			}
			EnableCurrentStageSprite( C_Car_BodyStage );

		break;

		case 6:
			if( C_Car_TurboStage == 3 ){

				PurchaseButton.SetActive( false );
				MaxFittedButton.SetActive( true );

			}else{

				MaxFittedButton.SetActive( false );
				PurchaseButton.SetActive( true );
				Cost.text					=	"" + cars_specs[ C_CarID ].TurboUpgrade_Cost[  C_Car_TurboStage + 1 ];

			}
			EnableCurrentStageSprite( C_Car_TurboStage );

		break;
	}

	// The preview must be rebuilt here because UpgradeCar reads the labels and fill amounts that
	// ShowUpgradeStat writes.
	ShowUpgradeStat( ID );

	UpgradesIcons[ ID ].color				=	SelectedColour;
}


/// <summary>
/// Builds the preview of buying the next stage of category ID. It shows the delta label and its
/// effect sprite, then shifts the affected fill bars by a fixed offset from the stored value and
/// sets Upgrade_Score. Labels and effects are hidden first so that only the current category's ones
/// stay active.
/// </summary>
private void		ShowUpgradeStat( int ID ){

	DisableEffectSprites();
	DisableUpgradesLabels();


	C_Car_Score_Label.text			=	"" + cars_specs[ C_CarID ].C_Car_Score;
	
	switch( ID ){
		
		case 0:
			// At max stage nothing is previewed, so the upgraded score equals the current score
			// and the bars return to their stored values.
			if( C_Car_TireStage == 3 ){

				Upgraded_Score_Label.text			=	"" + C_Car_Score;
				ResetFillbarColours();

			}else{

				Upg_Grip_Label.SetActive( true );
				Grip_Inc_Effect.SetActive( true );

				//-- Reset Fill Bar Colors -------
				ResetFillbarColours();

				Upg_Grip_Label.GetComponent< UILabel >().text	=	"" + cars_specs[ C_CarID ].TireUpgrade_Value[  C_Car_TireStage + 1 ];
				Upg_Grip_Label.GetComponent< UILabel >().color	=	Positive;

				// The first tire stage adds a third more. With TireUpgrade = 30, stage 0 gives 30
				// + 30 / 3 = 40, and later stages give 30. Integer division drops fractions.
				if( C_Car_TireStage != 0 ){

					Upgrade_Score		=	TireUpgrade;

				}else{

					Upgrade_Score		=	TireUpgrade + TireUpgrade / 3;
				}

				Upgraded_Score_Label.text			=	"" + ( C_Car_Score +  Upgrade_Score );
	
				Grip_FillBar.color					=	Positive;
				// The preview bar is the stored value plus 0.01. UpgradeCar saves this fill amount
				// back into the spec, so each purchase raises the stored grip bar by that step.
				Grip_FillBar.fillAmount				=	cars_specs[ C_CarID ].Grip_FillBar_Value + 0.01f;

			}
			
		break;
		
		case 1:
			if( C_Car_NitrousStage == 3 ){

				Upgraded_Score_Label.text			=	"" + C_Car_Score;
				ResetFillbarColours();

			}else{

				Upg_Power_Label.SetActive( true );
				Upg_Power_Label.GetComponent< UILabel >().text	=	"" + cars_specs[ C_CarID ].NitrousUpgrade_Value[  C_Car_NitrousStage + 1 ];
				Power_Inc_Effect.SetActive( true );

				Upg_Power_Label.GetComponent< UILabel >().color	=	Positive;

				// The first nitrous stage adds half again. With NitroUpgrade = 30, stage 0 gives
				// 30 + 15 = 45.
				if( C_Car_NitrousStage != 0 ){

					Upgrade_Score		=	NitroUpgrade;

				}else{

					Upgrade_Score		=	NitroUpgrade + NitroUpgrade / 2;
				}

				Upgraded_Score_Label.text			=	"" + ( C_Car_Score +  Upgrade_Score );
	
				ResetFillbarColours();
				Power_FillBar.color					=	Positive;
				Power_FillBar.fillAmount			=	cars_specs[ C_CarID ].Power_FillBar_Value + 0.02f;

			}
			
		break;
		
		case 2:
			if( C_Car_ExhaustStage == 3 ){

				Upgraded_Score_Label.text			=	"" + C_Car_Score;
				ResetFillbarColours();

			}else{

				Upg_Power_Label.SetActive( true );
				Upg_Power_Label.GetComponent< UILabel >().text	=	"" + cars_specs[ C_CarID ].ExhaustUpgrade_Value[  C_Car_ExhaustStage + 1 ];
				Power_Inc_Effect.SetActive( true );

				Upg_Power_Label.GetComponent< UILabel >().color	=	Positive;

				// With ExhaustUpgrade = 30, stage 0 gives 30 + 10 + 1 = 41, and later stages give
				// 30.
				if( C_Car_ExhaustStage != 0 ){

					Upgrade_Score		=	ExhaustUpgrade;

				}else{

					Upgrade_Score		=	ExhaustUpgrade + ExhaustUpgrade / 3 + 1;
				}

				Upgraded_Score_Label.text			=	"" + ( C_Car_Score +  Upgrade_Score );

				ResetFillbarColours();
				Power_FillBar.color					=	Positive;
				Power_FillBar.fillAmount			=	cars_specs[ C_CarID ].Power_FillBar_Value + 0.02f;
			}
			
		break;
		
		case 3:
			if( C_Car_EngineStage == 3 ){

				Upgraded_Score_Label.text			=	"" + C_Car_Score;
				ResetFillbarColours();

			}else{

				Upg_Power_Label.SetActive( true );
				Upg_Power_Label.GetComponent< UILabel >().text	=	"" + cars_specs[ C_CarID ].EngineUpgrade_Value[  C_Car_EngineStage + 1 ];
				Power_Inc_Effect.SetActive( true );

				// The engine is the one category whose preview shows a gain and a loss together.
				// Power rises while grip falls, and the grip label is shown alongside the power
				// label.
				Upg_Grip_Label.SetActive( true );
				// The grip label shows a fixed 25 in the Negative colour. UpgradeCar subtracts this
				// text from StockGrip_Value, so changing the number changes the stored grip.
				Upg_Grip_Label.GetComponent< UILabel >().text	=	"" + 25;
				Grip_Dec_Effect.SetActive( true );

				Upg_Power_Label.GetComponent< UILabel >().color	=	Positive;
				Upg_Grip_Label.GetComponent< UILabel >().color	=	Negative;

				// The first engine stage doubles the gain. With EngineUpgrade = 30, stage 0 gives
				// 60.
				if( C_Car_EngineStage != 0 ){

					Upgrade_Score		=	EngineUpgrade;

				}else{

					Upgrade_Score		=	EngineUpgrade + EngineUpgrade;
				}

				Upgraded_Score_Label.text			=	"" + ( C_Car_Score +  Upgrade_Score );
	
				// Resetting all bars before tinting means only power and grip show a change. Power
				// rises by 0.05 and grip drops by 0.01 from their stored values.
				ResetFillbarColours();
				Power_FillBar.color					=	Positive;
				Grip_FillBar.color					=	Negative;

				Power_FillBar.fillAmount			=	cars_specs[ C_CarID ].Power_FillBar_Value + 0.05f;
				Grip_FillBar.fillAmount				=	cars_specs[ C_CarID ].Grip_FillBar_Value - 0.01f;

			}
			
		break;
		
		case 4:
			if( C_Car_GearBoxStage == 3 ){

				Upgraded_Score_Label.text			=	"" + C_Car_Score;
				ResetFillbarColours();

			}else{

				Upg_Gear_Label.SetActive( true );
				Upg_Gear_Label.GetComponent< UILabel >().text	=	"" + cars_specs[ C_CarID ].GearUpgrade_Value[  C_Car_GearBoxStage + 1 ];
				Gear_Inc_Effect.SetActive( true );

				Upg_Gear_Label.GetComponent< UILabel >().color	=	Positive;


				// With GearUpgrade = 30, stage 0 gives 30 + 15 + 12 = 57, and later stages give
				// 30.
				if( C_Car_GearBoxStage != 0 ){

					Upgrade_Score		=	GearUpgrade;

				}else{

					Upgrade_Score		=	GearUpgrade + GearUpgrade / 2 + 12;
				}

				Upgraded_Score_Label.text			=	"" + ( C_Car_Score +  Upgrade_Score );


				ResetFillbarColours();
				Gear_FillBar.color					=	Positive;
				Gear_FillBar.fillAmount				=	cars_specs[ C_CarID ].Gear_FillBar_Value + 0.03f;

			}
			
		break;
		
		case 5:
			if( C_Car_BodyStage == 3 ){

				Upgraded_Score_Label.text			=	"" + C_Car_Score;
				ResetFillbarColours();

			}else{

				Upg_Weight_Label.SetActive( true );
				Upg_Weight_Label.GetComponent< UILabel >().text	=	"" + cars_specs[ C_CarID ].BodyUpgrade_Value[  C_Car_BodyStage + 1 ];
				Weight_Inc_Effect.SetActive( true );

				Upg_Weight_Label.GetComponent< UILabel >().color	=	Positive;

				// A heavy body stage also costs grip. With a next-stage value of 40, the grip
				// label reads 40 - 25 = 15 in the Negative colour. With 30 or less the grip label
				// stays hidden, and UpgradeCar checks that visibility before subtracting grip.
				if( cars_specs[ C_CarID ].BodyUpgrade_Value[  C_Car_BodyStage + 1 ] > 30 ){

					Upg_Grip_Label.SetActive( true );
					Upg_Grip_Label.GetComponent< UILabel >().text	=	"" + ( cars_specs[ C_CarID ].BodyUpgrade_Value[ C_Car_BodyStage + 1 ] - 25 );
					Grip_Dec_Effect.SetActive( true );

					Upg_Grip_Label.GetComponent< UILabel >().color	=	Negative;

				}

				// With BodyUpgrade = 30, stage 0 gives 30 + 10 + 18 = 58, and later stages give
				// 30.
				if( C_Car_BodyStage != 0 ){

					Upgrade_Score		=	BodyUpgrade;

				}else{

					Upgrade_Score		=	BodyUpgrade + BodyUpgrade / 3 + 18;
				}

				Upgraded_Score_Label.text			=	"" + ( C_Car_Score +  Upgrade_Score );

				// The grip bar is lowered by 0.03 even when the grip label stays hidden.
				// UpgradeCar saves both bar values on purchase either way.
				ResetFillbarColours();
				Weight_FillBar.color				=	Positive;
				Weight_FillBar.fillAmount			=	cars_specs[ C_CarID ].Weight_FillBar_Value + 0.06f;

				Grip_FillBar.color					=	Negative;
				Grip_FillBar.fillAmount				=	cars_specs[ C_CarID ].Grip_FillBar_Value - 0.03f;

			}
			
		break;
		
		case 6:
			if( C_Car_TurboStage == 3 ){

				Upgraded_Score_Label.text			=	"" + C_Car_Score;
				ResetFillbarColours();

			}else{

				Upg_Power_Label.SetActive( true );
				Upg_Power_Label.GetComponent< UILabel >().text	=	"" + cars_specs[ C_CarID ].TurboUpgrade_Value[  C_Car_TurboStage + 1 ];
				Power_Inc_Effect.SetActive( true );

				Upg_Power_Label.GetComponent< UILabel >().color	=	Positive;

				// With TurboUpgrade = 30, stage 0 gives 30 + 10 = 40, and later stages give 30.
				if( C_Car_TurboStage != 0 ){

					Upgrade_Score		=	TurboUpgrade;

				}else{

					Upgrade_Score		=	TurboUpgrade + TurboUpgrade / 3;
				}

				Upgraded_Score_Label.text			=	"" + ( C_Car_Score +  Upgrade_Score );


				ResetFillbarColours();
				Power_FillBar.color					=	Positive;
				Power_FillBar.fillAmount			=	cars_specs[ C_CarID ].Power_FillBar_Value + 0.03f;

			}			
		break;
	}

}


/// <summary>
/// Returns all four bars to the neutral colour and to the fill values stored in the spec. This
/// clears any offset left by an earlier preview before a new one is applied.
/// </summary>
private void 		ResetFillbarColours(){

	Power_FillBar.color					=	FillBarColour;
	Weight_FillBar.color				=	FillBarColour;
	Grip_FillBar.color					=	FillBarColour;
	Gear_FillBar.color					=	FillBarColour;

	Power_FillBar.fillAmount			=	cars_specs[ C_CarID ].Power_FillBar_Value;
	Weight_FillBar.fillAmount			=	cars_specs[ C_CarID ].Weight_FillBar_Value;
	Grip_FillBar.fillAmount				=	cars_specs[ C_CarID ].Grip_FillBar_Value;
	Gear_FillBar.fillAmount				=	cars_specs[ C_CarID ].Gear_FillBar_Value;
	
}


/// <summary>
/// Hides every stage marker, then marks the current stage and the next one. Stage 2, for example,
/// lights CurrentStage[2] and NextStage[3]. Stage 3 has no next marker, and any value outside 0 to
/// 3 leaves all markers hidden.
/// </summary>
private void		EnableCurrentStageSprite( int ID ){

	for( int a = 0; a < CurrentStage.Length; a++ ){

		CurrentStage[ a ].SetActive( false );
		NextStage[ a ].SetActive( false );

	}

	switch( ID ){

		case 0:

			CurrentStage[ 0 ].SetActive( true );
			NextStage[ 1 ].SetActive( true );

			break;

		case 1:

			CurrentStage[ 1 ].SetActive( true );
			NextStage[ 2 ].SetActive( true );

			break;

		case 2:

			CurrentStage[ 2 ].SetActive( true );
			NextStage[ 3 ].SetActive( true );

			break;

		case 3:

			CurrentStage[ 3 ].SetActive( true );

			break;

	}

}


/// <summary>
/// Clearing these labels matters beyond looks: UpgradeCar uses the grip label's activeSelf to
/// decide whether a body purchase subtracts grip.
/// </summary>
private void		DisableUpgradesLabels(){

	Upg_Power_Label.SetActive( false );
	Upg_Weight_Label.SetActive( false );
	Upg_Grip_Label.SetActive( false );
	Upg_Gear_Label.SetActive( false );

}


private void		DisableEffectSprites(){

	Power_Inc_Effect.SetActive( false );
	Weight_Inc_Effect.SetActive( false );
	Grip_Inc_Effect.SetActive( false );
	Gear_Inc_Effect.SetActive( false );

	Power_Dec_Effect.SetActive( false );
	Weight_Dec_Effect.SetActive( false );
	Grip_Dec_Effect.SetActive( false );
	Gear_Dec_Effect.SetActive( false );
}


/// <summary>
/// Uses UpgradesSprites.Length as the count for both arrays.
/// </summary>
private void		DisableSprites(){

	for( int a = 0; a < UpgradesSprites.Length; a++ ){

		UpgradesSprites[ a ].SetActive( false );
		UpgradesBannerDesc[ a ].SetActive( false );
	}
}


private void		UnSelectUpgradesIcon(){

	for( int a = 0; a < UpgradesIcons.Length; a++ ){

		UpgradesIcons[ a ].color		=	UnSelectedColor;

	}
}





/// <summary>
/// Pulls the selected car from CarsManager and reloads the cached score and all seven stages from
/// that car's spec. It then writes the stock stat labels and puts the bars back to their stored
/// fills. Any preview on the bars is lost until ShowUpgradeStat runs again.
/// </summary>
public void 		ReadData(){

	C_CarID						=	carmanager.C_CarID;
	C_Car_Score					=	cars_specs[ C_CarID ].C_Car_Score;
	C_Car_TireStage	        	=   cars_specs[ C_CarID ].Tire_Stage;
    C_Car_NitrousStage      	=   cars_specs[ C_CarID ].Nitrous_Stage;
    C_Car_ExhaustStage      	=   cars_specs[ C_CarID ].Exhaust_Stage;
    C_Car_EngineStage       	=   cars_specs[ C_CarID ].Engine_Stage;
    C_Car_GearBoxStage      	=   cars_specs[ C_CarID ].Gearbox_Stage;
    C_Car_BodyStage         	=   cars_specs[ C_CarID ].Body_Stage;
    C_Car_TurboStage        	=   cars_specs[ C_CarID ].Turbo_Stage;


    C_Power_Label.GetComponent< UILabel >().text					=	"" + cars_specs[ C_CarID ].StockPower_Value;
	C_Weight_Label.GetComponent< UILabel >().text					=	"" + cars_specs[ C_CarID ].StockeWeight_Value;
	C_Grip_Label.GetComponent< UILabel >().text						=	"" + cars_specs[ C_CarID ].StockGrip_Value;
	C_Gear_Label.GetComponent< UILabel >().text						=	"" + cars_specs[ C_CarID ].StockGear_Value;


	Power_FillBar.fillAmount											=	cars_specs[ C_CarID ].Power_FillBar_Value;
	Weight_FillBar.fillAmount											=	cars_specs[ C_CarID ].Weight_FillBar_Value;
	Grip_FillBar.fillAmount												=	cars_specs[ C_CarID ].Grip_FillBar_Value;
	Gear_FillBar.fillAmount												=	cars_specs[ C_CarID ].Gear_FillBar_Value;

}



/// <summary>
/// Reloads the spec and local state, then steps to the next category and wraps from 6 to 0.
/// </summary>
public void			NextUpgrade(){

    cars_specs[ C_CarID ].RefreshData();
    cars_specs[ C_CarID ].ReadData();
    ReadData();

	if( OnScreenUpgrade < 6 ){

		OnScreenUpgrade++;

		UnSelectUpgradesIcon();
		EnableUpgradeSprites( OnScreenUpgrade );

	}else{

		OnScreenUpgrade					=	0;

		UnSelectUpgradesIcon();
		EnableUpgradeSprites( OnScreenUpgrade );
	}
}


/// <summary>
/// Mirror of NextUpgrade: steps back one category and wraps from 0 to 6.
/// </summary>
public void			PrevUpgrade(){
	
    cars_specs[ C_CarID ].RefreshData();
    cars_specs[ C_CarID ].ReadData();
    ReadData();

	if( OnScreenUpgrade > 0 ){

		OnScreenUpgrade--;

		UnSelectUpgradesIcon();
		EnableUpgradeSprites( OnScreenUpgrade );
	
	}else{

		OnScreenUpgrade					=	6;

		UnSelectUpgradesIcon();
		EnableUpgradeSprites( OnScreenUpgrade );

	}
}



/// <summary>
/// Buys the next stage of the on-screen category, if it is below 3 and CheckCoinsStatus accepts the
/// next stage's cost. It adds the previewed label values to the spec's stock stats, saves the
/// previewed bar fills and raises the stage on both the spec and the local copy. It then passes
/// Upgrade_Score to UpGrade_Car and rebuilds the screen. If coins are short, only the out-of-coins
/// popup is shown.
/// </summary>
public void			UpgradeCar(){


	cars_specs[ C_CarID ].RefreshData();
    cars_specs[ C_CarID ].ReadData();


	switch ( OnScreenUpgrade ){
		
		case 0:
			if( C_Car_TireStage < 3 ){

				if( datamanager.CheckCoinsStatus( cars_specs[ C_CarID ].TireUpgrade_Cost[  C_Car_TireStage + 1 ] ) ){

					// The delta comes from the label text ShowUpgradeStat wrote, not from the
					// spec's value arrays, so that preview must be on screen. int.Parse throws
					// FormatException if the text is not an integer.
					cars_specs[ C_CarID ].StockGrip_Value			+=	int.Parse( Upg_Grip_Label.GetComponent< UILabel >().text );
					// Saving the live fill amount stores the previewed bar as the new baseline.
					cars_specs[ C_CarID ].Grip_FillBar_Value          =   Grip_FillBar.fillAmount;

					cars_specs[ C_CarID ].Tire_Stage++;

					C_Car_TireStage++;

					// Upgrade_Score must still hold this category's preview here;
					// EnableUpgradeSprites below overwrites it with the next stage's preview.
					cars_specs[ C_CarID ].UpGrade_Car( Upgrade_Score );
					ReadData();

					UnSelectUpgradesIcon();

					C_Car_Score_Label.text							=	"" + cars_specs[ C_CarID ].C_Car_Score;
					// Rebuilding the screen after ReadData previews the following stage, or shows
					// the max button once stage 3 is reached.
					EnableUpgradeSprites( OnScreenUpgrade );

					// The local stage has already been raised, so this index equals the stage + 1
					// checked above. Going from stage 1, the check and the charge both use
					// TireUpgrade_Cost[2].
					datamanager.decCoin( cars_specs[ C_CarID ].TireUpgrade_Cost[ C_Car_TireStage ] );
					
					audiomanager.PlayFXDelay( 0, 0.15f );
					UpgradesSprites[ OnScreenUpgrade ].GetComponent< Animation >()[ "Upgrade" ].speed	=	1.25f;
					UpgradesSprites[ OnScreenUpgrade ].GetComponent< Animation >().Play( "Upgrade" );

				}else{

					// Declined purchases change no stats, stages or coins.
					menumanager.OutOfCOinsPopUp.SetActive( true );
				}
			}
			break;
		
		case 1:
			
			if( C_Car_NitrousStage < 3 ){

				if( datamanager.CheckCoinsStatus( cars_specs[ C_CarID ].NitrousUpgrade_Cost[ C_Car_NitrousStage + 1 ] ) ){

					// Nitrous, exhaust and turbo all add to the same StockPower_Value, read from
					// the shared power label.
					cars_specs[ C_CarID ].StockPower_Value			+=	int.Parse( Upg_Power_Label.GetComponent< UILabel >().text );
					cars_specs[ C_CarID ].Power_FillBar_Value        =   Power_FillBar.fillAmount;

					cars_specs[ C_CarID ].Nitrous_Stage++;

					C_Car_NitrousStage++;

					cars_specs[ C_CarID ].UpGrade_Car( Upgrade_Score);
					ReadData();

					UnSelectUpgradesIcon();

					C_Car_Score_Label.text							=	"" + cars_specs[ C_CarID ].C_Car_Score;
					EnableUpgradeSprites( OnScreenUpgrade );

					
					datamanager.decCoin( cars_specs[ C_CarID ].NitrousUpgrade_Cost[ C_Car_NitrousStage ] );
					
					audiomanager.PlayFXDelay( 0, 0.15f );
					UpgradesSprites[ OnScreenUpgrade ].GetComponent< Animation >()[ "Upgrade" ].speed	=	1.25f;
					UpgradesSprites[ OnScreenUpgrade ].GetComponent< Animation >().Play( "Upgrade" );

				}else{

					menumanager.OutOfCOinsPopUp.SetActive( true );
				}
			}
			break;
		
		case 2:
			if( C_Car_ExhaustStage < 3 ){

				if( datamanager.CheckCoinsStatus( cars_specs[ C_CarID ].ExhaustUpgrade_Cost[ C_Car_ExhaustStage + 1 ] ) ){

					cars_specs[ C_CarID ].StockPower_Value			+=	int.Parse( Upg_Power_Label.GetComponent< UILabel >().text );
					cars_specs[ C_CarID ].Power_FillBar_Value        =   Power_FillBar.fillAmount;

					cars_specs[ C_CarID ].Exhaust_Stage++;

					C_Car_ExhaustStage++;

					cars_specs[ C_CarID ].UpGrade_Car( Upgrade_Score );
					ReadData();

					UnSelectUpgradesIcon();

					C_Car_Score_Label.text							=	"" + cars_specs[ C_CarID ].C_Car_Score;
					EnableUpgradeSprites( OnScreenUpgrade );

					
					datamanager.decCoin( cars_specs[ C_CarID ].ExhaustUpgrade_Cost[ C_Car_ExhaustStage ] );
					
					audiomanager.PlayFXDelay( 0, 0.15f );
					UpgradesSprites[ OnScreenUpgrade ].GetComponent< Animation >()[ "Upgrade" ].speed	=	1.25f;
					UpgradesSprites[ OnScreenUpgrade ].GetComponent< Animation >().Play( "Upgrade" );

				}else{

					menumanager.OutOfCOinsPopUp.SetActive( true );
				}
			}
			break;
		
		case 3:
			if( C_Car_EngineStage < 3 ){

				if( datamanager.CheckCoinsStatus( cars_specs[ C_CarID ].EngineUpgrade_Cost[ C_Car_EngineStage + 1 ] ) ){

					// Both labels come from the engine preview. The fixed grip label is subtracted
					// while the power label is added.
					cars_specs[ C_CarID ].StockPower_Value			+=	int.Parse( Upg_Power_Label.GetComponent< UILabel >().text );
					cars_specs[ C_CarID ].StockGrip_Value			-=	int.Parse( Upg_Grip_Label.GetComponent< UILabel >().text );

					cars_specs[ C_CarID ].Power_FillBar_Value        =   Power_FillBar.fillAmount;
					cars_specs[ C_CarID ].Grip_FillBar_Value         =   Grip_FillBar.fillAmount;

					cars_specs[ C_CarID ].Engine_Stage++;

					C_Car_EngineStage++;

					cars_specs[ C_CarID ].UpGrade_Car( Upgrade_Score );
					ReadData();

					UnSelectUpgradesIcon();

					C_Car_Score_Label.text							=	"" + cars_specs[ C_CarID ].C_Car_Score;
					EnableUpgradeSprites( OnScreenUpgrade );

					
					// Charged at the raised stage index, which equals the stage + 1 cost checked
					// earlier.
					datamanager.decCoin( cars_specs[ C_CarID ].EngineUpgrade_Cost[ C_Car_EngineStage ] );
					
					audiomanager.PlayFXDelay( 0, 0.15f );
					UpgradesSprites[ OnScreenUpgrade ].GetComponent< Animation >()[ "Upgrade" ].speed	=	1.25f;
					UpgradesSprites[ OnScreenUpgrade ].GetComponent< Animation >().Play( "Upgrade" );

				}else{

					menumanager.OutOfCOinsPopUp.SetActive( true );
				}
			}
			break;
		
		case 4:
			if( C_Car_GearBoxStage < 3 ){

				if( datamanager.CheckCoinsStatus( cars_specs[ C_CarID ].GearUpgrade_Cost[ C_Car_GearBoxStage + 1 ] ) ){

					// The gearbox delta comes from Upg_Gear_Label, which only the gearbox preview
					// fills in.
					cars_specs[ C_CarID ].StockGear_Value			+=	int.Parse( Upg_Gear_Label.GetComponent< UILabel >().text );
					cars_specs[ C_CarID ].Gear_FillBar_Value        =   Gear_FillBar.fillAmount;

					cars_specs[ C_CarID ].Gearbox_Stage++;
					
					C_Car_GearBoxStage++;

					
					cars_specs[ C_CarID ].UpGrade_Car( Upgrade_Score);
					ReadData();

					UnSelectUpgradesIcon();

					C_Car_Score_Label.text							=	"" + cars_specs[ C_CarID ].C_Car_Score;
					EnableUpgradeSprites( OnScreenUpgrade );

					
					datamanager.decCoin( cars_specs[ C_CarID ].GearUpgrade_Cost[ C_Car_GearBoxStage ] );
					
					audiomanager.PlayFXDelay( 0, 0.15f );
					UpgradesSprites[ OnScreenUpgrade ].GetComponent< Animation >()[ "Upgrade" ].speed	=	1.25f;
					UpgradesSprites[ OnScreenUpgrade ].GetComponent< Animation >().Play( "Upgrade" );

				}else{

					menumanager.OutOfCOinsPopUp.SetActive( true );
				}
			}
			break;
		
		case 5:
			if( C_Car_BodyStage < 3 ){

				if( datamanager.CheckCoinsStatus( cars_specs[ C_CarID ].BodyUpgrade_Cost[ C_Car_BodyStage + 1 ] ) ){

					cars_specs[ C_CarID ].StockeWeight_Value		+=	int.Parse( Upg_Weight_Label.GetComponent< UILabel >().text );
					// Grip is subtracted only when the body preview showed the grip label, meaning
					// the next-stage body value was above 30.
					if( Upg_Grip_Label.activeSelf ){

						cars_specs[ C_CarID ].StockGrip_Value		-=	int.Parse( Upg_Grip_Label.GetComponent< UILabel >().text );
					}

					cars_specs[ C_CarID ].Weight_FillBar_Value       =   Weight_FillBar.fillAmount;
					// The grip fill is saved even when no grip was subtracted, because the body
					// preview always lowers the grip bar.
					cars_specs[ C_CarID ].Grip_FillBar_Value         =   Grip_FillBar.fillAmount;

					cars_specs[ C_CarID ].Body_Stage++;

					C_Car_BodyStage++;

					cars_specs[ C_CarID ].UpGrade_Car( Upgrade_Score );
					ReadData();

					UnSelectUpgradesIcon();

					C_Car_Score_Label.text							=	"" + cars_specs[ C_CarID ].C_Car_Score;
					EnableUpgradeSprites( OnScreenUpgrade );

					
					// The body cost is taken after the screen has been rebuilt, using the raised
					// stage as the index.
					datamanager.decCoin( cars_specs[ C_CarID ].BodyUpgrade_Cost[ C_Car_BodyStage ] );
					
					audiomanager.PlayFXDelay( 0, 0.15f );
					UpgradesSprites[ OnScreenUpgrade ].GetComponent< Animation >()[ "Upgrade" ].speed	=	1.25f;
					UpgradesSprites[ OnScreenUpgrade ].GetComponent< Animation >().Play( "Upgrade" );

				}else{

					menumanager.OutOfCOinsPopUp.SetActive( true );
				}
			}
			break;
		
		case 6:
			if( C_Car_TurboStage < 3 ){

				if( datamanager.CheckCoinsStatus( cars_specs[ C_CarID ].TurboUpgrade_Cost[ C_Car_TurboStage + 1 ] ) ){

					cars_specs[ C_CarID ].StockPower_Value			+=	int.Parse( Upg_Power_Label.GetComponent< UILabel >().text );
					cars_specs[ C_CarID ].Power_FillBar_Value        =   Power_FillBar.fillAmount;

					cars_specs[ C_CarID ].Turbo_Stage++;

					C_Car_TurboStage++;

					cars_specs[ C_CarID ].UpGrade_Car( Upgrade_Score );
					ReadData();

					UnSelectUpgradesIcon();

					C_Car_Score_Label.text							=	"" + cars_specs[ C_CarID ].C_Car_Score;
					EnableUpgradeSprites( OnScreenUpgrade );

					
					datamanager.decCoin( cars_specs[ C_CarID ].TurboUpgrade_Cost[ C_Car_TurboStage ] );
					
					audiomanager.PlayFXDelay( 0, 0.15f );
					// Turbo plays the upgrade animation at 1.5; the other categories use 1.25.
					UpgradesSprites[ OnScreenUpgrade ].GetComponent< Animation >()[ "Upgrade" ].speed	=	1.5f;
					UpgradesSprites[ OnScreenUpgrade ].GetComponent< Animation >().Play( "Upgrade" );

				}else{

					menumanager.OutOfCOinsPopUp.SetActive( true );
				}
			}
			break;
	}

}


/// <summary>
/// Jumps straight to category ID without reloading the spec as Next and Prev do. ID must be within
/// the sprite arrays, or UpgradesSprites[ ID ] in EnableUpgradeSprites throws
/// IndexOutOfRangeException.
/// </summary>
public void			MoveToUpgrade( int ID ){

	OnScreenUpgrade					=	ID;
	UnSelectUpgradesIcon();
	EnableUpgradeSprites( ID );

}


}
