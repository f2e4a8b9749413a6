/*
 * Keeps one car's state and saves part of it: RefreshData writes the score, the seven stages, the
 * stock stats, the bar values and the purchase flag to PlayerPrefs under keys prefixed by myName,
 * and ReadData reads the same keys back. UpGrade_Car and PurchaseCar each change one field and
 * then save all of them at once. Price, level, engine class, the cost and value arrays and the
 * look are not among the saved keys, so they come from the scene on each run. ShowTempTexture only
 * changes the material's decal.
 */
using UnityEngine;

/// <summary>
/// One car: its price, stages 0 to 3 of the seven upgrade kinds, stock stats, bar values and look.
/// The cost and value arrays are indexed by the stage being bought (1 to 3). Saved data is kept
/// under keys that start with myName.
/// </summary>
public class CarSpecs : MonoBehaviour
{
	/// <summary>
	/// Two cars with the same name would read and write the same keys.
	/// </summary>
	public string myName;
	public int Price;
	public bool isPro, isPurchased;
	public int CarLevel;
	public string engineclass;
	public int C_Car_Score;

	public int Tire_Stage, Nitrous_Stage, Exhaust_Stage, Engine_Stage, Gearbox_Stage, Body_Stage, Turbo_Stage;
	public int StockPower_Value, StockeWeight_Value, StockGrip_Value, StockGear_Value;
	public float Power_FillBar_Value, Weight_FillBar_Value, Grip_FillBar_Value, Gear_FillBar_Value;

	public int[] TireUpgrade_Cost, NitrousUpgrade_Cost, ExhaustUpgrade_Cost, EngineUpgrade_Cost, GearUpgrade_Cost, BodyUpgrade_Cost, TurboUpgrade_Cost;
	public int[] TireUpgrade_Value, NitrousUpgrade_Value, ExhaustUpgrade_Value, EngineUpgrade_Value, GearUpgrade_Value, BodyUpgrade_Value, TurboUpgrade_Value;

	public Material mymaterial;
	public Texture[] myTextures;
	public int CurrentVinylIndex;
	public int[] VinylsColorID;
	public int CarColorID;

	/// <summary>
	/// This makes seventeen writes, and each one rewrites the whole prefs file when PLAYERPREFS
	/// names one.
	/// </summary>
	public void RefreshData ()
	{
		PlayerPrefs.SetInt (myName + "_Score", C_Car_Score);
		PlayerPrefs.SetInt (myName + "_TireStage", Tire_Stage);
		PlayerPrefs.SetInt (myName + "_NitrousStage", Nitrous_Stage);
		PlayerPrefs.SetInt (myName + "_ExhaustStage", Exhaust_Stage);
		PlayerPrefs.SetInt (myName + "_EngineStage", Engine_Stage);
		PlayerPrefs.SetInt (myName + "_GearboxStage", Gearbox_Stage);
		PlayerPrefs.SetInt (myName + "_BodyStage", Body_Stage);
		PlayerPrefs.SetInt (myName + "_TurboStage", Turbo_Stage);
		PlayerPrefs.SetInt (myName + "_Power", StockPower_Value);
		PlayerPrefs.SetInt (myName + "_Weight", StockeWeight_Value);
		PlayerPrefs.SetInt (myName + "_Grip", StockGrip_Value);
		PlayerPrefs.SetInt (myName + "_Gear", StockGear_Value);
		PlayerPrefs.SetFloat (myName + "_PowerBar", Power_FillBar_Value);
		PlayerPrefs.SetFloat (myName + "_WeightBar", Weight_FillBar_Value);
		PlayerPrefs.SetFloat (myName + "_GripBar", Grip_FillBar_Value);
		PlayerPrefs.SetFloat (myName + "_GearBar", Gear_FillBar_Value);
		// Stored as 1 or 0, since PlayerPrefs has no bool.
		PlayerPrefs.SetInt (myName + "_Purchased", isPurchased ? 1 : 0);
	}

	/// <summary>
	/// A missing key keeps the scene's value.
	/// </summary>
	public void ReadData ()
	{
		// GetInt and GetFloat also fall back to the default when the key holds a value of another
		// type.
		C_Car_Score = PlayerPrefs.GetInt (myName + "_Score", C_Car_Score);
		Tire_Stage = PlayerPrefs.GetInt (myName + "_TireStage", Tire_Stage);
		Nitrous_Stage = PlayerPrefs.GetInt (myName + "_NitrousStage", Nitrous_Stage);
		Exhaust_Stage = PlayerPrefs.GetInt (myName + "_ExhaustStage", Exhaust_Stage);
		Engine_Stage = PlayerPrefs.GetInt (myName + "_EngineStage", Engine_Stage);
		Gearbox_Stage = PlayerPrefs.GetInt (myName + "_GearboxStage", Gearbox_Stage);
		Body_Stage = PlayerPrefs.GetInt (myName + "_BodyStage", Body_Stage);
		Turbo_Stage = PlayerPrefs.GetInt (myName + "_TurboStage", Turbo_Stage);
		StockPower_Value = PlayerPrefs.GetInt (myName + "_Power", StockPower_Value);
		StockeWeight_Value = PlayerPrefs.GetInt (myName + "_Weight", StockeWeight_Value);
		StockGrip_Value = PlayerPrefs.GetInt (myName + "_Grip", StockGrip_Value);
		StockGear_Value = PlayerPrefs.GetInt (myName + "_Gear", StockGear_Value);
		Power_FillBar_Value = PlayerPrefs.GetFloat (myName + "_PowerBar", Power_FillBar_Value);
		Weight_FillBar_Value = PlayerPrefs.GetFloat (myName + "_WeightBar", Weight_FillBar_Value);
		Grip_FillBar_Value = PlayerPrefs.GetFloat (myName + "_GripBar", Grip_FillBar_Value);
		Gear_FillBar_Value = PlayerPrefs.GetFloat (myName + "_GearBar", Gear_FillBar_Value);
		// A stored value other than 1 reads as false.
		isPurchased = PlayerPrefs.GetInt (myName + "_Purchased", isPurchased ? 1 : 0) == 1;
	}

	public void UpGrade_Car (int score)
	{
		// Adding 40 to Falcon's 300 saves 340 under Falcon_Score; a negative score lowers it.
		C_Car_Score = C_Car_Score + score;
		RefreshData ();
	}

	public void PurchaseCar ()
	{
		isPurchased = true;
		RefreshData ();
	}

	public void ShowTempTexture (Texture texture)
	{
		// Program prints this texture's name as the decal; a null texture leaves no name.
		mymaterial.SetTexture ("_DecalTex", texture);
	}
}
