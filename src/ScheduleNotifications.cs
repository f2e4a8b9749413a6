using UnityEngine;

/// <summary>
/// Hands the game's notifications on to the phone. FileDelay is when the current criminal file ends.
/// </summary>
public class ScheduleNotifications : MonoBehaviour
{
	public System.DateTime FileDelay;

	public void ShowLocalNotification (int id, string title, string message, long delay)
	{
		LocalNotification.SendNotification (id, delay, title, message);
	}

	public void CancelNotification (int id)
	{
		LocalNotification.CancelNotification (id);
	}

	public void CriminalNotification (int criminal)
	{
		long delay = (long)FileDelay.Subtract (System.DateTime.Now).TotalSeconds;
		ShowLocalNotification (0, "Criminal file", "Criminal " + criminal + " is on the run", delay);
	}
}
