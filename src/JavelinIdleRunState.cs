/*
 * Idle-run state of the javelin. Entering it stops the flight sound loop. Every frame the javelin
 * copies the chosen hand's position and rotation, so it stays carried until a prepare, throw or
 * pierce transition is requested.
 */
using UnityEngine;

public class JavelinIdleRunState : IJavelinState
{
    protected JavelinController javelin;

    public JavelinIdleRunState (JavelinController javelinController)
    {
        javelin = javelinController;
    }

    public void EnterState() {
        AudioController.Instance.javelinFlyLoop.Stop();
    }

    public void UpdateState()
    {
        javelin.transform.position = javelin.hand.transform.position;
        javelin.transform.rotation = javelin.hand.transform.rotation;
    }

    public void ExitState()
    {

    }

    public void ToIdleRunState()
    {
        // This only logs, and the state stays unchanged.
        Debug.Log("Can't transition to same state");
    }

    public void ToPrepareState()
    {
        javelin.CurrentState = javelin.prepareState;
    }

    public void ToThrowState()
    {
        javelin.CurrentState = javelin.throwState;
    }

    public void ToPierceState()
    {
        javelin.CurrentState = javelin.pierceState;
    }

}
