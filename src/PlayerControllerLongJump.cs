/*
 * Builds the five long jump states on Awake and routes the jump button. A press only acts in the
 * run state, where it sends the player to the prepare state. A release only acts in the prepare
 * state, where it starts the jump.
 */
using UnityEngine;

public class PlayerControllerLongJump : BasePlayerController {
    public float jumpMultiplier = 3f;
    public float angleSpeed = 30f;


    /// <summary>
    /// Takeoff angle in degrees, raised by angleSpeed per second in the prepare state.
    /// </summary>
    [HideInInspector] public float angle;
    public IPlayerState prepareJumpState;
    public IPlayerState jumpState;
    [HideInInspector] public LongJumpEndType EndAttemptType;
    [HideInInspector] public bool HasJumped;


    public Transform ShadowTransform;


    /// <summary>
    /// Slow-motion window and timing read by the jump state. slowDownSpeed and speedUpSpeed are
    /// lerp lengths in unscaled seconds, while the two durations set how long the timers run.
    /// </summary>
    [Header("Slow motion params")]
    public float minAngle;
    public float maxAngle;
    public float speedThreshold;
    public float minDistance;
    public float targetTimescale;
    public float slowDownDuration;
    public float slowDownSpeed;
    public float speedUpDuration;
    public float speedUpSpeed;

    protected override void Awake() {
        base.Awake();

        startState = new LongJumpStartState(this);
        runState = new LongJumpRunState(this);
        prepareJumpState = new LongJumpPrepareState(this);
        jumpState = new LongJumpJumpState(this);
        endState = new LongJumpEndState(this);
    }

    public void JumpButtonPressed() {
        if (CurrentState == runState) {
            ((LongJumpRunState)CurrentState).JumpButtonPressed();
        }
    }

    public void JumpButtonReleased() {
        if (CurrentState == prepareJumpState) {
            ((LongJumpPrepareState)CurrentState).JumpButtonReleased();
        }
    }


}
