/*
 * Keeps an endless track background by cycling a list of element objects. Once either racer passes
 * the rightmost element's x, the leftmost element moves just past it and gets fresh random
 * banners. Awake reads the shared width from the first element and the rightmost x from the last,
 * so the list must start ordered left to right. It also places each player's best-result marker
 * along the track.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackgroundController : MonoBehaviour
{
    public GameObject BackgroundElement;

    //Reposeted
    public List<GameObject> BackgroundElements;

    public List<Sprite> Banners;

    // Racers
    public Transform Player1;
    public Transform Player2;

    // Best marks
    public Transform bestMarkP1, bestMarkP2;

    //Settings
    public float pointsPerMeter;
    public float meter1posX;

    //Privates
    protected float elementWidth;
    /// <summary>
    /// Current rightmost element x; a racer crossing it triggers one reposition.
    /// </summary>
    protected float firstOnRightSideElementXPos;

public void Awake()
    {
        elementWidth = BackgroundElements[0].GetComponent<BackgroundElementData>().ElementWidth;

        firstOnRightSideElementXPos = BackgroundElements[BackgroundElements.Count - 1].transform.position.x;

        for (int i = 0; i < BackgroundElements.Count; i++)
        {
            GenerateRandomBannersForElement(BackgroundElements[i].GetComponent<BackgroundElementData>().BannerHolders.GetComponentsInChildren<SpriteRenderer>());
        }
    }

    public void Update()
    {
        // optimalise
        if (Time.timeScale == 0) return;

        // Only one element moves per frame, so a racer more than one width ahead is caught up over
        // the following frames.
        if (Player1.position.x > firstOnRightSideElementXPos || Player2.position.x > firstOnRightSideElementXPos)
        {
            RepositionElements();
        }
    }

    /// <summary>
    /// Results of 1 or less park the marker at local x -999. Otherwise x = meter1posX + result *
    /// pointsPerMeter; e.g. 2 + 10 * 0.5 gives 7.
    /// </summary>
    public void SetBestMarks(float bestResultP1, float bestResultP2)
    {
        if(bestResultP1 > 1f)
        {
            bestMarkP1.localPosition = new Vector3(meter1posX + bestResultP1 * pointsPerMeter, bestMarkP1.localPosition.y, bestMarkP1.localPosition.z);
        }
        else
        {
            bestMarkP1.localPosition = new Vector3(-999f, bestMarkP1.localPosition.y, bestMarkP1.localPosition.z);
        }

        if (bestResultP2 > 1f)
        {
            bestMarkP2.localPosition = new Vector3(meter1posX + bestResultP2 * pointsPerMeter, bestMarkP2.localPosition.y, bestMarkP2.localPosition.z);
        }
        else
        {
            bestMarkP2.localPosition = new Vector3(-999f, bestMarkP2.localPosition.y, bestMarkP2.localPosition.z);
        }
    }

    /// <summary>
    /// The moved element is placed at y 0 and z 0, one width past the previous rightmost.
    /// </summary>
    public virtual void RepositionElements()
    {

        GameObject firstElement = BackgroundElements[0];
        BackgroundElements.RemoveAt(0);
        BackgroundElements.Add(firstElement);

        firstOnRightSideElementXPos += elementWidth;

        firstElement.transform.position = new Vector3(firstOnRightSideElementXPos, 0f, 0f);

        GenerateRandomBannersForElement(firstElement.GetComponent<BackgroundElementData>().BannerHolders.GetComponentsInChildren<SpriteRenderer>());
    }


    /// <summary>
    /// Each holder draws independently, so repeats are possible. Range excludes its upper bound, so
    /// any index from 0 to Count-1 can come up.
    /// </summary>
    public void GenerateRandomBannersForElement(SpriteRenderer[] bannerHolders)
    {
        foreach (var bannerHolder in bannerHolders)
        {
            int randomNumber = UnityEngine.Random.Range(0, Banners.Count);

            bannerHolder.sprite = Banners[randomNumber];
        }
    }
}
