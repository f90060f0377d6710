/*
 * Start state for pole vault. On entry it resets the jump-speed UI for this player. The first
 * button click after the competition allows running triggers the run animation and moves to the
 * run state. Clicks before that are ignored.
 */
using UnityEngine;

public class PoleVaultStartState : BaseStartState
{
    private UIPoleVault uiController;
    public PoleVaultStartState(PlayerControllerPoleVault playerController) : base(playerController) { }

    public override void EnterState()
    {
        base.EnterState();
        uiController = (UIPoleVault)CompetitionControllerTrack.Instance.ui;
        uiController.ResetJumpSpeed(GameState.Is2PlayerGame, player.isPlayer2);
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
            // Sets the expected next button, so the alternation carries on into the run state.
            if (isLeftButtonTurn == null || isLeftButtonTurn == isLeftButton)
            {
                isLeftButtonTurn = !isLeftButton;
                player.animator.SetTrigger("StartRunning");
                ToRunState();
            }
        }

    }

    public override void OnButtonDown(bool isLeftButton)
    { }

    public override void OnButtonUp()
    { }
}
