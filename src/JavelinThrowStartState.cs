/*
 * Start of a javelin attempt. Once running is allowed, the first press on either button plays the
 * get-ready and start animations. A quarter second later it switches to the run state.
 */
using MovementEffects;
using System.Collections.Generic;

public class JavelinThrowStartState : BaseStartState
{
    public JavelinThrowStartState(PlayerControllerJavelinThrow playerController) : base(playerController)
    {
    }

    public override void UpdateState()
    {

    }
    public override void ExitState()
    {
        base.ExitState();
    }

    public override void OnButtonClicked(bool isLeftButton)
    {
        if (CompetitionControllerTrack.Instance.CanRun)
        {
            if (isLeftButtonTurn == isLeftButton || isLeftButtonTurn == null)
            {
                isLeftButtonTurn = !isLeftButton;
                player.animator.SetTrigger("GetReadyToRun");
                // Both triggers are set together, and the run state is entered 0.25 s later by the
                // coroutine.
                player.animator.SetTrigger("StartRunning");
                
                Timing.RunCoroutine(StartRunning(0.25f));
                
            }
        }
    }

    IEnumerator<float> StartRunning(float delay)
    {
        yield return Timing.WaitForSeconds(delay);
        ToRunState();
    }

    public override void OnButtonDown(bool isLeftButton)
    {
    }

    public override void OnButtonUp()
    {
    }
}
