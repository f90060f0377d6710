/*
 * Common run behaviour shared by the event states. Each click adds a fixed acceleration to the
 * controller's speed factor. Each frame the factor decays by drag, is floored at the minimum
 * speed, sets the animation speed and moves the player right. The measured speed is then published
 * to the competition controller and its speedometer. The acceleration and drag factors are copied
 * from the controller once, at construction.
 */
using UnityEngine;
using UnityEngine.UI;


public abstract class BaseRunState : BasePlayerState
{
    protected readonly float accelerationFactor;
    protected readonly float dragFactor;
    
    protected float speedFactorSum;
    protected float speedFactorCount;
    
    protected Image speedometerFillImage;


    public BaseRunState(BasePlayerController playerController) : base(playerController)
    {
        accelerationFactor = player.accelerationFactor;
        dragFactor = player.dragFactor;
    }

    public override void EnterState()
    {
        player.animator.SetTrigger("Go");

    }

    public override void UpdateState()
    {
        float deltaTime = Time.deltaTime;
        // Exponential drag removes dragFactor times deltaTime of the current factor each frame.
        // For example, factor 2, drag 0.5 and deltaTime 0.02 leave 2 minus 0.02, which is 1.98.
        player.speedFactor -= player.speedFactor * dragFactor * deltaTime;
        // Floors the factor at minSpeed, so drag never slows the runner below it.
        player.speedFactor = Mathf.Max(player.speedFactor, player.minSpeed);

        player.animator.speed = player.speedFactor;


        speedFactorSum += player.speedFactor;
        speedFactorCount++;

        player.currentSpeedFactor = player.baseSpeed * player.speedFactor;

        player.transform.position += Vector3.right * player.currentSpeedFactor * deltaTime;

        // Speed is taken from the real x displacement since the previous frame, not from the
        // factor. pastPosition must be stored right after, for the next frame's difference.
        player.playerSpeed = (player.transform.position.x - player.pastPosition) / deltaTime;
        player.pastPosition = player.transform.position.x;
        
        CompetitionControllerTrack.Instance.PlayerSpeed = player.playerSpeed;
        CompetitionControllerTrack.Instance.ui.SetSpeedometer(player.playerSpeed, GameState.Is2PlayerGame, player.isPlayer2);




    }

    public override void ExitState()
    {

    }

    public override void OnButtonClicked(bool isLeftButton)
    {
        player.speedFactor += accelerationFactor;
    }

    public override void ToRunState()
    {
        Debug.Log("Can't transition to same state");
    }
}
