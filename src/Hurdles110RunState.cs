/*
 * Hurdles run. Presses on alternating buttons accelerate the runner, and each frame the base run
 * logic moves it while hurdle positions are checked. The children of HurdlesLine are matched by
 * index to hurdles at fixed x spacing. Passing one while the hurdling flag is off knocks it over,
 * cuts speed and plays the crash. Crossing the finish mark switches to the finish state.
 */
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;

public class Hurdles110RunState : BaseRunState
{
    private float lastAccTime;
    private float accInterval;
    private bool speedKeeping;
    
    

    /// <summary>
    /// Hurdle i sits at x = 1.8222 + i × 1.3333, so index 2 is at 4.4888.
    /// </summary>
    private float firstHurdlePosition = 1.8222f;
    private float hurdlePosition = 1.3333f;
    

    private PlayerController110Hurdles playerController;
    private Transform hurdlesLine;
    private float jumpSpeed = 0;

    int hurdleIndex = 0;

    public Hurdles110RunState(PlayerController110Hurdles playerController) : base(playerController)
    {
        this.playerController = playerController;
    }

    public override void EnterState()
    {
        base.EnterState();
        hurdlesLine = playerController.HurdlesLine;
    }

    public override void UpdateState()
    {
        // While clearing a hurdle, this adds back roughly what the base drag step removes, so
        // speed holds instead of decaying.
        if (playerController.hurdling || speedKeeping)
        {
            player.speedFactor += player.speedFactor * dragFactor * Time.deltaTime;
        }
        base.UpdateState();

        // Only the next unpassed hurdle is checked. The childCount guard stops indexing past the
        // last hurdle.
        if (hurdleIndex < hurdlesLine.childCount && player.transform.position.x > firstHurdlePosition + (hurdleIndex) * hurdlePosition)
        {

            if (!playerController.hurdling)
            {
                hurdlesLine.GetChild(hurdleIndex).GetComponent<Animator>().SetTrigger("Fall");
                // A crash drops the factor to 0.5; the base floor at minSpeed applies again from
                // the next frame.
                player.speedFactor = 0.5f;
                player.animator.SetTrigger("Crash");
                Timing.RunCoroutine(CrashLandingDelayed());
                AudioController.Instance.PlayHurdlesFail(player.gender);
            }

            // Advances whether the hurdle was cleared or knocked down, so each hurdle is judged
            // once.
            hurdleIndex++;
        }

        // The finish mark is the meta object's x offset by StartXPosition.
        if (player.transform.position.x > player.meta.transform.position.x + playerController.StartXPosition)
        {

            ToFinishState();
        }
    }

    public override void OnButtonClicked(bool isLeftButton)
    {
        // Presses are ignored mid-hurdle, so they cannot add speed while in the air.
        if (!playerController.hurdling && !speedKeeping)
        {
            if (isLeftButtonTurn == isLeftButton || isLeftButtonTurn == null)
            {
                isLeftButtonTurn = !isLeftButton;
                player.speedFactor += accelerationFactor;

                // accInterval is the race time between two accepted presses.
                accInterval = CompetitionControllerTrack.Instance.RunTime - lastAccTime;
                lastAccTime = CompetitionControllerTrack.Instance.RunTime;

            }
        }
    }

    public override void OnButtonDown(bool isLeftButton)
    {
        
    }

    public override void OnButtonUp()
    {
    }

    public void Jump()
    {
        player.animator.SetTrigger("Jump");

        // The jump sound plays only when no hurdle clearance is already in progress.
        if (!playerController.hurdling)
        {
            AudioController.Instance.PlayJump(player.gender);
        }
    }

    IEnumerator<float> CrashLandingDelayed()
    {
        yield return Timing.WaitForSeconds(0.15f);
        // After 0.15 s this clears hurdling and the Crash trigger, so an unconsumed trigger does
        // not fire again.
        playerController.hurdling = false;
        player.animator.ResetTrigger("Crash");
    }

}
