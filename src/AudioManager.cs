using UnityEngine;

/// <summary>
/// Plays the menu sounds: the coins sound and the effects, by index into FX.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public AudioSource Coins;
	public AudioSource[] FX;

	public void PlayCoins (float delay)
	{
		Coins.PlayDelayed (delay);
	}

	public void PlayFXDelay (int index, float delay)
	{
		FX [index].PlayDelayed (delay);
	}
}
