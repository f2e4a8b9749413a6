/*
 * Checks the pedal's press and release against the meter flags and the CarStart clip, whose length
 * is fixed at 2 s so clip times are defined.
 */
using UnityEngine;
using Xunit;

public class PedalTests
{
	[Fact]
	public void PedalPrimesTheMeterThenPlaysCarStartForwardAndBack ()
	{
		var s = Fresh.Scene ();
		var meter = s.Pedal.myMeter;
		var clip = s.Player.Anim.GetComponent<Animation> () ["CarStart"];
		clip.length = 2f;
		Assert.True (meter.padelShift && meter.isAccel);
		// The scene starts with both flags set, and they clear within 0.2 s.
		Engine.Advance (0.2f);
		Assert.False (meter.padelShift || meter.isAccel);

		s.Pedal.gameObject.SendMessage ("OnPress", true);
		Assert.True (meter.padelShift && meter.isAccel);
		Assert.True (clip.enabled);
		Assert.Equal (3f, clip.speed);

		meter.isTriggered = true;
		s.Pedal.gameObject.SendMessage ("OnPress", false);
		Assert.False (meter.padelShift || meter.isAccel || meter.isTriggered);
		Assert.True (clip.enabled);
		Assert.Equal (-3f, clip.speed);
		Assert.Equal (1f, clip.normalizedTime);

		Engine.Advance (0.1f);
		float frame = clip.time;
		// Pressing again mid-rewind keeps the current frame, so the clip turns around instead of
		// restarting.
		s.Pedal.gameObject.SendMessage ("OnPress", true);
		Assert.Equal (frame, clip.time);
		Assert.True (clip.enabled);
	}
}
