/*
 * Drives the pole vault jump-power bar between the run-up and the jump. On entry it takes the
 * player's speed as the target power and shows the jump button. Each frame it can ease the player
 * up to the jump animation point, raises a helper value toward the target, then lowers it, and
 * feeds that value to the UI bar. CheckIfSliderReachSweetSpot highlights the slider when it is
 * near a fraction of that value. Pressing jump stores the current bar value as the jump height and
 * switches to the jump state. If the fail animation plays first, the attempt ends instead.
 */
using UnityEngine;

public class PoleVaultPrepareState : BaseRunState
{
    private PlayerControllerPoleVault playerController;
    private CompetitionControllerPoleVault poleVaultCompetitionController;
    private UIPoleVault uiController;

    /// <summary>
    /// Target bar value, taken from player.playerSpeed on entry.
    /// </summary>
    float jumpPower;

    /// <summary>
    /// Increase rises from 0 toward jumpPower. Decrease copies each rising value and then falls, so
    /// the fall starts at the peak.
    /// </summary>
    float jumpPowerHelperIncrease;
    float jumpPowerHelperDecrease;
    bool flashBar;
    int flashBarCount;
    public PoleVaultPrepareState(PlayerControllerPoleVault playerController) : base(playerController)
    {
        this.playerController = playerController;
    }

    public override void EnterState()
    {
        Debug.Log("Pole vault prepare state");



        // Outside the jump area the competition speed is stopped at once. Inside it, UpdateState
        // handles movement.
        if (!playerController.GetPlayerInJumpArea()) { CompetitionControllerTrack.Instance.PlayerSpeed = 0; }
        player.animator.speed = 0.8f;
        jumpPowerHelperIncrease = 0;
        jumpPower = player.playerSpeed;
        uiController = (UIPoleVault)CompetitionControllerTrack.Instance.ui; 
        player.animator.SetTrigger("Jump");
        uiController.ShowJumpButton();
        player.gameObject.transform.GetChild(1).gameObject.SetActive(false);
    }

    public override void UpdateState()
    {
        // Cast anew on every frame, so it only works while the active controller is the pole vault
        // one.
        poleVaultCompetitionController = (CompetitionControllerPoleVault)CompetitionControllerTrack.Instance;
        
        if (playerController.GetPlayerInJumpArea())
        {
            // Past the anchor, the player is clamped there and all speed is zeroed. Before it, the
            // player moves right at currentSpeedFactor units per second.
            if (player.transform.position.x >= playerController.PoleJumpAnimationPosition.position.x)
            {
                player.transform.position = new Vector3(playerController.PoleJumpAnimationPosition.position.x, player.transform.position.y, player.transform.position.z);
                CompetitionControllerTrack.Instance.PlayerSpeed = 0;
                player.playerSpeed = 0f;
            }
            else
            {
                CompetitionControllerTrack.Instance.PlayerSpeed = 1;
                player.transform.position += Vector3.right * player.currentSpeedFactor * Time.deltaTime;
            }
        }

        if (jumpPower > jumpPowerHelperIncrease)
        {
            // Rises 6 units per second, whatever the frame rate; at 60 fps that is 0.1 per frame.
            jumpPowerHelperIncrease += 0.1f * 60 * Time.deltaTime;

            // On overshoot the helper is set just above jumpPower, so the next frame takes the
            // falling branch. For example, with jumpPower 0.35 a step from 0.3 to 0.4 becomes
            // 0.36.
            if (jumpPower < jumpPowerHelperIncrease)
            {
                jumpPowerHelperIncrease = (jumpPower + 0.01f);
            }
            Debug.Log("jumpPower : " + jumpPower + " | jumpPowerHelper " + jumpPowerHelperIncrease);
            uiController.SetJumpSpeedPrimitive(jumpPowerHelperIncrease, GameState.Is2PlayerGame, player.isPlayer2);

            jumpPowerHelperDecrease = jumpPowerHelperIncrease;
        }
        else if (jumpPowerHelperDecrease > 0)
        {
            // Falls 3 units per second (0.05 per frame at 60 fps). It stops once it is at or below
            // 0, and it may end slightly negative.
            jumpPowerHelperDecrease -= 0.05f * 60 * Time.deltaTime;
            uiController.SetJumpSpeedPrimitive(jumpPowerHelperDecrease, GameState.Is2PlayerGame, player.isPlayer2);

        }

        // During the rise Decrease equals Increase, so this check follows the bar in both phases.
        CheckIfSliderReachSweetSpot(jumpPowerHelperDecrease);
        // Runs after the jump-area branch, so PlayerSpeed ends each frame at 0 whatever was set
        // above.
        poleVaultCompetitionController.PlayerSpeed = 0;


        // A failed jump animation ends the attempt with the Fail type.
        if (player.animator.GetCurrentAnimatorStateInfo(0).IsName("MalePoleVaultJumpFail"))
        {
            Debug.Log("Befor long jump fail");
            playerController.EndAttemptType = PoleVaultEndType.Fail;
            ToEndState();
        }
 
    }

