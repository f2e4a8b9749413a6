using UnityEngine;

/// <summary>
/// The player's silver (CurrentCoins) and gold balances and the quick-boost race count, kept in
/// PlayerPrefs under the key names below.
/// </summary>
public class GameData : MonoBehaviour
{
	public int CurrentCoins;
	public int CurrentGoldCoins;
	public int PowerBonusCount;
	public string CoinsPref = "Coins";
	public string GoldCoinsPref = "GoldCoins";
	public string PowerBonusCountPref = "PowerBonusCount";

	void OnEnable ()
	{
		UserPrefRead ();
	}

	/// <summary>
	/// A value with no key yet keeps the scene's value.
	/// </summary>
	public void UserPrefRead ()
	{
		CurrentCoins = PlayerPrefs.GetInt (CoinsPref, CurrentCoins);
		CurrentGoldCoins = PlayerPrefs.GetInt (GoldCoinsPref, CurrentGoldCoins);
		PowerBonusCount = PlayerPrefs.GetInt (PowerBonusCountPref, PowerBonusCount);
	}

	public void UpdateScore ()
	{
		PlayerPrefs.SetInt (CoinsPref, CurrentCoins);
		PlayerPrefs.SetInt (GoldCoinsPref, CurrentGoldCoins);
	}

	public bool CheckCoinsStatus (int cost)
	{
		return CurrentCoins >= cost;
	}

	public void decCoin (int coins)
	{
		CurrentCoins = CurrentCoins - coins;
		UpdateScore ();
	}

	public void decGold (int gold)
	{
		CurrentGoldCoins = CurrentGoldCoins - gold;
		UpdateScore ();
	}
}
