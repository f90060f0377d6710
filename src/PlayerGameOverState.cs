/// <summary>
/// Idle state for results-screen characters: entry and exit only defer to the base start state, and
/// updates and button input do nothing.
/// </summary>
public class PlayerGameOverState : BaseStartState {
    public PlayerGameOverState(PlayerGameOver playerController) : base(playerController) {
    }
    public override void UpdateState() {
    }
    public override void EnterState() {
        base.EnterState();
    }

    public override void ExitState() {
        base.ExitState();
    }

    public override void OnButtonClicked(bool isLeftButton) {
    }

    public override void OnButtonDown(bool isLeftButton) {
    }

    public override void OnButtonUp() {
    }
}
