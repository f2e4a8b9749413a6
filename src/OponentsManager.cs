/*
 * Handles two things when enabled: unlocking boss levels up to the level stored in PlayerPrefs,
 * and a daily criminal file holding three distinct random criminals. The file's start and end
 * times are saved in PlayerPrefs as DateTime binary strings; a calendar-day change opens a new
 * file, which rerolls the criminals, resets the current criminal to 1 and unbusts all three. A
 * countdown flag lets FixedUpdate start a coroutine that refreshes a remaining-time label about
 * once a second and hides or reopens the timer when it runs out. Criminal state is pushed to three
 * CriminalDetails objects after a short delay.
 */
using UnityEngine;
using System.Collections;

public class OponentsManager : MonoBehaviour
{
	public MenuManager menumanager;

	public MyBossSpecifications Level_1, Level_2, Level_3, Level_4, Level_5;
	[Header ("MostWanted Section")] 
	[Space (10)]
	public System.DateTime
		currentDate;

	public System.DateTime 
		oldDate;

	public string Criminal_Unlocking_Time;
	public GameObject FileTimer,Criminal_FileTimer;
	public UILabel filetimer_label,Criminalfiletimer_label;
	public string startDate, endDate;
	public System.DateTime FileStartDate;
	public System.DateTime FileEndDate;
	public int CurrentCriminal;
	public int random1_criminal = 1,random2_criminal = 1,random3_criminal = 1;

	public System.TimeSpan timeDifference;
	public string fileRem_Timer;
	public bool countdown, isCriminalMenu;

	public CriminalDetails Criminal_1, Criminal_2, Criminal_3;

	public int PlayerLevel;

	public ScheduleNotifications Sch_Notifications;

	public bool isCriminal_1_Busted, isCriminal_2_Busted, isCriminal_3_Busted;
	public bool isCriminal_1_Timer, isCriminal_2_Timer, isCriminal_3_Timer;

	private	void OnEnable ()
	{
		
		
		PlayerLevel = PlayerPrefs.GetInt ("CurrentLevel");
		// Unlocks are cumulative: level 3 unlocks Level_1 to Level_3. Any other value, including
		// the 0 that GetInt returns for a missing key, unlocks nothing here.
		switch (PlayerLevel) {
		case 1:
			{
				Level_1.isAmLocked = false;
				break;
			}
		case 2:
			{
				Level_1.isAmLocked = false;
				Level_2.isAmLocked = false;
				break;
			}
		case 3:
			{
				Level_1.isAmLocked = false;
				Level_2.isAmLocked = false;
				Level_3.isAmLocked = false;
				break;
			}
		case 4:
			{
				Level_1.isAmLocked = false;
				Level_2.isAmLocked = false;
				Level_3.isAmLocked = false;
				Level_4.isAmLocked = false;
				break;
			}
		case 5:
			{
				Level_1.isAmLocked = false;
				Level_2.isAmLocked = false;
				Level_3.isAmLocked = false;
				Level_4.isAmLocked = false;
				Level_5.isAmLocked = false;
				break;
			}
		}
		// Starts the delayed coroutines with the stored picks before the file dates are checked.
		ReadCriminal ();
		if (PlayerPrefs.HasKey ("CriminalFileDate")) {
			// The end-date key is read without its own check; it is written alongside the start
			// key here and in OpenNewFile.
			long binaryDate = System.Convert.ToInt64 (PlayerPrefs.GetString ("CriminalFileDate"));
			FileStartDate = System.DateTime.FromBinary (binaryDate);
			binaryDate = System.Convert.ToInt64 (PlayerPrefs.GetString ("CriminalFileEndDate"));
			FileEndDate = System.DateTime.FromBinary (binaryDate);

		} else {
			// First run: the file starts now, ends one day later, and the three criminals are
			// rolled.
			PlayerPrefs.SetString ("CriminalFileDate", System.DateTime.Now.ToBinary ().ToString ());
			long binaryDate = System.Convert.ToInt64 (PlayerPrefs.GetString ("CriminalFileDate"));
			FileStartDate = System.DateTime.FromBinary (binaryDate);
			
			FileEndDate = FileStartDate.AddDays (1);
			PlayerPrefs.SetString ("CriminalFileEndDate", FileEndDate.ToBinary ().ToString ());
			RandomizeCriminal ();
			
		}
		
		
		// Only the calendar date is compared, so any calendar-day change opens a new file, even
		// before the 24-hour end.
		if (FileStartDate.Date != System.DateTime.Now.Date) {
			OpenNewFile ();
			Sch_Notifications.ShowLocalNotification (1, "Street Kings", "New criminal file is available for chase", 1);
		}
		Sch_Notifications.FileDelay = FileEndDate;
		// Hours, Minutes and Seconds are components of the span, not totals; 5 h 3 m left formats
		// as 05:03:00.
		timeDifference = FileEndDate.Subtract (System.DateTime.Now);
		startDate = string.Format ("{0:D2}:{1:D2}:{2:D2}", FileStartDate.Hour, FileStartDate.Minute, FileStartDate.Second);
		endDate = string.Format ("{0:D2}:{1:D2}:{2:D2}", FileEndDate.Hour, FileEndDate.Minute, FileEndDate.Second);
		fileRem_Timer = string.Format ("{0:D2}:{1:D2}:{2:D2}", timeDifference.Hours, timeDifference.Minutes, timeDifference.Seconds);
		
		
		// A past end makes all three components zero or negative, so countdown stays false.
		if (timeDifference.Hours > 0 || timeDifference.Minutes > 0 || timeDifference.Seconds > 0) {
			countdown = true;
                        
		}
		// The current criminal defaults to 1 and is copied to all three CriminalDetails.
		if (PlayerPrefs.HasKey ("CurrentCriminalId")) {
			CurrentCriminal = PlayerPrefs.GetInt ("CurrentCriminalId");
			Criminal_1.CurrentCriminalID = CurrentCriminal;
			Criminal_2.CurrentCriminalID = CurrentCriminal;
			Criminal_3.CurrentCriminalID = CurrentCriminal;
		} else {
			PlayerPrefs.SetInt ("CurrentCriminalId", 1);
			CurrentCriminal = PlayerPrefs.GetInt ("CurrentCriminalId");
			Criminal_1.CurrentCriminalID = 1;
			Criminal_2.CurrentCriminalID = 1;
			Criminal_3.CurrentCriminalID = 1;
		}
	}

