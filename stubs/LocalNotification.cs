// Stand-in for the phone's local notification service: it keeps the pending notifications by id and
// prints a line for each call; nothing reaches a phone.
using System;
using System.Collections.Generic;

public static class LocalNotification
{
	public static readonly Dictionary<int, string> Pending = new Dictionary<int, string> ();

	public static void SendNotification (int id, long delay, string title, string message)
	{
		Pending [id] = title + ": " + message;
		Console.WriteLine ("notification " + id + " in " + delay + " s: " + Pending [id]);
	}

	public static void CancelNotification (int id)
	{
		Pending.Remove (id);
		Console.WriteLine ("notification " + id + " cancelled");
	}
}
