using UnityEngine;

/// <summary>
/// Shown on the lifter during the hold: every fifth hold, when the third light comes on, the lifter
/// lets one go.
/// </summary>
public class FartEasterEgg : BaseEasterEgg
{
    private const int FART_LIGHT = 2;

    private Animator animator;

    protected override void Start()
    {
        base.Start();

        occurenceRate = 5;
    }

    /// <summary>
    /// Each hold counts once; the hold UI turns this object on when the hold begins.
    /// </summary>
    private void OnEnable()
    {
        ResetData();
        animator = GetComponent<Animator>();
        Prefs.AddInt("FartOccurenceNumber", 1);
        occurenceCounter = Prefs.GetInt("FartOccurenceNumber");
    }

    public void FartNow(int lightsOnCounter)
    {
        if (lightsOnCounter != FART_LIGHT || !ManageEasterEgg())
        {
            return;
        }

        hasAppeared = true;
        Prefs.SetInt("FartOccurenceNumber", 0);
        if (animator != null)
        {
            animator.SetTrigger("Fart");
        }
    }
}
