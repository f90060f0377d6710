/*
 * Camera target that follows the javelin instead of a runner. It keeps both targets on the javelin
 * and also follows its height.
 */
using UnityEngine;

public class JavelinCameraTargetBehaviour : CameraTargetBehaviour {
    [SerializeField] private Transform javelin;
    public Transform Javelin { get => javelin; }

    public override void Awake()
    {
        base.Awake();
        // These are set after base.Awake, which still needs target1 to carry a
        // BasePlayerController.
        target1 = javelin;
        target2 = javelin;
    }


    public override void LateUpdate()
    {


        float x1 = target1.position.x;
        float x2 = target2.position.x;
        if (!javelin.GetComponent<JavelinController>().HasJavelinBeenThrown)
        {
            // Before the throw, the view stays 0.5 ahead of the javelin.
            x1 += 0.5f;
            x2 += 0.5f;
        }
        // Both x values are equal, so before clamping the size is always 2 / (2 ×
        // distanceFraction) × HWFactor.
        float camDist = (Mathf.Abs(Mathf.Abs(x1 - x2) + 2.0f)) / (2.0f * distanceFraction) * HWFactor;
        camDist = Mathf.Clamp(camDist, defaultCameraSize, camSizeMax);

        transform.position = new Vector3((x1 + x2) / 2f + camDist * HWFactor / 4.0f, javelin.transform.position.y, 0.0f);
        cameraControler.myCamera.orthographicSize = camDist;
    }
}
