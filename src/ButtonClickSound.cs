/*
 * Plays the shared button click sound whenever the Button on this GameObject is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonClickSound : MonoBehaviour
{
    private Button btn;

    void Awake()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() => ClickSound());
    }

    private void ClickSound()
    {
        AudioController.Instance.PlayButtonClick();
    }
}
