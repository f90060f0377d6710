/*
 * Pole vault run-up: it uses the base run movement, and clicks add speed only when the player
 * alternates left and right buttons. Once the player passes player.meta on x, it marks the jump
 * area and shows the jump button. On reaching the jump animation anchor, it clamps the player
 * there, zeroes baseSpeed and hands over to the prepare state.
 */
using UnityEngine;

public class PoleVaultRunState : BaseRunState
{
    private PlayerControllerPoleVault playerController;
    private UIPoleVault uiController;

    public PoleVaultRunState(PlayerControllerPoleVault playerController) : base(playerController)
    {
        this.playerController = playerController;
    }

    public override void EnterState()
    {
        base.EnterState();
        uiController = (UIPoleVault)CompetitionControllerTrack.Instance.ui;
    }

    public override void UpdateState()
    {
        base.UpdateState();
        if (player.transform.position.x > player.meta.transform.position.x)
        {
            // The jump-area flag is set only once; the jump button is shown again on every frame
            // past player.meta.
            if (!playerController.GetPlayerInJumpArea())
            {
                playerController.SetPlayerInJumpArea(true);
            }
            uiController.ShowJumpButton();

            if (player.transform.position.x >= playerController.PoleJumpAnimationPosition.position.x)
            {
                player.transform.position = new Vector3(playerController.PoleJumpAnimationPosition.position.x, player.transform.position.y, player.transform.position.z);
                player.baseSpeed = 0;
                ToJumpPrepareState();
            }
        } 

        

    }

    public override void ExitState()
    {
        
        
    }

    public override void OnButtonClicked(bool isLeftButton)
    {
        // The first click may use either button; after that only the other button counts. Clicks
        // of L, L, R count the first L and the R.
        if (isLeftButtonTurn == null || isLeftButtonTurn == isLeftButton)
        {
            isLeftButtonTurn = !isLeftButton;
            player.speedFactor += accelerationFactor;
        }
    }

    public void JumpButtonPressed()
    {

    }


    public override void OnButtonDown(bool isLeftButton)
    { }

    public override void OnButtonUp()
    { }

    public void ToJumpPrepareState() { player.CurrentState = playerController.prepareJumpState; }
}
