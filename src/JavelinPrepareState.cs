/*
 * Aiming phase. The javelin follows the hand while its angle rises by angleSpeed per second and is
 * drawn on the UI graph. Past 80 degrees, if the competition has not failed, the throw trigger is
 * set and the state switches to throw.
 */
using UnityEngine;

public class JavelinPrepareState : IJavelinState
{
    protected JavelinController javelin;

    private UIJavelinThrow uiController;

    public JavelinPrepareState(JavelinController javelinController)
    {
        javelin = javelinController;
    }

    public void EnterState()
    {
        // This cast throws InvalidCastException if the UI is not a UIJavelinThrow.
        uiController = (UIJavelinThrow)CompetitionControllerTrack.Instance.ui;
        uiController.SetGraphVisibility(true, false);
        AudioController.Instance.PlayAngleChangeLoop();
    }

    public void UpdateState()
    {
        javelin.transform.position = new Vector3(javelin.hand.transform.position.x, javelin.hand.transform.position.y, javelin.transform.position.z);
        // The angle is not reset here; it continues from its current value.
        javelin.angle += javelin.angleSpeed * Time.deltaTime;
        uiController.SetGraph(javelin.angle);

        if(!CompetitionControllerTrack.Instance.HasFailed && javelin.angle > 80)
        {
            javelin.player.animator.SetTrigger("Throw");
            ToThrowState();
        }
        // Rotation is still applied in the frame where the state switched.
        javelin.transform.rotation = Quaternion.Euler(0, 0, javelin.angle);
    }

    public void ExitState()
    {
        // After a failure the graph is left visible.
        if(CompetitionControllerTrack.Instance.HasFailed == false)
        {
            uiController.SetGraphVisibility(false, false);
        }
    }

    public void ToIdleRunState()
    {
        javelin.CurrentState = javelin.idleRunState;
    }

    public void ToPrepareState() {Debug.Log("Can't transition to same state");}

    public void ToThrowState()
    {
        javelin.CurrentState = javelin.throwState;
    }

    public void ToPierceState()
    {
        javelin.CurrentState = javelin.pierceState;
    }
}
