using UnityEngine;

/// <summary>
/// The rev gauge's flags, set by the gas pedal.
/// </summary>
public class MeterScript : MonoBehaviour
{
	public bool padelShift, isAccel, isTriggered;
}
