/*
 * State for a stuck javelin. It stops the javelin, stores the rounded throw distance as the
 * player's result and sends the player to its end state; the other methods only swap the javelin's
 * current state.
 */
using UnityEngine;

public class JavelinPierceState : IJavelinState
{
    protected JavelinController javelin;

    public JavelinPierceState(JavelinController javelinController)
    {
        javelin = javelinController;
    }

    public void EnterState()
    {
        javelin.ReachedTarget = true;
        javelin.JavelinSpeedX = 0f;
        // The distance is measured from the player's meta transform x to the javelin x.
        javelin.player.result = CalculateDistance(javelin.transform.position.x - javelin.player.meta.transform.position.x);

        javelin.player.CurrentState.ToEndState();
    }

    private float CalculateDistance(float value)
    {
        // Trace: value 28.444 becomes 10, then 10000 after the two multiplications, and rounding
        // then dividing by 100 gives 100.00, i.e. two decimal places.
        return Mathf.Round(value / 2.8444f * 10f * 100f) / 100f;
    }

    #region InterfaceAssets
    public void UpdateState() { }
    public void ExitState() { }

    public void ToIdleRunState()
    {
        javelin.CurrentState = javelin.idleRunState;
    }

    public void ToPrepareState()
    {
        javelin.CurrentState = javelin.prepareState;
    }

    public void ToThrowState()
    {
        javelin.CurrentState = javelin.throwState;
    }

    public void ToPierceState() { Debug.Log("Can't transition to same state"); }
    #endregion
}
