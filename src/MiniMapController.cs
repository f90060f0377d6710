/*
 * Shows race progress on minimap sliders: the main slider follows player one, and either the
 * second player's slider or three ghost sliders follow the others. Start measures the track length
 * from the start and finish markers and gives it to every active slider as its maximum. Update
 * then writes each runner's x offset from the start line.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniMapController : MonoBehaviour
{
    public Transform player1Transform, player2Transform, ghost1Transform, ghost2Transform, ghost3Transform, startLinePosition, finishLinePosition;
    private float startLinePositionX, finishLinePositionX;
    private Slider sliderMiniMap;

    public Slider sliderP2;
    public Slider sliderB1, sliderB2, sliderB3;

    float maxSliderValue;
    bool is2Player;

    // Start is called before the first frame update
    void Start()
    {
        sliderMiniMap = GetComponent<Slider>();

        startLinePositionX = startLinePosition.position.x;
        // Example: a start at x 10 and a finish at x 110 give a maximum of 100, so a runner at x
        // 60 shows halfway.
        maxSliderValue = Mathf.Abs(finishLinePosition.position.x - startLinePositionX);

        sliderMiniMap.maxValue = maxSliderValue;

        if (GameState.Is2PlayerGame)
        {
            sliderP2.gameObject.SetActive(true);
            sliderB1.gameObject.SetActive(false);
            sliderB2.gameObject.SetActive(false);
            sliderB3.gameObject.SetActive(false);

            sliderP2.maxValue = maxSliderValue;

            is2Player = true;
        }
        else
        {
            sliderP2.gameObject.SetActive(false);
            sliderB1.gameObject.SetActive(true);
            sliderB2.gameObject.SetActive(true);
            sliderB3.gameObject.SetActive(true);

            sliderB1.maxValue = maxSliderValue;
            sliderB2.maxValue = maxSliderValue;
            sliderB3.maxValue = maxSliderValue;

            is2Player = false;
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Distance from the start line, in the 0..length range.
        sliderMiniMap.value = player1Transform.position.x - startLinePositionX;

        // Only the transforms for the active mode are read, so the ghosts need no assignment in a
        // two-player game.
        if (is2Player)
        {
            sliderP2.value = player2Transform.position.x - startLinePositionX;
        }
        else
        {
            sliderB1.value = ghost1Transform.position.x - startLinePositionX;
            sliderB2.value = ghost2Transform.position.x - startLinePositionX;
            sliderB3.value = ghost3Transform.position.x - startLinePositionX;
        }

    }
}
