/*
 * Holds a weightlifter's animators and runs its current state object every frame. Switching states
 * through CurrentPlayerState calls the old state's OnExit and then the new state's OnEnter.
 */
using UnityEngine;

public class PlayerControllerWeightlifting : BasePlayerController
{
    public Animator playerAnimator;
    public Animator FemaleAnimator;
    public Animator MaleAnimator;
    public bool isMale;
    private IState currentPlayerState;
    public GameObject fart;

    public IState CurrentPlayerState
    {
        get
        {
            return this.currentPlayerState;
        }
        set
        {
            // Assigning the current state again does nothing, so OnEnter is not re-run. A null
            // value throws, because OnEnter is called on the new state.
            if (this.currentPlayerState == value)
            {
                return;
            }
            if (this.currentPlayerState != null)
            {
                this.currentPlayerState.OnExit();
            }
            this.currentPlayerState = value;
            this.currentPlayerState.OnEnter();
        }
    }

    private void Update()
    {
        // A state must be set before the first frame, since this call has no null check.
        this.currentPlayerState.OnUpdate();
    }

    public bool GetGender()
    {
        // Gender is inferred by comparing the assigned animator controller with animMale, and
        // isMale is updated as a side effect.
        if (playerAnimator.runtimeAnimatorController == animMale)
        {
            isMale = true;
        }else
        {
            isMale = false;
        }
        Debug.Log("Is male: " + isMale.ToString());

        return isMale;
    }

    public void CreatePlayerFromData(Country country, SkinColor skinColor, Gender gender, bool isFemale, bool isPlayer2)
    {
        this.isPlayer2 = isPlayer2;
        
        SetCountry(country, isPlayer2);
        SetSkinColor(skinColor, isPlayer2);
        SetGender(gender, isPlayer2);
    }
}
