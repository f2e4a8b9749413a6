using UnityEngine;

/// <summary>
/// One boss level: its five opponents by 1-based ID and which of them are beaten.
/// </summary>
public class MyBossSpecifications : MonoBehaviour
{
	public bool isAmLocked = true;
	public int[] OponentsID;
	public bool[] OponenetsBeat;
}
