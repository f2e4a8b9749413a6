using UnityEngine;

/// <summary>
/// One of the three cards of the most-wanted file. MyNumber is the card's place in the chase (1 to
/// 3), myspriteID the criminal drawn for it, and CurrentCriminalID the place the chase is at.
/// </summary>
public class CriminalDetails : MonoBehaviour
{
	public int MyNumber;
	public int CurrentCriminalID;
	public int myspriteID;
	public bool isBusted, isTimer;
	public UISprite CriminalSprite;
	public GameObject BustedMark;

	public void RefreshCriminal ()
	{
		isBusted = PlayerPrefs.GetInt ("Criminal" + MyNumber + "_Busted") == 1;
		isTimer = MyNumber == CurrentCriminalID && !isBusted;
		CriminalSprite.spriteName = "Criminal_" + myspriteID;
		BustedMark.SetActive (isBusted);
	}

	public void UnbustCriminal ()
	{
		isBusted = false;
		PlayerPrefs.SetInt ("Criminal" + MyNumber + "_Busted", 0);
	}
}
