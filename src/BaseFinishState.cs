/*
 * Player state after the goal. Entry reports the goal and starts a coroutine that switches to the
 * end state after breakingTime seconds. Until then, each frame decays speedFactor by dragFactor,
 * keeps the player moving right and sends the measured speed to the speedometer.
 */
using System.Collections;
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;

public abstract class BaseFinishState : BasePlayerState
{
    private readonly float dragFactor;
    private readonly float breakingTime;

    public BaseFinishState(BasePlayerController playerController) : base(playerController)
    {
        dragFactor = player.dragFactor;
        breakingTime = player.breakingtime;
    }
    public override void EnterState()
    {
        Timing.RunCoroutine(Breaking(breakingTime));
        CompetitionControllerTrack.Instance.PlayerReachedGoal(player.isPlayer2);
    }
    public override void UpdateState()
    {
        float deltaTime = Time.deltaTime;

        // Player slows down to the point of stopping
        player.speedFactor -= player.speedFactor * dragFactor * deltaTime;
        // The clamp stops speedFactor going negative when dragFactor * deltaTime is above 1, as on
        // a long frame.
        player.speedFactor = Mathf.Max(player.speedFactor, 0);

        player.animator.speed = player.speedFactor;

        player.transform.position += Vector3.right * player.baseSpeed * player.speedFactor * deltaTime;

        // Speed is the real x movement since the last frame, so pastPosition is updated right
        // after. For example, 0.05 units over 0.02 s gives 2.5.
        player.playerSpeed = (player.transform.position.x - player.pastPosition) / deltaTime;
        player.pastPosition = player.transform.position.x;

        CompetitionControllerTrack.Instance.PlayerSpeed = player.playerSpeed;
        CompetitionControllerTrack.Instance.ui.SetSpeedometer(player.playerSpeed, GameState.Is2PlayerGame, player.isPlayer2);
    }
    public override void ExitState()
    {
    }

    public override void ToFinishState()
    {
        Debug.Log("Can't transition to same state");
    }

    /// <summary>
    /// Both drag values are copied in the constructor, so later changes to the player's fields do
    /// not reach this state.
    /// </summary>
    IEnumerator<float> Breaking(float delay)
    {
        yield return Timing.WaitForSeconds(delay);
        ToEndState();
    }
}
