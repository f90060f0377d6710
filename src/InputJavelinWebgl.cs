/*
 * Turns keyboard input and on-screen arrow presses into running and jump actions for one or two
 * players. Each frame, Update polls the keys for the single player, or, in a two-player game, for
 * whichever player ResultHolder says is on turn. The keyboard arrows reach the player controller
 * directly. The public press methods, which other code calls, enforce alternation: the first press
 * always counts, pressing the same side again sets a short penalty, and an alternating press
 * counts only once that penalty has run out. Releasing Space re-arms the first-press rule.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputJavelinWebgl : MonoBehaviour
{
    [SerializeField]
    private BasePlayerController playerControllerP1;
    [SerializeField]
    private BasePlayerController playerControllerP2;

    private DisciplineScriptable discData;
    /// <summary>
    /// Clears the alternation state so the first arrow press on either side is accepted, and reads
    /// the two-player flag once; a later change to GameState in the scene is not seen.
    /// </summary>
    private void Start()
    {
        leftArrowP1 = false;
        leftArrowP2 = false;
        firstInputP1 = true;
        firstInputP2 = true;

        is2PlayerGames = GameState.Is2PlayerGame;
    }

    // Update is called once per frame
    void Update()
    {
        if (is2PlayerGames)
        {
            if (ResultHolder.Instance.P1Turn)
            {
                PlayerInputP1();
            }
            else
            {
                PlayerInputP2();
            }
        }
        else
        {
            PlayerInputP1();
        }

    }

    /// <summary>
    /// Penalty timers start at -1, meaning inactive. While above zero they block alternating
    /// presses, and they count down only inside that player's polling method.
    /// </summary>
    private float punishTimerP1 = -1;
    private float punishTimerP2 = -1;
    private float punishTime = 0.1f;

    void PlayerInputP1()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            playerControllerP1.OnButtonClicked(true);
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            playerControllerP1.OnButtonClicked(false);
        }
        // The pole-vault component is looked up under the player on every Space press and release,
        // so the player object or one of its children must carry one.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            playerControllerP1.GetComponentInChildren<PlayerControllerPoleVault>().JumpButtonPressed();
        }
        if (Input.GetKeyUp(KeyCode.Space))
        {
            playerControllerP1.GetComponentInChildren<PlayerControllerPoleVault>().JumpButtonReleased();
            firstInputP1 = true;
        }

        // In a two-player game a player's penalty only counts down during that player's turn.
        if (punishTimerP1 > 0)
        {
            punishTimerP1 -= Time.deltaTime;
        }
    }
    void PlayerInputP2()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            playerControllerP2.OnButtonClicked(true);
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            playerControllerP2.OnButtonClicked(false);
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            playerControllerP2.GetComponentInChildren<PlayerControllerPoleVault>().JumpButtonPressed();
        }
        if (Input.GetKeyUp(KeyCode.Space))
        {
            playerControllerP2.GetComponentInChildren<PlayerControllerPoleVault>().JumpButtonReleased();
            firstInputP2 = true;
        }

        if(punishTimerP2 > 0)
        {
            punishTimerP2 -= Time.deltaTime;
        }
    }

    private bool leftArrowP1;
    private bool leftArrowP2;

    private bool firstInputP1;
    private bool firstInputP2;

    private bool is2PlayerGames;
    private bool isCurrent2Player;

    public void LeftArrowPressP1()
    {
        if (firstInputP1)
        {
            playerControllerP1.OnButtonClicked(true);
            leftArrowP1 = true;
            firstInputP1 = false;
        }
        else
        {
            // Example: a first left press counts; a second left sets the 0.1 s penalty; a right
            // press 0.05 s later is swallowed but still records the side, so the next left counts
            // again as an alternation.
            if (!leftArrowP1)
            {
                if(punishTimerP1 <= 0)
                {
                    playerControllerP1.OnButtonClicked(true);
                }
                leftArrowP1 = true;
            }
            else
            {
                punishTimerP1 = punishTime;
            }
        }
        
    }
    public void RightArrowPressP1()
    {
        if (firstInputP1)
        {
            playerControllerP1.OnButtonClicked(false);
            leftArrowP1 = false;
            firstInputP1 = false;
        }
        else
        {
            if (leftArrowP1)
            {
                if (punishTimerP1 <= 0)
                {
                    playerControllerP1.OnButtonClicked(false);
                }
                leftArrowP1 = false;
            }
            else
            {
                punishTimerP1 = punishTime;
            }
        }
    }


    /// <summary>
    /// The P2 methods mirror P1 with their own flags and timer.
    /// </summary>
    public void LeftArrowPressP2()
    {
        if (firstInputP2)
        {
            playerControllerP2.OnButtonClicked(true);
            leftArrowP2 = true;
            firstInputP2 = false;
        }
        else
        {
            if (!leftArrowP2)
            {
                if (punishTimerP2 <= 0)
                {
                    playerControllerP2.OnButtonClicked(true);
                }
                leftArrowP2 = true;
            }
            else
            {
                punishTimerP2 = punishTime;
            }
        }

    }
    public void RightArrowPressP2()
    {
        if (firstInputP2)
        {
            playerControllerP2.OnButtonClicked(false);
            leftArrowP2 = false;
            firstInputP2 = false;
        }
        else
        {
            if (leftArrowP2)
            {
                if(punishTimerP2 <= 0)
                {
                    playerControllerP2.OnButtonClicked(false);
                }
                leftArrowP2 = false;
            }
            else
            {
                punishTimerP2 = punishTime;
            }
        }
    }

}
