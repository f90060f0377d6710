/*
 * Exposes a public method that plays the photo sound through AudioController's shared instance.
 */
using UnityEngine;

public class PhotographerSound : MonoBehaviour
{
    public void PlayPhotoSound()
    {
        AudioController.Instance.PlayPhoto();
    }
}
