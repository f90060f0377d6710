/*
 * Builds the pole vault states on Awake and keeps per-attempt data for them: the takeoff angle,
 * the jump height with a scaled form of it, and whether the player is in the jump area. Unlike the
 * long jump, both the press and the release of the jump button are passed on only in the prepare
 * state and ignored in any other state.
 */
using UnityEngine;

public class PlayerControllerPoleVault : BasePlayerController {

    public Transform PoleJumpAnimationPosition;
    public float jumpMultiplier = 3f;
    public float angleSpeed = 30f;
    private float playerJumpHeight;

    private float playerJumpHeightNormalized;
    [HideInInspector] public float angle;
    public IPlayerState prepareJumpState;
    public IPlayerState jumpState;
    [HideInInspector] public PoleVaultEndType EndAttemptType;
    [HideInInspector] public bool HasJumped;

    private bool inJumpArea = false;

    public Transform ShadowTransform;

    /// <summary>
    /// Slow-motion parameters, the same set the long jump controller exposes.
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

        startState = new PoleVaultStartState(this);
        runState = new PoleVaultRunState(this);
        prepareJumpState = new PoleVaultPrepareState(this);
        jumpState = new PoleVaultJumpState(this);
        endState = new PoleVaultEndState(this);
    }

    public void JumpButtonPressed() {
        if (CurrentState == prepareJumpState) {
            ((PoleVaultPrepareState)CurrentState).JumpButtonPressed();
        }
    }

    public void JumpButtonReleased() {
        if (CurrentState == prepareJumpState) {
            ((PoleVaultPrepareState)CurrentState).JumpButtonReleased();
        }
    }

    public void SetPlayerJumpHeight(float playerJumpHeight) { this.playerJumpHeight = playerJumpHeight; }

    public float GetPlayerJumpHeight() { return playerJumpHeight; }

    public float GetPlayerJumpHeightNormalized() {
        // Scales the height linearly by 0.34, so a height of 2 gives 0.68. The result is also
        // cached in the field.
        playerJumpHeightNormalized = 0.34f * GetPlayerJumpHeight() + 0f;

        return playerJumpHeightNormalized;
    }

    /// <summary>
    /// Plain flag that other code sets and reads; nothing in this class changes it.
    /// </summary>
    public void SetPlayerInJumpArea(bool inJumpArea) { this.inJumpArea = inJumpArea; }

    public bool GetPlayerInJumpArea() { return inJumpArea; }

    public void PoleFall() { }
}
