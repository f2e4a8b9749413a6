/*
 * Shows one exchange offer's gold and silver amounts on two labels when enabled, swapping their
 * order by direction, and on click asks the OfferManager to run the matching trade.
 */
using UnityEngine;

public class MyOffer : MonoBehaviour
{
	public bool isGoldExchange;
	public int Gold;
	public int silver;
	public UILabel _toconvert,_inreturn;

	public OfferManager offermanager;

	private void OnEnable ()
	{
		if (isGoldExchange) {
			_toconvert.text = string.Empty + Gold;
			_inreturn.text = string.Empty + silver;
		} else {
			_toconvert.text = string.Empty + silver;
			_inreturn.text = string.Empty + Gold;
		}

	}

	private void OnClick ()
	{
		if (isGoldExchange) {
			offermanager.GoldToSilverExchange (Gold, silver);
		} else {
			offermanager.SilverToGoldExchange (Gold, silver);

		}
	}	
}
