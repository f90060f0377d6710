using UnityEngine;

/// <summary>
/// The javelin's flight: it leaves the hand at the release angle with the thrower's speed times
/// throwMultiplier, falls under gravity and drifts with the wind, and pierces the ground when it
/// comes down to ground level.
/// </summary>
public class JavelinThrowState : IJavelinState
{
    protected JavelinController javelin;

    private CompetitionControllerJavelinThrow competition;
    private float xSpeed;
    private float ySpeed;

    public JavelinThrowState(JavelinController javelinController)
    {
        javelin = javelinController;
    }

    public void EnterState()
    {
        competition = (CompetitionControllerJavelinThrow)CompetitionControllerTrack.Instance;

        float speed = javelin.player.throwMultiplier * javelin.player.currentSpeedFactor;
        xSpeed = speed * Mathf.Cos(javelin.angle * Mathf.Deg2Rad);
        ySpeed = speed * Mathf.Sin(javelin.angle * Mathf.Deg2Rad);

        javelin.HasJavelinBeenThrown = true;
        javelin.JavelinSpeedX = xSpeed;
    }

    public void UpdateState()
    {
        float elapsedTime = Time.deltaTime;
        javelin.transform.position += new Vector3(xSpeed, ySpeed, 0f) * elapsedTime;
        ySpeed -= competition.gravity * elapsedTime;
        xSpeed += competition.windForce.x * elapsedTime;
        javelin.JavelinSpeedX = xSpeed;

        if (!competition.HasFailed)
        {
            ((UIJavelinThrow)competition.ui).SetDistance(javelin.transform.position.x - javelin.player.meta.position.x);
        }

        // The tip follows the flight path.
        javelin.transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(ySpeed, xSpeed) * Mathf.Rad2Deg);

        if (javelin.transform.position.y <= competition.groundLevel.position.y)
        {
            ToPierceState();
        }
    }

    public void ExitState()
    {
        AudioController.Instance.javelinFlyLoop.Stop();
    }

    public void ToIdleRunState()
    {
        javelin.CurrentState = javelin.idleRunState;
    }

    public void ToPrepareState()
    {
        javelin.CurrentState = javelin.prepareState;
    }

    public void ToThrowState() { Debug.Log("Can't transition to same state"); }

    public void ToPierceState()
    {
        javelin.CurrentState = javelin.pierceState;
    }
}
