/*
 * Spawns three groups of animated bikers between the start and the finish line, and sets them
 * going once player one starts moving. Awake places each group at a random x inside its third of
 * the finish line's x and fills it with 4 to 9 bikers at random heights and animations. The first
 * group's animators start frozen. Update unfreezes them once, on the first frame the player's
 * speed passes 0.1, and from then on drifts this object right.
 */
using UnityEngine;

public class BikersController : MonoBehaviour
{

    public GameObject bikersPrefab;
    public GameObject[] bikersGroup;
    public Transform finishLine;
    public float[] bikersPositionY;
    public PlayerControllerRowing playerP1;

    private int numberOfBikers;

    private float bikersPositionX;

    private int firstBikersGroupNumber;

    private bool activeBikers;
    // Use this for initialization
    private void Awake()
    {
        for (int i = 0; i < 3; i++)
        {
            numberOfBikers = Random.Range(4, 10);
            // For finish x = 30 and i = 1, the range is 11 to 12. The division runs before the
            // multiply.
            float groupPositionX = Random.Range((finishLine.position.x / 3 * i) + 1, (finishLine.position.x / 3 * i) + 2);
            bikersGroup[i].transform.position = new Vector3(groupPositionX, bikersGroup[i].transform.position.y, bikersGroup[i].transform.position.z);
            SetBikers(numberOfBikers, i);
            if (i == 0)
            {
                // Update unfreezes this many children of group 0, so that group must hold at least
                // this many children.
                firstBikersGroupNumber = numberOfBikers;
            }
        }
    }

    void SetBikers(int numberOfBikers, int numberOfBikersGroup)
    {
        for (int i = 0; i < numberOfBikers; i++)
        {
            // The integer range yields -2, -1, 0 or 1. The field is never reset, so the offset
            // carries across all groups. For example, steps +1 and -2 give -1, which is a local x
            // of -0.5.
            bikersPositionX = bikersPositionX + Random.Range(-2, 2);
            GameObject bikers;

            bikers = Instantiate(bikersPrefab, Vector3.zero, Quaternion.Euler(0, 0, 0));

            bikers.transform.parent = bikersGroup[numberOfBikersGroup].transform;
            bikers.transform.localPosition = new Vector3(bikersPositionX / 2, bikersPositionY[Random.Range(0, bikersPositionY.Length)], 0);

            // The integer range yields 0, 1 or 2, picking one of three animations.
            switch (Random.Range(0, 3))
            {
                case 0:
                    bikers.GetComponent<Animator>().Play("Biker01");
                    break;
                case 1:
                    bikers.GetComponent<Animator>().Play("Biker02");
                    break;
                default:
                    bikers.GetComponent<Animator>().Play("Biker03");
                    break;

            }
            if (numberOfBikersGroup == 0)
            {
                // These stay frozen until Update sees player one moving.
                bikers.GetComponent<Animator>().speed = 0;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (playerP1.playerSpeed > .1f)
        {
            // The flag keeps the unfreeze loop to a single run.
            if (!activeBikers)
            {
                for (int i = 0; i < firstBikersGroupNumber; i++)
                {
                    bikersGroup[0].gameObject.transform.GetChild(i).GetComponent<Animator>().speed = 1;
                }
                activeBikers = true;
            }
            // The drift is 0.2 units per second, whatever the frame rate.
            transform.position += new Vector3(.2f * Time.deltaTime, 0, 0);

        }
    }
}
