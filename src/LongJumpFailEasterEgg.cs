using UnityEngine;

/// <summary>
/// Every long jump attempt counts toward the egg; a jump fail on the sixth attempt or later makes
/// the jumper fall into the sand face first instead of stopping, and the count starts again.
/// </summary>
public class LongJumpFailEasterEgg : BaseEasterEgg
{
    private BasePlayerController player;

    protected override void Start()
    {
        base.Start();

        occurenceRate = 6;
    }

    public void FillData(BasePlayerController playerController)
    {
        player = playerController;
        isDataPrepared = true;
    }

    /// <summary>
    /// Counts the attempt once per scene load.
    /// </summary>
    public override void OnUpdate()
    {
        if (!hasFulfilledConditions)
        {
            hasFulfilledConditions = true;
            Prefs.AddInt("LongJumpFailOccurenceNumber", 1);
        }
    }

    public override bool ManageEasterEgg()
    {
        occurenceCounter = Prefs.GetInt("LongJumpFailOccurenceNumber");

        if (isDataPrepared && base.ManageEasterEgg())
        {
            player.animator.SetTrigger("FailEasterEgg");
            AudioController.Instance.PlayHurdlesFail(player.gender);
            Prefs.SetInt("LongJumpFailOccurenceNumber", 0);
            hasAppeared = true;
            return true;
        }

        return false;
    }
}
