/*
 * Exercises the most-wanted criminal file, whose start and end dates are kept in PlayerPrefs as
 * DateTime.ToBinary strings, with time moved on through Engine.Advance. Tests cover opening a
 * one-day file, the countdown label, replacing an expired file, expiry while the screen runs, and
 * the on-the-run notification under key 0 of LocalNotification.Pending.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MostWantedTests
{
	static void SaveFile (DateTime start, DateTime end)
	{
		PlayerPrefs.SetString ("CriminalFileDate", start.ToBinary ().ToString ());
		PlayerPrefs.SetString ("CriminalFileEndDate", end.ToBinary ().ToString ());
	}

	[Fact]
	public void TheFirstOpeningStartsAOneDayFileWithThreeCriminals ()
	{
		var s = Fresh.Scene ();
		s.MostWanted.gameObject.SetActive (true);
		// The picks must be three distinct ids from 1 to 22, each shown as sprite Criminal_<id>,
		// and only the first criminal is timed.
		Engine.Advance (0.2f);
		var picks = new[] { 1, 2, 3 }.Select (n => PlayerPrefs.GetInt ("random" + n + "_criminal")).ToArray ();
		Assert.Equal (3, picks.Distinct ().Count ());
		Assert.All (picks, id => Assert.InRange (id, 1, 22));
		Assert.Equal (picks.Select (id => "Criminal_" + id), s.Criminals.Select (c => c.CriminalSprite.spriteName));
		Assert.Equal (1, PlayerPrefs.GetInt ("CurrentCriminalId"));
		Assert.True (s.Criminals [0].isTimer && !s.Criminals [1].isTimer);
		Assert.Equal (TimeSpan.FromDays (1), s.MostWanted.FileEndDate - s.MostWanted.FileStartDate);
		Assert.Equal (s.MostWanted.FileEndDate, s.MostWanted.Sch_Notifications.FileDelay);

		// Blanking the label first proves the later advance rewrote it; one day minus about a
		// second reads 23:59:ss.
		s.MostWanted.filetimer_label.text = "";
		Engine.Advance (1f);
		Assert.Matches (@"^23:59:\d\d$", s.MostWanted.filetimer_label.text);
	}

	[Fact]
	public void TheCountdownRunsWheneverTimeRemains ()
	{
		var s = Fresh.Scene ();
		SaveFile (DateTime.Now, DateTime.Now.AddSeconds (30));
		s.MostWanted.gameObject.SetActive (true);
		Engine.Advance (0.1f);
		Assert.Matches (@"^00:00:[23]\d$", s.MostWanted.filetimer_label.text);
	}

	[Fact]
	public void AFileFromAnotherDayOpensANewOne ()
	{
		var s = Fresh.Scene ();
		// A file that ended at saving time is replaced on opening, with a start date of today and
		// a new-file notice under key 1, and the chase progress is reset.
		SaveFile (DateTime.Now.AddDays (-1), DateTime.Now);
		PlayerPrefs.SetInt ("CurrentCriminalId", 3);
		PlayerPrefs.SetInt ("Criminal1_Busted", 1);
		s.MostWanted.gameObject.SetActive (true);
		Assert.Equal (DateTime.Now.Date, s.MostWanted.FileStartDate.Date);
		Assert.Contains ("New criminal file", LocalNotification.Pending [1]);
		Assert.Equal (1, PlayerPrefs.GetInt ("CurrentCriminalId"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Criminal1_Busted"));
	}

	[Fact]
	public void AFileThatRunsOutDuringPlayRestartsTheChaseAtCriminal1 ()
	{
		var s = Fresh.Scene ();
		SaveFile (DateTime.Now, DateTime.Now.AddHours (1));
		PlayerPrefs.SetInt ("CurrentCriminalId", 2);
		s.MostWanted.gameObject.SetActive (true);
		Engine.Advance (0.2f);
		Assert.Equal (2, s.Criminals [0].CurrentCriminalID);
		// Moving the live file's dates into the past makes the running countdown expire, and after
		// the 1.3 s advance every criminal is back at id 1.
		s.MostWanted.FileStartDate = DateTime.Now.AddDays (-1);
		s.MostWanted.FileEndDate = DateTime.Now.AddSeconds (-1);
		Engine.Advance (1.3f);
		Assert.All (s.Criminals, c => Assert.Equal (1, c.CurrentCriminalID));
		Assert.True (s.Criminals [0].isTimer);
	}

	[Theory]
	[InlineData (1, 2, "Criminal 2")]
	[InlineData (2, 3, "Criminal 3")]
	[InlineData (2, 2, null)]
	public void TheNextCriminalOnTheRunIsAnnounced (int busted, int current, string announced)
	{
		var s = Fresh.Scene ();
		SaveFile (DateTime.Now, DateTime.Now.AddHours (1));
		PlayerPrefs.SetInt ("Criminal" + busted + "_Busted", 1);
		PlayerPrefs.SetInt ("CurrentCriminalId", current);
		// The stale entry under key 0 shows that the announcement replaces it, or removes it when
		// the busted criminal is still the current one, as in the (2, 2) row.
		LocalNotification.Pending [0] = "stale";
		s.MostWanted.gameObject.SetActive (true);
		Engine.Advance (0.2f);
		if (announced == null)
			Assert.False (LocalNotification.Pending.ContainsKey (0));
		else
			Assert.Contains (announced + " is on the run", LocalNotification.Pending [0]);
	}
}
