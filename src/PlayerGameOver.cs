/*
 * Sets up a character for the results screen. It applies country, skin and gender, shows a player
 * 1 or player 2 marker, and picks an animation from the place. Its only state is the idle
 * game-over state.
 */
using UnityEngine;

public class PlayerGameOver : BasePlayerController {
    public int place = 4;

    public SpriteRenderer playerMark;
    public Sprite p1MarkSprite;
    public Sprite p2MarkSprite;




    protected override void Awake() {
        base.Awake();

        startState = new PlayerGameOverState(this);
    }

    public void SetGameOverCharacter(Country country, SkinColor skin, Gender gender, int place, bool isPlayer1 = false, bool isPlayer2 = false) {
        this.place = place;

        SetCountry(country);
        SetSkinColor(skin);
        SetGender(gender);

        SetPlayerMark(isPlayer1, isPlayer2);

        SetGameOverAnimation();
    }

    private void SetPlayerMark(bool isPlayer1, bool isPlayer2) {
        // Player 1 takes precedence if both flags are set; with neither flag set, the marker is
        // hidden.
        if(isPlayer1) {
            playerMark.sprite = p1MarkSprite;
            playerMark.enabled = true;
        } else if (isPlayer2) {
            playerMark.sprite = p2MarkSprite;
            playerMark.enabled = true;
        } else {
            playerMark.enabled = false;

        }
    }

    private void SetGameOverAnimation() {
        // Place 1 plays Win and place 4 plays Lose. Places 2 and 3 keep the current animation, and
        // any other value only logs a warning.
        switch (place) {
            case 1:
                animator.SetTrigger("Win");
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                animator.SetTrigger("Lose");
                break;
            default:
                Debug.LogWarning("INCORRECT PLAYER PLACE!");
                break;
        }
    }
}
