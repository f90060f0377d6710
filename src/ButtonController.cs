/*
 * Holds one acceleration flag, true by default and hidden from the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using MovementEffects;

public class ButtonController : MonoBehaviour
{
    [HideInInspector]
    public bool accelerating = true;

}
