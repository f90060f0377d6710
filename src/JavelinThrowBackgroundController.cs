using UnityEngine;
using TMPro;

public class JavelinThrowBackgroundController : BackgroundController
{

    private int repositionInterration = 0;

    public override void RepositonElements()
    {
        GameObject firstElement = BackgroundElements[0];
        JavelinBackgroundElementData firsElementData = firstElement.GetComponent<JavelinBackgroundElementData>();

        for (int i = 0; i < firsElementData.DistanceTexts.Length; i++)
        {
            // Labels step by 5, and each recycle adds 15, so this assumes three texts per element.
            // Recycle 0 gives 40, 45, 50 and recycle 1 gives 55, 60, 65.
            firsElementData.DistanceTexts[i].GetComponent<TextMeshPro>().text = (35 + 15*repositionInterration + (i + 1)*5).ToString();
        }

        BackgroundElements.RemoveAt(0);
        BackgroundElements.Add(firstElement);

        firstOnRightSideElementXPos += elementWidth;

        firstElement.transform.position = new Vector3(firstOnRightSideElementXPos, 0f, 0f);

        GenerateRandomBannersForElement(firstElement.GetComponent<BackgroundElementData>().BannerHolders.GetComponentsInChildren<SpriteRenderer>());

        // The counter is incremented after labelling, so the first recycled element starts at 40.
        repositionInterration++;
    }

}
