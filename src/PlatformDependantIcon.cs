/*
 * When the object wakes, the Image on it takes the Google sprite and colour, then optionally
 * resizes to that sprite's pixel size.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class PlatformDependantIcon : MonoBehaviour
{
    
    private Image icon;
    public Sprite iconGoogle;
    public Sprite iconIOS;
    public Color colorGoogle = Color.white;
    public Color colorIOS = Color.white;
    public bool setNativeSize = true;
    void Awake()
    {
        icon = GetComponent<Image>();
        SetIcon();
    }

    void SetIcon()
    {
        icon.sprite = iconGoogle;
        icon.color = colorGoogle;

        // Native sizing must follow the sprite assignment.
        if (setNativeSize) icon.SetNativeSize();
    }

}
