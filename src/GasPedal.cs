/*
 * Maps press and release input onto a meter's acceleration flags and the player car's start
 * animation. Start finds the controller on the object tagged Player, then a 0.2-second coroutine
 * briefly sets the flags and clears them again.
 */
using UnityEngine;
using System.Collections;

public class GasPedal : MonoBehaviour
{
    private bool pressing;
    private bool once;

    public MeterScript 						myMeter;
    public FF_DragCarController 			Player;

    void Start () 
    {
        // Requires a scene object tagged Player that carries the controller; if FindWithTag
        // returns null, this line throws.
        Player = GameObject.FindWithTag("Player").GetComponent<FF_DragCarController>();
        StartCoroutine(FakeStart());
    }

    void OnPress (bool isPressed) 
    {
        if(isPressed)
        {
            if(!once)
            {
                once = true;
            }
            myMeter.padelShift = true;
            myMeter.isAccel = true;
            // A speed of 3 plays the clip forward at triple rate.
            Player.Anim.GetComponent<Animation>()["CarStart"].speed = 3.0f;
            // Forward playback resumes from the clip's current frame.
            Player.Anim.GetComponent<Animation>()["CarStart"].normalizedTime = Player.Anim.GetComponent<Animation>()["CarStart"].normalizedTime;
            Player.Anim.GetComponent<Animation>().Play("CarStart");
        }

        else
        {
            myMeter.isTriggered = false;
            myMeter.padelShift = false;
            myMeter.isAccel = false;
            // On release the clip rewinds at triple rate from its last frame, not from the frame
            // the press reached.
            Player.Anim.GetComponent<Animation>()["CarStart"].normalizedTime = 1.0f;
            Player.Anim.GetComponent<Animation>()["CarStart"].speed = -3.0f;
            Player.Anim.GetComponent<Animation>().Play("CarStart");
        }
    }

    void NoPress () 
    {
        pressing = false;
    }

    IEnumerator FakeStart()
    {
        myMeter.padelShift = true;
        myMeter.isAccel = true;
        yield return new WaitForSeconds(0.2f);
        myMeter.padelShift = false;
        myMeter.isAccel = false;
        myMeter.isTriggered = false;

        yield break;
    }
}
