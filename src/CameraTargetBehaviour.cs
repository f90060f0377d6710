/*
 * Places a camera target between one or two runners and sizes the orthographic camera to fit them.
 * Awake finds the players and puts both targets on one runner in single-player games or in
 * technical two-player games, where it follows whoever has the turn. LateUpdate works out a camera
 * size from the gap between runners and pushes the runner behind forward when the gap grows past
 * camSizeMax. It then clamps the size and places the target.
 */
using UnityEngine;

public class CameraTargetBehaviour : MonoBehaviour
{
    [SerializeField] protected Transform target1;
    [SerializeField] protected Transform target2;
    [SerializeField] protected CameraController cameraControler;
    [SerializeField] protected float distanceFraction = 0.5f;
    [SerializeField] protected float camSizeMax = 2.0f;
    [SerializeField] protected bool isTechnical;
    protected int screenHeight;
    protected int screenWidth;

    protected float defaultCameraSize;

    protected float HWFactor;

    protected BasePlayerController player1;
    protected BasePlayerController player2;

    private float minSpeed;

    public virtual void Awake()
    {
        player1 = target1.GetComponent<BasePlayerController>();
        // The player references come from the original targets, before the reassignments below.
        player2 = (target2 != null ? target2 : target1).GetComponent<BasePlayerController>();


        // minSpeed is read once from player 1 and is the base of the catch-up speed for both
        // players.
        minSpeed = player1.minSpeed;

        // For example, a 1080 by 1920 screen gives 0.5625.
        HWFactor = (float)Screen.height / Screen.width;
        defaultCameraSize = cameraControler.myCamera.orthographicSize;

        if(!GameState.Is2PlayerGame || target2 == null)
        {
            target2 = target1;
        }

        if (GameState.Is2PlayerGame && isTechnical)
        {
            if (ResultHolder.Instance.P1Turn)
            {
                target2 = target1;
            }
            else
            {
                target1 = target2;
            }
        }
    }

    public virtual void LateUpdate()
    {
        float x1 = target1.position.x;
        float x2 = target2.position.x;
        // Example: x1 10, x2 6, distanceFraction 0.5 and HWFactor 0.5625 give (4 + 2) / 1 × 0.5625
        // = 3.375. With one target the gap is 0, and the size is 2 × HWFactor.
        float camDist = (Mathf.Abs(Mathf.Abs(x1 - x2) + 2.0f)) / (2.0f * distanceFraction) * HWFactor;

        if (camDist > camSizeMax)
        {
            // Continuing the example with camSizeMax 2, speed is minSpeed + 1.375 × 7 = minSpeed +
            // 9.625. It goes to whichever runner is behind, and to player 1 when both are at the
            // same x.
            float speed = minSpeed + (camDist - camSizeMax) * 7;
            if (target1.position.x > target2.position.x)
            {
                if (player2.CurrentState == player2.startState)
                {
                    player2.CurrentState = player2.runState;
                }
                player2.minSpeed = speed;
            }
            else
            {
                if (player1.CurrentState == player1.startState)
                {
                    player1.CurrentState = player1.runState;
                }
                player1.minSpeed = speed;
            }
        }



        camDist = Mathf.Clamp(camDist, defaultCameraSize, camSizeMax);

        // The clamped size (2 in the example) sets both the camera size and a forward shift: the
        // midpoint 8 plus 2 × 0.5625 / 4 gives x 8.28125.
        transform.position = new Vector3((x1 + x2) / 2f + camDist * HWFactor / 4.0f, 0.0f, 0.0f);
        cameraControler.myCamera.orthographicSize = camDist;
    }
}
