/*
 * Inspector-set data for one background element: its prefab, banner holder object and width.
 */
using UnityEngine;

public class BackgroundElementData : MonoBehaviour
{

    public GameObject BackgroundPrefab;
    public GameObject BannerHolders;
    public float ElementWidth;

}
