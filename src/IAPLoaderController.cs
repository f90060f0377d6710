/*
 * Keeps one loader overlay whose Canvas is hidden on Awake and shown by ShowLoader. Each call to
 * ShowLoader restarts a 30 second timer that hides the overlay again unless HideLoader runs first.
 */
using UnityEngine;

public class IAPLoaderController : MonoBehaviour
{

    public static IAPLoaderController Instance;
    private Canvas canvas;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }

        canvas = GetComponent<Canvas>();
        HideLoader();
    }

    public void ShowLoader()
    {
        canvas.enabled = true;
        CancelInvoke("HideLoader");
        Invoke("HideLoader", 30f);
    }

    public void HideLoader()
    {
        canvas.enabled = false;
    }

}