    /// <summary>
    /// Target is 34% of the bar value. A slider at or below the target, or up to 0.05 above it,
    /// grows the handle toward 1.2 and fills the green part with 1 minus the slider. Otherwise the
    /// handle shrinks toward 1 and the fill is cleared. With a bar value of 1, a slider of 0.38 is
    /// highlighted and 0.40 is not.
    /// </summary>
    public void CheckIfSliderReachSweetSpot(float sliderValue)
    {
        float minValue = 0.34f * sliderValue;

        if (uiController.JumpSliderP1.value <= minValue)
        {
            // Lerp at 0.5 moves the scale halfway to the target each frame: 1, then 1.1, then
            // 1.15.
            float scale = Mathf.Lerp(uiController.JumpSliderP1.transform.GetChild(0).transform.localScale.x, 1.2f, 0.5f);
            uiController.JumpSliderP1.transform.GetChild(0).transform.localScale = new Vector3(scale, scale, scale);
            uiController.JumpSliderFillGreenP1.fillAmount = 1 - uiController.JumpSliderP1.value;
            return;
        }
        else
        {
            if (Mathf.Abs(uiController.JumpSliderP1.value - minValue) <= 0.05f)
            {
                float scale = Mathf.Lerp(uiController.JumpSliderP1.transform.GetChild(0).transform.localScale.x, 1.2f, 0.5f);
                uiController.JumpSliderP1.transform.GetChild(0).transform.localScale = new Vector3(scale, scale, scale);
                uiController.JumpSliderFillGreenP1.fillAmount = 1 - uiController.JumpSliderP1.value;
                return;
            }
            else
            {
                float scale = Mathf.Lerp(uiController.JumpSliderP1.transform.GetChild(0).transform.localScale.x, 1, 0.5f);
                uiController.JumpSliderP1.transform.GetChild(0).transform.localScale = new Vector3(scale, scale, scale);
                uiController.JumpSliderFillGreenP1.fillAmount = 0f;
                return;
            }
        }


    


    }


    public override void ExitState()
    {
        // The graph is hidden only when the attempt has not failed.
        if (!CompetitionControllerTrack.Instance.HasFailed)
            {
            uiController.SetGraphVisibility(false, false);
        }
    
    }



    public override void OnButtonClicked(bool isLeftButton)
    { }

    public void JumpButtonPressed()
    {
        // A nonzero Decrease is the bar's current value, whether rising or falling. Increase is
        // the fallback when Decrease is exactly 0.
        if (jumpPowerHelperDecrease != 0)
        {
            playerController.SetPlayerJumpHeight(jumpPowerHelperDecrease);
        }
        else
        {
            playerController.SetPlayerJumpHeight(jumpPowerHelperIncrease);
        }
        player.animator.SetBool("JumpCorrect", true);
        ToJumpState();

    }

    public void JumpButtonReleased()
    {

    }



    public override void OnButtonDown(bool isLeftButton)
    { }
    public override void OnButtonUp()
    { }

    public void ToJumpState() { player.CurrentState = playerController.jumpState; }

}
