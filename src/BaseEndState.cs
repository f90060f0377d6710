/*
 * Last player state. Entry sends the player's final measured speed to the competition controller
 * and the speedometer once. After that each frame does nothing, and a request to enter this same
 * state only logs.
 */
using UnityEngine;

public abstract class BaseEndState : BasePlayerState
{
    public BaseEndState(BasePlayerController playerController) : base(playerController)
    {
    }
    public override void EnterState()
    {
        CompetitionControllerTrack.Instance.PlayerSpeed = player.playerSpeed;
        CompetitionControllerTrack.Instance.ui.SetSpeedometer(player.playerSpeed, GameState.Is2PlayerGame, player.isPlayer2);
    }

    public override void ToEndState()
    {
        Debug.Log("Can't transition to same state");
    }
    public override void UpdateState()
    {
    }
    public override void ExitState() { }
}
