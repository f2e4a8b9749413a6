using UnityEngine;

public enum MenuIndex
{
	atCust_frm_Grg,
	atNoCoins_frm_Quickboost,
	atQuickBoost
}

/// <summary>
/// Holds the cameras, popups and menus that the screens switch between, and the menu indices that
/// record where a popup was opened from.
/// </summary>
public class MenuManager : MonoBehaviour
{
	public GameObject Menu_Cam, Rig_Cam;
	public GameObject OutOfCOinsPopUp, QuickBoostPopUp, VideoAddViewPopUp;
	public GameObject CarCustomizeMenu, TopBar;
	public MenuIndex currentmenuindex, recentmenuindex;
}
