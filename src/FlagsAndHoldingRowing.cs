/*
 * Drives the per-lane flags and holding figures of a rowing race; the lists are parallel and
 * indexed by lane number, while flagsSprite is indexed by country number. Start hides every finish
 * flag, SetFlags then puts country sprites on the start and finish flags of the lanes in use, and
 * UnhideFlag later shows one lane's finish flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlagsAndHoldingRowing : MonoBehaviour
{
    [SerializeField] List<Sprite> flagsSprite;
    [SerializeField] List<GameObject> flagsObjectStart;
    [SerializeField] List<GameObject> flagsObjectFinish;
    [SerializeField] List<GameObject> holdingGuys;



    private void Start()
    {
        HideFinishFlags();
    }

    public void HideFinishFlags()
    {
        for (int i = 0; i < flagsObjectFinish.Count; i++)
        {
            flagsObjectFinish[i].SetActive(false);
        }
    }


    // Only the flags of the lanes in use
    public void SetFlags(int flagNumber, int country)
    {
        flagsObjectStart[flagNumber].GetComponent<SpriteRenderer>().sprite = flagsSprite[country];
        flagsObjectFinish[flagNumber].GetComponent<SpriteRenderer>().sprite = flagsSprite[country];
    }

    /// <summary>
    /// Each start-flag index is checked; lanes matching neither player keep their sprites but lose
    /// start flag, finish flag and holding figure. With four lanes, P1 on 1 and P2 on 2, lanes 0
    /// and 3 are hidden. Equal player lanes give the first player's country, as the else-if is
    /// skipped.
    /// </summary>
    public void SetFlags(int flagNumberP1, int countryP1, int flagNumberP2, int countryP2)
    {
        for (int i = 0; i < flagsObjectStart.Count; i++)
        {
            if (i == flagNumberP1)
            {
                flagsObjectStart[flagNumberP1].GetComponent<SpriteRenderer>().sprite = flagsSprite[countryP1];
                flagsObjectFinish[flagNumberP1].GetComponent<SpriteRenderer>().sprite = flagsSprite[countryP1];
            }
            else if (i == flagNumberP2)
            {
                flagsObjectStart[flagNumberP2].GetComponent<SpriteRenderer>().sprite = flagsSprite[countryP2];
                flagsObjectFinish[flagNumberP2].GetComponent<SpriteRenderer>().sprite = flagsSprite[countryP2];
            }
            else
            {
                flagsObjectStart[i].gameObject.SetActive(false);
                flagsObjectFinish[i].gameObject.SetActive(false);
                // holdingGuys needs at least as many entries as flagsObjectStart.
                holdingGuys[i].gameObject.SetActive(false);
            }
                
        }
    }

    /// <summary>
    /// Single-lane SetFlags changes no active state, so this is the only shown call that reshows a
    /// finish flag.
    /// </summary>
    public void UnhideFlag(int flagNumber)
    {
        flagsObjectFinish[flagNumber].SetActive(true);
    }
}
