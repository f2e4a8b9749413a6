/*
 * Builds the whole menu scene in memory before anything runs: Build resets the engine, creates
 * each manager and screen, wires their references to one another and then calls Engine.Load. Until
 * Load, Refresh does nothing, so the SetActive calls and hidden objects made while building send
 * no OnEnable or Start. Load then sends them, root by root in creation order, to every behaviour
 * active in the hierarchy. Car, Offer and Level build the repeated parts, and Fill uses reflection
 * to give each still-empty widget field a fresh child object.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the game's scene in code, as the engine would load it: the managers, the top bar and the
/// pedal active, the screens and popups hidden. Every GameObject, UILabel and UISprite field that
/// the scene leaves empty gets its own object, named after the field, under the component's object.
/// </summary>
public class Scene
{
	public MenuManager Menu;
	public GameData Data;
	public CarsManager Cars;
	public TopBarBeahviour TopBar;
	public MyCarUpgradeMenu Upgrade;
	public PurchaseCarMenu Shop, Garage;
	public OfferManager Offers;
	public MyOffer OfferGold, OfferSilver;
	public QuickBoostButtonBehaviour QuickBoost;
	public OponentLockBehaviour Ladder;
	public MyBossSpecifications[] Levels;
	public OponentsManager MostWanted;
	public CriminalDetails[] Criminals;
	public GasPedal Pedal;
	public FF_DragCarController Player;

	static readonly Color White = new Color (1f, 1f, 1f), Green = new Color (0f, 1f, 0f), Red = new Color (1f, 0f, 0f);

	public static Scene Build ()
	{
		// Must come first: it empties the object list, the routines and the clock, and clears the
		// loaded flag that keeps every building step below from sending OnEnable.
		Engine.NewScene ();
		var s = new Scene ();

		s.Menu = Add<MenuManager> ("MenuManager");
		s.Data = Add<GameData> ("GameData");
		s.Data.CurrentCoins = 1000;
		s.Data.CurrentGoldCoins = 100;
		s.Cars = Add<CarsManager> ("CarsManager");
		string[] names = { "Falcon", "Viper", "Phantom" };
		// Index i sets each car's stats in Car; Cars is built from the same array, so the two
		// arrays stay parallel as CarsManager needs.
		s.Cars.cars_specs = names.Select ((name, i) => Car (s.Cars.gameObject, name, i)).ToArray ();
		s.Cars.Cars = s.Cars.cars_specs.Select (car => car.gameObject).ToArray ();
		var audio = Add<AudioManager> ("AudioManager");
		// FindWithTag finds only objects active in the hierarchy; this one is an active root, so a
		// lookup by this tag reaches it.
		audio.gameObject.tag = "AudioManager";
		audio.Coins = audio.gameObject.AddComponent<AudioSource> ();
		audio.FX = new[] { Add<AudioSource> ("FX", audio.gameObject) };
		s.TopBar = Add<TopBarBeahviour> ("TopBar");
		s.TopBar.datamanager = s.Data;
		Fill (s.TopBar);

		var upgrade = s.Upgrade = Add<MyCarUpgradeMenu> ("UpgradeMenu", null, false);
		upgrade.cars_specs = s.Cars.cars_specs;
		// The arrays are sized before Fill because Fill only fills arrays that already exist,
		// replacing each element with a child named like UpgradesSprites[0].
		upgrade.UpgradesSprites = new GameObject[7];
		upgrade.UpgradesIcons = new UISprite[7];
		upgrade.UpgradesBannerDesc = new GameObject[7];
		upgrade.CurrentStage = new GameObject[4];
		upgrade.NextStage = new GameObject[4];
		// Set before Fill, which leaves non-null fields alone, so the Cost label can sit under the
		// button rather than under the menu.
		upgrade.PurchaseButton = Object ("PurchaseButton", upgrade.gameObject);
		upgrade.Cost = Add<UILabel> ("Cost", upgrade.PurchaseButton);
		Fill (upgrade);
		// This runs after Fill because the seven sprite objects exist only then; each one gets a
		// one-second Upgrade clip.
		foreach (var sprite in upgrade.UpgradesSprites)
			sprite.AddComponent<Animation> ().AddClip ("Upgrade", 1f);
		// Fill gives these label fields plain GameObjects, so each one gets a UILabel to hold its
		// text.
		foreach (var label in new[] { upgrade.C_Power_Label, upgrade.C_Weight_Label, upgrade.C_Grip_Label, upgrade.C_Gear_Label, upgrade.Upg_Power_Label, upgrade.Upg_Weight_Label, upgrade.Upg_Grip_Label, upgrade.Upg_Gear_Label })
			label.AddComponent<UILabel> ();
		upgrade.Positive = Green;
		upgrade.Negative = Red;
		upgrade.SelectedColour = new Color (1f, 0.8f, 0f);
		upgrade.UnSelectedColor = new Color (0.5f, 0.5f, 0.5f);
		upgrade.FillBarColour = White;
		upgrade.TireUpgrade = 20;
		upgrade.NitroUpgrade = 20;
		upgrade.ExhaustUpgrade = 30;
		upgrade.EngineUpgrade = 25;
		upgrade.GearUpgrade = 20;
		upgrade.BodyUpgrade = 30;
		upgrade.TurboUpgrade = 25;

		s.Shop = Add<PurchaseCarMenu> ("ShopMenu", null, false);
		s.Shop.PurchaseButton = Object ("PurchaseButton", s.Shop.gameObject);
		s.Shop.Price = Add<UILabel> ("Price", s.Shop.PurchaseButton);
		s.Shop.Pro_PurchaseButton = Object ("Pro_PurchaseButton", s.Shop.gameObject);
		s.Shop.ProPrice = Add<UILabel> ("ProPrice", s.Shop.Pro_PurchaseButton);
		// Fill leaves the named fields null even though they are empty, so the shop has none of
		// those buttons.
		Fill (s.Shop, "SelectCarButton", "SelectedCarButton", "CustomizeCarButton");
		// The garage screen is an active child of this hidden root, so it becomes live only once
		// GarageMenu is shown.
		var garageMenu = Add<MyBehaviour> ("GarageMenu", null, false);
		s.Garage = Add<PurchaseCarMenu> ("Garage", garageMenu.gameObject);
		s.Garage.mymenu = PurchaseCarMenu.MyMenu.Garage;
		s.Garage.MyParent = garageMenu;
		Fill (s.Garage, "PurchaseButton", "Pro_PurchaseButton", "OwnedButton", "Price", "ProPrice");
		// One hidden object serves both as the menu manager's customize menu and as what
		// DisplayContents shows after it hides GarageMenu.
		s.Menu.CarCustomizeMenu = garageMenu.MyContentsToDisplay = Object ("CustomizeMenu", null, false);

		var offers = s.Offers = Add<OfferManager> ("OffersMenu", null, false);
		offers.MyContent = Object ("MyContent", offers.gameObject);
		s.OfferGold = Offer ("OfferGold", offers, true, 10, 1000);
		s.OfferSilver = Offer ("OfferSilver", offers, false, 5, 800);
		offers.CoinsCollectedPopUP = Object ("CoinsCollectedPopUP", offers.gameObject, false);
		offers.Gold = Object ("Gold", offers.CoinsCollectedPopUP);
		offers.Silver = Object ("Silver", offers.CoinsCollectedPopUP);
		offers.Coins = Add<UILabel> ("Coins", offers.CoinsCollectedPopUP);
		offers.OutofCoinsWarning = Object ("OutofCoinsWarning", offers.gameObject, false);

		var boostMenu = Add<MyBehaviour> ("QuickBoostMenu", null, false);
		boostMenu.MyContentsToDisplay = Object ("RaceMenu", null, false);
		s.QuickBoost = Add<QuickBoostButtonBehaviour> ("QuickBoost", boostMenu.gameObject);
		s.QuickBoost.MyRootParent = boostMenu.gameObject;
		s.QuickBoost.MyGoldCOins = 20;
		s.QuickBoost.MyRacesPowerUp = 3;
		// The popup the menu manager holds is the QuickBoost child, which is visible only while
		// its hidden root QuickBoostMenu is shown.
		s.Menu.QuickBoostPopUp = s.QuickBoost.gameObject;

		var ladder = s.Ladder = Add<OponentLockBehaviour> ("Ladder", null, false);
		ladder.bossracemenu = ladder.gameObject.AddComponent<BossRaceSubMenuBehaviour> ();
		s.Levels = Enumerable.Range (1, 5).Select (level => Level (ladder.gameObject, level)).ToArray ();
		ladder.OponentsLevelSpecification = s.Levels;
		// Fill gives the GameObject arrays five children each but skips OponentsID, an int array
		// that stays all zeros.
		ladder.OponentsID = new int[5];
		ladder.Stage1_Oponents = new GameObject[5];
		ladder.Stage2_Oponents = new GameObject[5];
		ladder.Stage3_Oponents = new GameObject[5];
		ladder.Stage4_Oponents = new GameObject[5];
		ladder.Stage5_Oponents = new GameObject[5];
		ladder.Stage_OponentMainAvatar = new GameObject[5];
		ladder.Stages_Lock = new GameObject[5];
		ladder.Stages_Pointer = new GameObject[5];
		ladder.Stages_Completed = new GameObject[5];
		Fill (ladder, "FightsLevel");

		var wanted = s.MostWanted = Add<OponentsManager> ("MostWanted", null, false);
		wanted.Sch_Notifications = wanted.gameObject.AddComponent<ScheduleNotifications> ();
		// These are the same five level components the ladder holds, so a change made through
		// either one is seen by both.
		wanted.Level_1 = s.Levels [0];
		wanted.Level_2 = s.Levels [1];
		wanted.Level_3 = s.Levels [2];
		wanted.Level_4 = s.Levels [3];
		wanted.Level_5 = s.Levels [4];
		wanted.FileTimer = Object ("FileTimer", wanted.gameObject);
		wanted.filetimer_label = Add<UILabel> ("filetimer_label", wanted.FileTimer);
		wanted.Criminal_FileTimer = Object ("Criminal_FileTimer", wanted.gameObject);
		wanted.Criminalfiletimer_label = Add<UILabel> ("Criminalfiletimer_label", wanted.Criminal_FileTimer);
		s.Criminals = Enumerable.Range (1, 3).Select (n => Add<CriminalDetails> ("Criminal_" + n, wanted.gameObject)).ToArray ();
		wanted.Criminal_1 = s.Criminals [0];
		wanted.Criminal_2 = s.Criminals [1];
		wanted.Criminal_3 = s.Criminals [2];
		for (int n = 0; n < 3; n++) {
			s.Criminals [n].MyNumber = n + 1;
			Fill (s.Criminals [n]);
		}

		s.Player = Add<FF_DragCarController> ("Player");
		// Found by tag like the audio manager; Anim is a child whose Animation has a one-second
		// CarStart clip.
		s.Player.gameObject.tag = "Player";
		s.Player.Anim = Add<Animation> ("Anim", s.Player.gameObject).gameObject;
		s.Player.Anim.GetComponent<Animation> ().AddClip ("CarStart", 1f);
		s.Pedal = Add<GasPedal> ("GasPedal");
		s.Pedal.myMeter = Add<MeterScript> ("Meter");

		s.Menu.TopBar = s.TopBar.gameObject;
		foreach (var screen in new PurchaseCarMenu[] { s.Shop, s.Garage }) {
			screen.menumanager = s.Menu;
			screen.carmanager = s.Cars;
			screen.datamanager = s.Data;
			screen.Colors = new[] { White, Red, new Color (0f, 0f, 1f), new Color (1f, 1f, 0f) };
		}
		// The chained assignments give all four screens the same menu manager, and three of them
		// the same data.
		upgrade.menumanager = offers.menumanager = s.QuickBoost.menumanager = wanted.menumanager = s.Menu;
		upgrade.datamanager = offers.datamanager = s.QuickBoost.datamanager = s.Data;
		upgrade.carmanager = s.Cars;
		// This runs after TopBar, CarCustomizeMenu and QuickBoostPopUp are set, so it only creates
		// the cameras and the popups as active children; the lines after it hide all of them
		// except Menu_Cam, still before Load, so nothing is notified.
		Fill (s.Menu);
		s.Menu.Rig_Cam.SetActive (false);
		s.Menu.OutOfCOinsPopUp.SetActive (false);
		s.Menu.VideoAddViewPopUp.SetActive (false);

		// Roots are visited in creation order, so GameData's OnEnable reads the saved balances
		// before TopBar's OnEnable copies them into its labels.
		Engine.Load ();
		return s;
	}

	static CarSpecs Car (GameObject parent, string name, int i)
	{
		var car = Add<CarSpecs> (name, parent, false);
		car.myName = name;
		// Index 0 (Falcon) starts owned at price 0, index 2 (Phantom) is the pro car priced at 50,
		// and Viper costs 5000.
		car.isPurchased = i == 0;
		car.isPro = i == 2;
		car.Price = new[] { 0, 5000, 50 } [i];
		car.CarLevel = i + 1;
		car.engineclass = new[] { "C", "B", "A" } [i];
		car.C_Car_Score = 300 + 100 * i;
		car.StockPower_Value = 100 + 20 * i;
		car.StockeWeight_Value = 50;
		car.StockGrip_Value = 40;
		car.StockGear_Value = 30;
		car.Power_FillBar_Value = 0.5f;
		car.Weight_FillBar_Value = 0.4f;
		car.Grip_FillBar_Value = 0.45f;
		car.Gear_FillBar_Value = 0.35f;
		// Chained assignment puts one array into all four of these fields and another into the
		// next three, so changing an element of one changes it for the others; entry 0 stands for
		// stage 0, which lies outside the stages 1 to 3 that are bought.
		car.TireUpgrade_Cost = car.NitrousUpgrade_Cost = car.ExhaustUpgrade_Cost = car.EngineUpgrade_Cost = new[] { 0, 100, 200, 300 };
		car.GearUpgrade_Cost = car.BodyUpgrade_Cost = car.TurboUpgrade_Cost = new[] { 0, 100, 200, 300 };
		car.TireUpgrade_Value = new[] { 0, 30, 35, 40 };
		car.NitrousUpgrade_Value = new[] { 0, 5, 10, 15 };
		car.ExhaustUpgrade_Value = new[] { 0, 4, 6, 8 };
		car.EngineUpgrade_Value = new[] { 0, 10, 15, 20 };
		car.GearUpgrade_Value = new[] { 0, 3, 5, 7 };
		car.BodyUpgrade_Value = new[] { 0, 20, 35, 40 };
		car.TurboUpgrade_Value = new[] { 0, 8, 12, 16 };
		car.mymaterial = new Material ();
		car.myTextures = new[] { "NoVinyl", "Flames", "Stripes" }.Select (t => new Texture { name = t }).ToArray ();
		car.VinylsColorID = new[] { 0, 2, 3 };
		car.CarColorID = i + 1;
		car.CurrentVinylIndex = i == 0 ? 1 : 0;
		return car;
	}

	static MyOffer Offer (string name, OfferManager offers, bool isGoldExchange, int gold, int silver)
	{
		var offer = Add<MyOffer> (name, offers.MyContent);
		offer.offermanager = offers;
		offer.isGoldExchange = isGoldExchange;
		offer.Gold = gold;
		offer.silver = silver;
		Fill (offer);
		return offer;
	}

	/// <summary>
	/// Level n meets opponents n..5 and then 1.., and has beaten the first n - 1 of them.
	/// </summary>
	static MyBossSpecifications Level (GameObject parent, int level)
	{
		var specs = Add<MyBossSpecifications> ("Level_" + level, parent);
		// For level 3, OponentsID is 3, 4, 5, 1, 2 and OponenetsBeat is true, true, false, false,
		// false; every level starts with isAmLocked true.
		specs.OponentsID = Enumerable.Range (0, 5).Select (i => (level - 1 + i) % 5 + 1).ToArray ();
		specs.OponenetsBeat = Enumerable.Range (0, 5).Select (i => i < level - 1).ToArray ();
		return specs;
	}

	static GameObject Object (string name, GameObject parent = null, bool active = true)
	{
		var o = new GameObject (name);
		if (parent != null)
			o.transform.parent = parent.transform;
		// SetActive(true) on a new object changes nothing and sends nothing; hiding it calls
		// Refresh, which does nothing before Load.
		o.SetActive (active);
		return o;
	}

	static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		// AddComponent sends no OnEnable, so a component added after Load stays idle until its
		// object's active state changes.
		return Object (name, parent, active).AddComponent<T> ();
	}

	static object Make (Type type, string name, GameObject parent)
	{
		if (type == typeof (UILabel))
			return Add<UILabel> (name, parent);
		return type == typeof (UISprite) ? Add<UISprite> (name, parent) : Object (name, parent);
	}

	static bool Fillable (Type type)
	{
		return type == typeof (GameObject) || type == typeof (UILabel) || type == typeof (UISprite);
	}

	static void Fill (Component component, params string[] unused)
	{
		// Only public instance fields are read, inherited ones included; Component's public
		// gameObject field is never null here, so it is left alone.
		foreach (var field in component.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
			if (unused.Contains (field.Name))
				continue;
			// A null single field gets a new child named after the field; a null array fails the
			// is-pattern and stays null, while an existing array has every element replaced, set
			// ones included.
			if (Fillable (field.FieldType) && field.GetValue (component) == null)
				field.SetValue (component, Make (field.FieldType, field.Name, component.gameObject));
			else if (field.FieldType.IsArray && Fillable (field.FieldType.GetElementType ()) && field.GetValue (component) is Array array)
				for (int i = 0; i < array.Length; i++)
					array.SetValue (Make (field.FieldType.GetElementType (), field.Name + "[" + i + "]", component.gameObject), i);
		}
	}
}
