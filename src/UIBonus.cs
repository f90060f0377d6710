/*
 * A bonus card with a button. Show activates it, fires the "Show" trigger and enables clicking.
 * Collect fires "Collect" and disables the button while leaving the card visible, and Hide
 * deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIBonus : MonoBehaviour
{
    public Animator anim;
    public Button button;
    public TextMeshProUGUI bonusText;

    public void Show()
    {
        gameObject.SetActive(true);
        anim.SetTrigger("Show");
        button.interactable = true;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        button.interactable = false;
    }

    public void Collect()
    {
        anim.SetTrigger("Collect");
        button.interactable = false;
    }
}
