/*
 * Camera target for middle-distance races that repeats the general camera target logic. It frames
 * one or two runners, pushes the runner behind to catch up when they drift too far apart, and
 * resizes the orthographic camera. It also scales the player markers with the camera size and
 * raises them as the view widens. Marker heights are measured from values stored in Awake, so the
 * offsets do not build up over frames. markerP1 must always be set; markerP2 is read only in
 * two-player games.
 */
using UnityEngine;

public class MiddleDistanceRunningCameraTargetBehaviour : MonoBehaviour
{

    [SerializeField] protected Transform target1;
    [SerializeField] protected Transform target2;
    [SerializeField] protected CameraController cameraControler;
    [SerializeField] protected float distanceFraction = 0.5f;
    [SerializeField] protected float camSizeMax = 2.0f;
    [SerializeField] protected bool isTechnical;

    public GameObject markerP1;
    public GameObject markerP2;

    protected int screenHeight;
    protected int screenWidth;

    protected float defaultCameraSize;

    protected float HWFactor;

    protected BasePlayerController player1;
    protected BasePlayerController player2;

    private float minSpeed;

    private float markerP1PositionY;
    private float markerP2PositionY;
    private float markerPositionYCorrection;
    private bool is2PlayerGame;

    public virtual void Awake()
    {
        player1 = target1.GetComponent<BasePlayerController>();
        // Falls back to target1's controller when no second target is set, so player2 is never
        // read from a null transform.
        player2 = (target2 != null ? target2 : target1).GetComponent<BasePlayerController>();

        minSpeed = player1.minSpeed;

        HWFactor = (float)Screen.height / Screen.width;
        defaultCameraSize = cameraControler.myCamera.orthographicSize;

        if (!GameState.Is2PlayerGame || target2 == null)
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

        markerP1PositionY = markerP1.transform.localPosition.y;

        if (GameState.Is2PlayerGame)
        {
            is2PlayerGame = true;
            // Stored only in two-player games, which matches the later check that skips markerP2
            // otherwise.
            markerP2PositionY = markerP2.transform.localPosition.y;
        }
    }

    public virtual void LateUpdate()
    {
        float x1 = target1.position.x;
        float x2 = target2.position.x;
        // With one runner the gap is 0, so camDist is 2 / (2 × distanceFraction) × HWFactor: 1.125
        // with distanceFraction 0.5 and HWFactor 0.5625.
        float camDist = (Mathf.Abs(Mathf.Abs(x1 - x2) + 2.0f)) / (2.0f * distanceFraction) * HWFactor;

        if (camDist > camSizeMax)
        {
            // The catch-up speed grows by 7 for each unit over the limit. For example, camDist 2.5
            // with camSizeMax 2 gives minSpeed + 3.5 for the runner behind.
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

        transform.position = new Vector3((x1 + x2) / 2f + camDist * HWFactor / 4.0f, 0.0f, 0.0f);
        cameraControler.myCamera.orthographicSize = camDist;
        // Marker scale equals the clamped camera size on all three axes.
        markerP1.transform.localScale = new Vector3(camDist, camDist, camDist);

        // camDist 2 raises the markers 0.13 above their stored height; camDist 0.7 leaves them at
        // that height.
        markerPositionYCorrection = (camDist - 0.7f) * 0.1f;
        markerP1.transform.localPosition = new Vector3(markerP1.transform.localPosition.x, markerP1PositionY + markerPositionYCorrection, markerP1.transform.localPosition.z);

        if (is2PlayerGame)
        {
            markerP2.transform.localScale = new Vector3(camDist, camDist, camDist);
            markerP2.transform.localPosition = new Vector3(markerP2.transform.localPosition.x, markerP2PositionY + markerPositionYCorrection, markerP2.transform.localPosition.z);
        }
    }
}
