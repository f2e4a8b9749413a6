using UnityEngine;

/// <summary>
/// The boss-race menu that holds the opponent ladder.
/// </summary>
public class BossRaceSubMenuBehaviour : MonoBehaviour
{
}
