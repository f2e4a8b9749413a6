/*
 * Runs currency trades between the gold coins and silver coins held in GameData. Each trade checks
 * the balance being spent, changes both totals, saves the score, plays a coin sound and replaces
 * the offer content with a popup showing the coins received. A short balance shows the
 * out-of-coins warning instead. GoBack hides the content, switches from the rig camera to the menu
 * camera, and deactivates this object a tenth of a second later.
 */
using UnityEngine;
using System.Collections;

public class OfferManager : MonoBehaviour
{
	public MenuManager menumanager;
	public GameData datamanager;
	public GameObject OutofCoinsWarning;
	public AudioManager audiomanager;
	public GameObject CoinsCollectedPopUP,Gold,Silver;
	public UILabel Coins;
	public GameObject MyContent;
	void OnEnable ()
	{
		// The AudioManager is looked up by tag on each enable, so an object with that tag must
		// exist before a trade plays its sound.
		audiomanager = GameObject.FindWithTag ("AudioManager").GetComponent<AudioManager> ();
		MyContent.SetActive (true);
	}

	public void GoldToSilverExchange (int gold, int silvercoin)
	{
		if (datamanager.CurrentGoldCoins >= gold) {
			datamanager.CurrentGoldCoins = datamanager.CurrentGoldCoins - gold;
			datamanager.CurrentCoins = datamanager.CurrentCoins + silvercoin;
			datamanager.UpdateScore ();
			audiomanager.PlayCoins (0.15f);
			showExchangedPopUP (false, silvercoin);
		} else {

			OutofCoinsWarning.SetActive (true);
		}

	}

	/// <summary>
	/// isGold picks which coin icon the popup shows beside the received amount.
	/// </summary>
	public void showExchangedPopUP (bool isGold, int ExchangedCoins)
	{
		MyContent.SetActive (false);	
		CoinsCollectedPopUP.SetActive (true);
		if (isGold) {
			Gold.SetActive (true);	
			Silver.SetActive (false);

		} else {
			Gold.SetActive (false);
			Silver.SetActive (true);
		}
    
		Coins.text = string.Empty + ExchangedCoins;
	}

	public void ExchangedPopUPBack ()
	{
		CoinsCollectedPopUP.SetActive (false);
		MyContent.SetActive (true);
	}

	public void SilverToGoldExchange (int gold, int silvercoins)
	{
      
		// Only the silver cost is checked here; the gold argument is the amount received and is
		// what the popup shows.
		if (datamanager.CurrentCoins >= silvercoins) {
			datamanager.CurrentGoldCoins = datamanager.CurrentGoldCoins + gold;
			datamanager.CurrentCoins = datamanager.CurrentCoins - silvercoins;	
			datamanager.UpdateScore ();
			audiomanager.PlayCoins (0.15f);
			showExchangedPopUP (true, gold);
		} else {
			OutofCoinsWarning.SetActive (true);
		}

	}

	public void GoBack ()
	{
		MyContent.SetActive (false);	
		menumanager.VideoAddViewPopUp.SetActive (true);
		menumanager.Rig_Cam.SetActive (false);
		menumanager.Menu_Cam.SetActive (true);
		// The deactivation goes through a coroutine on this object, so it is started while the
		// object is still active.
		StartCoroutine (DelayOff ());
	}

	public IEnumerator DelayOff ()
	{
		yield return new WaitForSeconds (0.1f);
		gameObject.SetActive (false);
	}
}
