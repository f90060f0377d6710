/*
 * Base behaviour for an easter egg that decides whether it may be shown, from an appearance flag
 * and a counter measured against an occurrence rate; subclasses override OnUpdate and
 * ManageEasterEgg.
 */
using UnityEngine;

public class BaseEasterEgg : MonoBehaviour
{
    protected EasterEggsController easterEggsController;

    protected bool hasAppeared;
    protected bool hasFulfilledConditions;

    protected int occurenceRate;
    protected int occurenceCounter;

    protected bool isDataPrepared;

    public int OccurenceRate
    {
        get
        {
            return occurenceRate;
        }
    }

    bool isReadyToShow;

    /// <summary>
    /// Clears only the flags; occurenceRate and occurenceCounter keep their values.
    /// </summary>
    public void ResetData()
    {
        isDataPrepared = false;
        hasAppeared = false;
        hasFulfilledConditions = false;

    }

    protected virtual void Start()
    {
        easterEggsController = EasterEggsController.Instance;
    }

    public virtual void OnUpdate()
    {

    }

    public virtual bool ManageEasterEgg()
    {
        // With rate 5, a counter of 3 returns false and 5 returns true, unless the egg has already
        // appeared.
        if (hasAppeared || occurenceCounter < occurenceRate)
        {
            return isReadyToShow = false;
        }

        return isReadyToShow = true;


    }
}
