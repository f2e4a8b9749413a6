using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Fresh
{
	/// <summary>The host's scene on a first run: no saved data, no pending notification.</summary>
	public static Scene Scene ()
	{
		PlayerPrefs.DeleteAll ();
		LocalNotification.Pending.Clear ();
		return global::Scene.Build ();
	}

	public static bool Shown (this GameObject o) => o.activeInHierarchy;
}
