/*
 * Quick-boost button: with at least MyGoldCOins gold it stores MyRacesPowerUp as the power bonus
 * count and redisplays the parent menu; otherwise it swaps the boost popup for the out-of-coins
 * popup and records both menu indexes.
 */
using UnityEngine;

public class QuickBoostButtonBehaviour : MonoBehaviour
{
	public GameData datamanager;
	public MenuManager menumanager;
	public GameObject MyRootParent;
	public int MyGoldCOins, MyRacesPowerUp;

	public void OnClick ()
	{
		if (datamanager.CurrentGoldCoins >= MyGoldCOins) {
			QuickbootPressed ();
		} else {
			menumanager.QuickBoostPopUp.SetActive (false);
			menumanager.OutOfCOinsPopUp.SetActive (true);
			menumanager.currentmenuindex = MenuIndex.atNoCoins_frm_Quickboost ;
			menumanager.recentmenuindex = MenuIndex.atQuickBoost ;
		}
	}

	public void QuickbootPressed ()
	{
        
		PlayerPrefs.SetInt (datamanager.PowerBonusCountPref, MyRacesPowerUp);
		datamanager.UserPrefRead ();
		MyRootParent.GetComponent<MyBehaviour> ().DisplayContents ();
	}
}
