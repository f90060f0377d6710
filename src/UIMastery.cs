using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The mastery card on the results screen: Show makes it clickable, Collect takes the medal once.
/// </summary>
public class UIMastery : MonoBehaviour
{
    public Animator anim;
    public Button button;

    public void Show()
    {
        anim.SetTrigger("Show");
        button.interactable = true;
    }

    public void Collect()
    {
        anim.SetTrigger("Collect");
        button.interactable = false;
    }
}
