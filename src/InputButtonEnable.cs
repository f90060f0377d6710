/*
 * Gives two on-screen button images one shared pressed look. The pointer-down handler scales both
 * to 1.1 and raises their alpha from 0.3 to 0.7. The release handler returns both to scale 1 and
 * the faint normal color.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.CompilerServices;

public class InputButtonEnable : MonoBehaviour
{
    //Colors for buttons(normal and pressed)
    Color normalColor = new Color(1f, 1f, 1f, 0.3f);
    Color pressedColor = new Color(1f, 1f, 1f, 0.7f);

    public GameObject LeftButton;
    public GameObject RightButton;

    //Called on pointer down
    public void EnableButton()
    {
        LeftButton.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        RightButton.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);

        LeftButton.transform.GetComponent<Image>().color = pressedColor;
        RightButton.transform.GetComponent<Image>().color = pressedColor;
    }

    //Called on pointer release
    public void DisableButton()
    {
        Debug.Log("Disable Button");

            LeftButton.transform.localScale = new Vector3(1f,1f,1f);
            RightButton.transform.localScale = new Vector3(1f, 1f, 1f);

            LeftButton.GetComponent<Image>().color = normalColor;
            RightButton.GetComponent<Image>().color = normalColor;
    }

}