	private void FixedUpdate ()
	{
		// WaitTimer clears countdown at once and sets it again only after its one-second wait, so
		// at most one tick is in flight per frame cycle.
		if (countdown) {
			StartCoroutine (WaitTimer ());
		}
	}
	public IEnumerator WaitTimer ()
	{
		countdown = false;
		// An end already passed hides the timer and leaves ShowFileTimer to decide whether to open
		// a new file.
		if (FileEndDate < System.DateTime.Now) {
			FileTimer.SetActive (false);
			countdown = false;
			ShowFileTimer ();
		} else {
			timeDifference = FileEndDate.Subtract (System.DateTime.Now);                               
			fileRem_Timer = string.Format ("{0:D2}:{1:D2}:{2:D2}", timeDifference.Hours, timeDifference.Minutes, timeDifference.Seconds);
			if (isCriminalMenu) {
				Criminalfiletimer_label.text = string.Empty + fileRem_Timer;
			} else {
				filetimer_label.text = string.Empty + fileRem_Timer;
			}
			yield return new WaitForSeconds (1f);
			// Tests the difference measured before the wait, so a final zero reading sends the
			// notification and hands over to ShowFileTimer.
			if (timeDifference.Hours <= 0 && timeDifference.Minutes <= 0 && timeDifference.Seconds <= 0) {
				FileTimer.SetActive (false);
				countdown = false;
				Sch_Notifications.ShowLocalNotification (1, "Street Kings", "New criminal file is available for chase", 1);
				ShowFileTimer ();
			} else {
				countdown = true;
			}
		}
	}
	/// <summary>
	/// Rolls the picks in order so each later step can avoid the earlier ones, then resets the
	/// current criminal to 1 and pushes the new picks out.
	/// </summary>
	public void RandomizeCriminal ()
	{
		chosecriminal (1);
		chosecriminal (2);
		chosecriminal (3);
		
		PlayerPrefs.SetInt ("CurrentCriminalId", 1);
		ReadCriminal ();
	}

	/// <summary>
	/// After 0.1 s, copies the current criminal and the three sprite picks into the CriminalDetails
	/// and refreshes them.
	/// </summary>
	public IEnumerator Criminalupdates ()
	{		
		yield return new WaitForSeconds (0.1f);
		Criminal_1.CurrentCriminalID = CurrentCriminal;
		Criminal_2.CurrentCriminalID = CurrentCriminal;
		Criminal_3.CurrentCriminalID = CurrentCriminal;
		
		Criminal_1.myspriteID = random1_criminal;
		Criminal_2.myspriteID = random2_criminal;
		Criminal_3.myspriteID = random3_criminal;
		
		Criminal_1.RefreshCriminal ();
		Criminal_2.RefreshCriminal ();
		Criminal_3.RefreshCriminal ();
		
		
		
	}

	/// <summary>
	/// After 0.1 s, mirrors each criminal's busted and timer flags, cancels notification 0, and
	/// schedules one for criminal 2 when 1 is busted and 2 is timed, else for 3 when 2 is busted
	/// and 3 is timed.
	/// </summary>
	public IEnumerator Refreshme ()
	{
		yield return new WaitForSeconds (0.1f);
		
		isCriminal_1_Busted = Criminal_1.isBusted;
		isCriminal_2_Busted = Criminal_2.isBusted;
		isCriminal_3_Busted = Criminal_3.isBusted;
		
		isCriminal_1_Timer = Criminal_1.isTimer;
		isCriminal_2_Timer = Criminal_2.isTimer;
		isCriminal_3_Timer = Criminal_3.isTimer;		
		Sch_Notifications.CancelNotification (0);
		if (isCriminal_1_Busted && isCriminal_2_Timer) {
			Sch_Notifications.CriminalNotification (2);
		} else if (isCriminal_2_Busted && isCriminal_3_Timer) {
			Sch_Notifications.CriminalNotification (3);
		}
	}

