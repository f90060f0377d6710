/*
 * Base for each event's HUD: subclasses must supply layout, timer and speedometer updates. The
 * shared buttons reload the current scene, go to the main menu with its music, or pause through
 * UIPause, and SlideIn and SlideOut do nothing unless overridden.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public abstract class UICompetition : MonoBehaviour
{
    public abstract void SetUI();
    public abstract void SetTimer(float timeP1, float timeP2);
    public abstract void SetSpeedometer(float normalizedSpeed, bool is2PlayerGame, bool isPlayer2);
    
    public virtual void ButtonGameOverRetry()
    {
        // Reloading by the active scene's build index restarts the event in the scene it is
        // already in.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public virtual void ButtonGameOverHome()
    {
        SceneManager.LoadScene(SceneIndexes.MAIN_MENU);
        AudioController.Instance.PlayMusicMainMenu();
    }

    public virtual void ButtonPause()
    {
        UIPause.Instance.PauseGame();
    }

    public virtual void SlideIn() { }
    public virtual void SlideOut() { }
}
