/*
 * Background element data extended with an array of TextMeshPro distance labels.
 */
using UnityEngine;
using TMPro;

public class JavelinBackgroundElementData : BackgroundElementData
{

    public TextMeshPro[] DistanceTexts;

}
