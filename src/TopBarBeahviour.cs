using UnityEngine;

/// <summary>
/// The top bar's silver and gold balances, as GameData holds them.
/// </summary>
public class TopBarBeahviour : MonoBehaviour
{
	public GameData datamanager;
	public UILabel Coins_Label, GoldCoins_Label;

	void OnEnable ()
	{
		ReadUserData ();
	}

	public void ReadUserData ()
	{
		Coins_Label.text = string.Empty + datamanager.CurrentCoins;
		GoldCoins_Label.text = string.Empty + datamanager.CurrentGoldCoins;
	}
}
