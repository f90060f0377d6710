/*
 * Background cycling that also rewrites the distance labels on each recycled element before moving
 * it.
 */
using UnityEngine;
using TMPro;

public class JavelinThrowBackgroundController : BackgroundController
{

    /// <summary>
    /// Counts completed repositions; it feeds the label numbers.
    /// </summary>
    private int repositionIteration = 0;

    public override void RepositionElements()
    {
        GameObject firstElement = BackgroundElements[0];
        JavelinBackgroundElementData firstElementData = firstElement.GetComponent<JavelinBackgroundElementData>();

        for (int i = 0; i < firstElementData.DistanceTexts.Length; i++)
        {
            // Label i reads 35 + 15 * iteration + 5 * (i + 1). With three texts, the first pass
            // gives 40, 45, 50 and the second 55, 60, 65.
            firstElementData.DistanceTexts[i].GetComponent<TextMeshPro>().text = (35 + 15*repositionIteration + (i + 1)*5).ToString();
        }

        BackgroundElements.RemoveAt(0);
        BackgroundElements.Add(firstElement);

        firstOnRightSideElementXPos += elementWidth;

        firstElement.transform.position = new Vector3(firstOnRightSideElementXPos, 0f, 0f);

        GenerateRandomBannersForElement(firstElement.GetComponent<BackgroundElementData>().BannerHolders.GetComponentsInChildren<SpriteRenderer>());

        repositionIteration++;
    }

}
