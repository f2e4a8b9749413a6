/*
 * Checks two progression screens on a fresh scene. The first is the level locks that come from the
 * saved CurrentLevel value once the most-wanted object is enabled. The second is the ladder's
 * stage markers after Enablehandler, OponentsSpriteEnabling and EnableMainOponentAvatar are called
 * in that order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests
{
	[Theory]
	[InlineData (0, 0)]
	[InlineData (3, 3)]
	[InlineData (5, 5)]
	[InlineData (6, 0)]
	public void ASavedLevelUnlocksTheLevelsUpToIt (int saved, int unlocked)
	{
		var s = Fresh.Scene ();
		PlayerPrefs.SetInt ("CurrentLevel", saved);
		s.MostWanted.gameObject.SetActive (true);
		// Level i is expected locked when i >= unlocked. Saved 3 leaves levels 0 to 2 open and 3
		// to 4 locked, while saved 6, beyond the five levels, expects every level locked.
		Assert.Equal (Enumerable.Range (0, 5).Select (i => i >= unlocked), s.Levels.Select (l => l.isAmLocked));
	}

	/// <summary>
	/// Returns the indexes of the objects active in the hierarchy in ascending order, or an empty
	/// array when none is shown.
	/// </summary>
	static int[] Shown (GameObject[] objects) => Enumerable.Range (0, objects.Length).Where (i => objects [i].activeInHierarchy).ToArray ();

	[Fact]
	public void TheLadderShowsEachStagesOpponentLocksMarksAndTheCurrentAvatar ()
	{
		var s = Fresh.Scene ();
		var ladder = s.Ladder;
		ladder.gameObject.SetActive (true);
		// With arguments (2, 1), stages 2 to 4 show a lock, stage 0 a completed mark and stage 1
		// the pointer.
		ladder.Enablehandler (2, 1);
		ladder.OponentsSpriteEnabling ();
		ladder.EnableMainOponentAvatar ();
		Assert.Equal (new[] { 1 }, Shown (ladder.Stage1_Oponents));
		Assert.Equal (new[] { 2 }, Shown (ladder.Stage2_Oponents));
		Assert.Equal (new[] { 0 }, Shown (ladder.Stage5_Oponents));
		Assert.Equal (new[] { 2, 3, 4 }, Shown (ladder.Stages_Lock));
		Assert.Equal (new[] { 0 }, Shown (ladder.Stages_Completed));
		Assert.Equal (new[] { 1 }, Shown (ladder.Stages_Pointer));
		Assert.Equal (new[] { 2 }, Shown (ladder.Stage_OponentMainAvatar));

		ladder.Enablehandler (4, 4);
		ladder.OponentsSpriteEnabling ();
		ladder.EnableMainOponentAvatar ();
		Assert.Equal (new int[0], Shown (ladder.Stages_Lock));
		Assert.Equal (new[] { 0, 1, 2 }, Shown (ladder.Stages_Completed));
		Assert.Equal (new[] { 4 }, Shown (ladder.Stages_Pointer));
		Assert.Equal (new[] { 2 }, Shown (ladder.Stage_OponentMainAvatar));
	}
}
