/*
 * Drives an opponent selection screen for one level. It keeps the player's level and current
 * opponent, then turns avatar, lock, pointer and completed-marker objects on or off from the
 * MyBossSpecifications entry for that level. Enablehandler must run first, because the other
 * methods index the specification array with PlayerCurrentLevel - 1 and use CurrentOponent as a
 * slot index.
 */
using UnityEngine;

public class OponentLockBehaviour : MonoBehaviour
{
	public BossRaceSubMenuBehaviour bossracemenu;
	public MyBossSpecifications[] OponentsLevelSpecification;
	public GameObject[] Stage1_Oponents, Stage2_Oponents, Stage3_Oponents, Stage4_Oponents, Stage5_Oponents;
	public GameObject[] Stage_OponentMainAvatar, Stage_OponentBannerAvatar;
	public GameObject[] Stages_Lock, Stages_Pointer, Stages_Completed;
	public int[] OponentsID;
	public GameObject FightsLevel;
	public int PlayerCurrentLevel = 0;
	public int CurrentOponent;

	/// <summary>
	/// Also hides every main avatar so that EnableMainOponentAvatar can then show just one.
	/// </summary>
	public void Enablehandler (int currentlevel, int currentoponent)
	{
		PlayerCurrentLevel = currentlevel;
		CurrentOponent = currentoponent;
		for (int i = 0; i < Stage_OponentMainAvatar.Length; i++) {
			Stage_OponentMainAvatar [i].SetActive (false);
		}
	}

	public void EnableMainOponentAvatar ()
	{
		// Opponent IDs are one-based: ID 3 in the current slot shows avatar index 2, and an ID
		// outside 1 to 5 leaves every avatar hidden.
		int oponentID = OponentsLevelSpecification [PlayerCurrentLevel - 1].OponentsID[CurrentOponent];
		switch (oponentID) {
		case 1:
			{
				Stage_OponentMainAvatar [0].SetActive (true);
				break;
			}
		case 2:
			{
				Stage_OponentMainAvatar [1].SetActive (true);
				break;
			}
		case 3:
			{
				Stage_OponentMainAvatar [2].SetActive (true);
				break;
			}
		case 4:
			{
				Stage_OponentMainAvatar [3].SetActive (true);
				break;
			}
		case 5:
			{
				Stage_OponentMainAvatar [4].SetActive (true);
				break;
			}
		
		}

	}

	public void OponentsSpriteEnabling ()
	{
		// Copies the level's first five opponent IDs into OponentsID, so that array needs at least
		// five entries, and hands each ID to the matching stage's sprite group.
		for (int i=0; i < 5; i++) {
			OponentsID[i] = OponentsLevelSpecification [PlayerCurrentLevel - 1].OponentsID [i];
			switch (i) {
			case 0:
				{
					StageSpritesEnabling (Stage1_Oponents, OponentsID [i]);
					break;
				}
			case 1:
				{
					StageSpritesEnabling (Stage2_Oponents, OponentsID [i]);
					break;
				}
			
			case 2:
				{
					StageSpritesEnabling (Stage3_Oponents, OponentsID [i]);
					break;
				}
			
			case 3:
				{
					StageSpritesEnabling (Stage4_Oponents, OponentsID [i]);
					break;
				}
			case 4:
				{
					StageSpritesEnabling (Stage5_Oponents, OponentsID [i]);
					break;
				}
			
			}
		
		}
	
	}

	private void StageSpritesEnabling (GameObject[] stage_oponents, int OponentID)
	{
		// Lock, pointer and completed arrays are indexed by the same slot as stage_oponents, so
		// they need at least as many entries.
		for (int i = 0; i < stage_oponents.Length; i++) {
			stage_oponents [i].SetActive (false);
			Stages_Pointer [i].SetActive (false);
            
			// Slots after the current opponent are locked; with CurrentOponent 2, slots 3 and 4
			// are locked and 0 to 2 are open.
			if (i > CurrentOponent) {
				Stages_Lock [i].SetActive (true);
			} else {
				Stages_Lock [i].SetActive (false);
			}
			if (OponentsLevelSpecification [PlayerCurrentLevel - 1].OponenetsBeat [i]) {
				Stages_Completed [i].SetActive (true);
			} else {
				Stages_Completed [i].SetActive (false);
			}
		}
		// After everything is cleared, only the current slot's pointer and the sprite for this
		// stage's one-based OponentID stay on.
		Stages_Pointer [CurrentOponent].SetActive (true);
		stage_oponents [OponentID - 1].SetActive (true);
	}
}