	public void ReadCriminal ()
	{
		// Missing keys read as 0.
		random1_criminal = PlayerPrefs.GetInt ("random1_criminal");
		random2_criminal = PlayerPrefs.GetInt ("random2_criminal");
		random3_criminal = PlayerPrefs.GetInt ("random3_criminal");
		PlayerLevel = PlayerPrefs.GetInt ("CurrentLevel");


		StartCoroutine (Criminalupdates ());	
		StartCoroutine (Refreshme ());
	}

	public void chosecriminal (int step)
	{
		switch (step) {
		case 1:
			{
				// Random.Range with ints excludes the upper bound, so picks run from 1 to 22.
				int chosen = Random.Range (1, 23);
				random1_criminal = chosen;
				PlayerPrefs.SetInt ("random1_criminal", random1_criminal);
				break;
			}
		case 2:
			{
				int chosen = Random.Range (1, 23);
				if (random1_criminal == chosen) {
					// A repeat re-runs this step through SendMessage on this object until a value
					// different from the first pick comes up.
					gameObject.SendMessage ("chosecriminal", 2);
				} else {
					random2_criminal = chosen;
					PlayerPrefs.SetInt ("random2_criminal", random2_criminal);
				}
				break;
			}
		case 3:
			{
				int chosen = Random.Range (1, 23);
				// The third pick must differ from both earlier picks; a clash re-runs this step
				// the same way.
				if (random1_criminal == chosen || random2_criminal == chosen) {
					gameObject.SendMessage ("chosecriminal", 3);
				} else {
					
					random3_criminal = chosen;
					PlayerPrefs.SetInt ("random3_criminal", random3_criminal);
				}
				break;
			}
		}
	}

	public void ShowFileTimer ()
	{
		// A day change reopens the file before timer visibility is decided.
		if (FileStartDate.Date != System.DateTime.Now.Date) {
			OpenNewFile ();		
		}
		// Uses whatever timeDifference was last computed: by OpenNewFile just above, otherwise by
		// OnEnable or the last WaitTimer tick.
		if (timeDifference.Hours > 0 || timeDifference.Minutes > 0 || timeDifference.Seconds > 0) {
			if (isCriminalMenu) {
				Criminal_FileTimer.SetActive (true);
			} else {
				FileTimer.SetActive (true);
			}
			countdown = true;
		} else {
			countdown = false;
			if (isCriminalMenu) {
				Criminal_FileTimer.SetActive (false);
			} else {
				FileTimer.SetActive (false);
			}
		}
	}
	public void OpenNewFile ()
	{
		Debug.Log ("NewFile");
		// Writes then reads back the start date, so the in-memory value matches the stored string.
		PlayerPrefs.SetString ("CriminalFileDate", System.DateTime.Now.ToBinary ().ToString ());
		long binaryDate = System.Convert.ToInt64 (PlayerPrefs.GetString ("CriminalFileDate"));
		FileStartDate = System.DateTime.FromBinary (binaryDate);		
		FileEndDate = FileStartDate.AddDays (1);
		PlayerPrefs.SetString ("CriminalFileEndDate", FileEndDate.ToBinary ().ToString ());
		RandomizeCriminal ();
		ReadCriminal ();
		timeDifference = FileEndDate.Subtract (System.DateTime.Now);
		startDate = string.Format ("{0:D2}:{1:D2}:{2:D2}", FileStartDate.Hour, FileStartDate.Minute, FileStartDate.Second);
		endDate = string.Format ("{0:D2}:{1:D2}:{2:D2}", FileEndDate.Hour, FileEndDate.Minute, FileEndDate.Second);
		fileRem_Timer = string.Format ("{0:D2}:{1:D2}:{2:D2}", timeDifference.Hours, timeDifference.Minutes, timeDifference.Seconds);
		
		
		
		
		PlayerPrefs.SetInt ("CurrentCriminalId", 1);
		CurrentCriminal = PlayerPrefs.GetInt ("CurrentCriminalId");
		
		// The criminals are unbusted and refreshed now, then refreshed again by the delayed
		// coroutine with the new picks.
		Criminal_1.UnbustCriminal ();
		Criminal_2.UnbustCriminal ();
		Criminal_3.UnbustCriminal ();
		Criminal_1.RefreshCriminal ();
		Criminal_2.RefreshCriminal ();
		Criminal_3.RefreshCriminal ();		
		StartCoroutine (Criminalupdates ());
		StartCoroutine (Refreshme ());
	}

}
