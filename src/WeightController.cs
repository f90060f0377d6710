/*
 * Shows barbell plates by toggling and recolouring child SpriteRenderers under the
 * weightLeft/weightRight parents, or under weightLeft2/weightRight2 when the competition's current
 * player is player 2. SetWeight and checkWeight map a weight to a plate count (visibleWeight) and
 * a top-plate sprite, then setVisibleWeight shows that many children, colours the top one and
 * turns the plates below it red. checkWeightNew works out the plate count and top colour from the
 * weight arithmetically, and it only touches the first pair of parents. addWeightPlateDynamic
 * instead instantiates prefab plates at offsets from the first-child positions that Start records,
 * so Start has to run first. The hide loops reach child index 11, so every plate parent needs at
 * least 12 children.
 */
using UnityEngine;

public class WeightController : MonoBehaviour
{
    public GameObject weightLeft;
    public GameObject weightRight;

    public GameObject weightLeft2;
    public GameObject weightRight2;

    public Sprite weightSpriteRed;
    public Sprite weightSpriteBlue;
    public Sprite weightSpriteGreen;

    /// <summary>
    /// Number of plates shown per side, counted from 1: setVisibleWeight treats visibleWeight - 1
    /// as the top child index, so the value has to stay between 1 and the parent's child count.
    /// </summary>
    private int visibleWeight = 0;

    /// <summary>
    /// Ascending thresholds that only SetWeightNew reads; it compares each entry with the one after
    /// it.
    /// </summary>
    private float[] weightRange = new float[] { 55, 60, 70, 80, 100, 120, 140, 160, 180, 200, 240, 280, 320, 360, 400, 440, 480, 520, 560, 600, 640, 680, 720, 760, 800, 840, 880, 920, 960, 1000 };

    /// <summary>
    /// World positions of each side's first child, captured in Start, that addWeightPlateDynamic
    /// uses as the origin for new plates.
    /// </summary>
    private Vector3 plateLeftPositionStart;
    private Vector3 plateRightPositionStart;

    public GameObject weightPrefab;

    private void Start()
    {
        visibleWeight = 1;
        oldVisPlate = 1;

        // GetChild(0) needs each side to have at least one child when Start runs.
        plateLeftPositionStart = weightLeft.transform.GetChild(0).position;
        plateRightPositionStart = weightRight.transform.GetChild(0).position;
    }

    public void SetWeightNew(float currentWeight)
    {
        // A weight below 55 shows a single red plate per side and returns before the range loop
        // runs.
        if (currentWeight < 55)
        {
                visibleWeight = 1;
                setVisibleWeight(weightSpriteRed);
            return;
        }

        for (int i = 0; i < weightRange.Length - 1; i++)
        {
            if (currentWeight > weightRange[i])
            {
                float weight = currentWeight;
                float weightNext = weightRange[i + 1];
            }
        }
    }

    /// <summary>
    /// Matches the weight with == against listed values, so only exact values between 55 and 240
    /// change the display; 65, for example, matches no branch and leaves the plates as they were.
    /// </summary>
    public void SetWeight(float currentWeight)
    {
        if (currentWeight < 55)
        {
            visibleWeight = 1;
            setVisibleWeight(weightSpriteRed);


            return;
        }
        if (currentWeight == 55)
        {
            visibleWeight = 2;
            setVisibleWeight(weightSpriteGreen);

            return;
        }

        if (currentWeight == 60)
        {
            visibleWeight = 2;
            setVisibleWeight(weightSpriteBlue);

            return;
        }

        // From here on the branches do not return, but each one tests a different exact value, so
        // at most one of them matches.
        if (currentWeight == 70)
        {
            visibleWeight = 2;
            setVisibleWeight(weightSpriteRed);
        }

        if (currentWeight == 80)
        {
            visibleWeight = 3;
            setVisibleWeight(weightSpriteGreen);
        }

        if (currentWeight == 100)
        {
            visibleWeight = 3;
            setVisibleWeight(weightSpriteBlue);
        }

        if (currentWeight == 120)
        {
            visibleWeight = 3;
            setVisibleWeight(weightSpriteRed);
        }

        if (currentWeight == 140)
        {
            visibleWeight = 4;
            setVisibleWeight(weightSpriteGreen);
        }

        if (currentWeight == 160)
        {
            visibleWeight = 4;
            setVisibleWeight(weightSpriteBlue);
        }

        if (currentWeight == 180)
        {
            visibleWeight = 4;
            setVisibleWeight(weightSpriteRed);
        }

        if (currentWeight == 200)
        {
            visibleWeight = 5;
            setVisibleWeight(weightSpriteGreen);
        }
        if (currentWeight == 240)
        {
            visibleWeight = 5;
            setVisibleWeight(weightSpriteBlue);
        }
        // Every weight of 280 or more is capped at five red plates.
        if (currentWeight >= 280)
        {
            visibleWeight = 5;
            setVisibleWeight(weightSpriteRed);
        }
    }

    private int oldVisPlate;

    /// <summary>
    /// Sprite for the top plate in checkWeightNew; because it is a field, a remainder below 5
    /// reuses the sprite from the previous call, and it is null before any colour has been set.
    /// </summary>
    Sprite _plateSprite;

    /// <summary>
    /// Adds prefab plates on top of any added before, without removing the earlier ones; the count
    /// is (int)(currentWeight - 50) / 20, where the cast binds first and then integer division
    /// follows, so 95 gives 45 / 20 = 2 pairs and anything below 70 gives none.
    /// </summary>
    public void addWeightPlateDynamic(float currentWeight)
    {
        for (int i = 0; 
        i < (int)(currentWeight - 50) / 20;
        i++)
        {
            // Left plates step 0.1 units towards negative x per index and right plates step
            // towards positive x, so both stacks grow outwards from the first plate.
            GameObject left = Instantiate(weightPrefab, plateLeftPositionStart - new Vector3(0.1f * i, 0, 0), Quaternion.Euler(0, 0, 0));
            // SetParent keeps the world position, so the plate stays where it was spawned; the
            // left copy then has its local scale forced to one.
            left.transform.SetParent(weightLeft.transform);
            left.transform.localScale = new Vector3(1, 1, 1);
            GameObject right = Instantiate(weightPrefab, plateRightPositionStart + new Vector3(0.1f * i, 0, 0), Quaternion.Euler(0, 0, 0));
            right.transform.SetParent(weightRight.transform);
        }        
    }

    /// <summary>
    /// Each half-open band returns, and every three bands (green, blue, red) add one plate, from 1
    /// plate up to 10; for example, 150 falls in [140,160) and gives four plates with a blue top.
    /// </summary>
    public void checkWeight(float currentWeight)
    {
        if (currentWeight < 55)
        {
            visibleWeight = 1;
            setVisibleWeight(weightSpriteRed);
            return;
        }
        if (currentWeight >= 55 && currentWeight < 60)
        {
            visibleWeight = 2;            
            setVisibleWeight(weightSpriteGreen);
            return;
        }

        if (currentWeight >= 60 && currentWeight < 70)
        {
            visibleWeight = 2;
            setVisibleWeight(weightSpriteBlue);
            return;
        }

        if (currentWeight >= 70 && currentWeight < 80)
        {
            visibleWeight = 2;
            setVisibleWeight(weightSpriteRed);
            return;
        }

        if (currentWeight >= 80 && currentWeight < 100)
        {
            visibleWeight = 3;
            setVisibleWeight(weightSpriteGreen);
            return;
        }

        if (currentWeight >= 100 && currentWeight < 120)
        {
            visibleWeight = 3;
            setVisibleWeight(weightSpriteBlue);
            return;
        }

        if (currentWeight >= 120 && currentWeight < 140)
        {
            visibleWeight = 3;
            setVisibleWeight(weightSpriteRed);
            return;
        }

        if (currentWeight >= 140 && currentWeight < 160)
        {
            visibleWeight = 4;
            setVisibleWeight(weightSpriteGreen);
            return;
        }

        if (currentWeight >= 160 && currentWeight < 180)
        {
            visibleWeight = 4;
            setVisibleWeight(weightSpriteBlue);
            return;
        }

        if (currentWeight >= 180 && currentWeight < 200)
        {
            visibleWeight = 4;
            setVisibleWeight(weightSpriteRed);
            return;
        }

        if (currentWeight >= 200 && currentWeight < 240)
        {
            visibleWeight = 5;
            setVisibleWeight(weightSpriteGreen);
            return;
        }

        if (currentWeight >= 240 && currentWeight < 280)
        {
            visibleWeight = 5;
            setVisibleWeight(weightSpriteBlue);
            return;
        }

        if (currentWeight >= 280 && currentWeight < 320)
        {
            visibleWeight = 5;
            setVisibleWeight(weightSpriteRed);
            return;
        }

        if (currentWeight >= 320 && currentWeight < 360)
        {
            visibleWeight = 6;
            setVisibleWeight(weightSpriteGreen);
            return;
        }

        if (currentWeight >= 360 && currentWeight < 400)
        {
            visibleWeight = 6;
            setVisibleWeight(weightSpriteBlue);
            return;
        }

        if (currentWeight >= 400 && currentWeight < 440)
        {
            visibleWeight = 6;
            setVisibleWeight(weightSpriteRed);
            return;
        }

        // This band is 60 wide, while its neighbours are 40 wide, so 440 to 499 all show seven
        // green-topped plates.
        if (currentWeight >= 440 && currentWeight < 500)
        {
            visibleWeight = 7;
            setVisibleWeight(weightSpriteGreen);
            return;
        }

        if (currentWeight >= 500 && currentWeight < 540)
        {
            visibleWeight = 7;
            setVisibleWeight(weightSpriteBlue);
            return;
        }

        if (currentWeight >= 540 && currentWeight < 580)
        {
            visibleWeight = 7;
            setVisibleWeight(weightSpriteRed);
            return;
        }

        if (currentWeight >= 580 && currentWeight < 620)
        {
            visibleWeight = 8;
            setVisibleWeight(weightSpriteGreen);
            return;
        }

        if (currentWeight >= 620 && currentWeight < 660)
        {
            visibleWeight = 8;
            setVisibleWeight(weightSpriteBlue);
            return;
        }
        if (currentWeight >= 660 && currentWeight < 700)
        {
            visibleWeight = 8;
            setVisibleWeight(weightSpriteRed);
            return;
        }

        if (currentWeight >= 700 && currentWeight < 740)
        {
            visibleWeight = 9;
            setVisibleWeight(weightSpriteGreen);
            return;
        }

        if (currentWeight >= 740 && currentWeight < 780)
        {
            visibleWeight = 9;
            setVisibleWeight(weightSpriteBlue);
            return;
        }

        if (currentWeight >= 780 && currentWeight < 820)
        {
            visibleWeight = 9;
            setVisibleWeight(weightSpriteRed);
            return;
        }

        if (currentWeight >= 820 && currentWeight < 860)
        {
            visibleWeight = 10;
            setVisibleWeight(weightSpriteGreen);
            return;
        }

        if (currentWeight >= 860 && currentWeight < 900)
        {
            visibleWeight = 10;
            setVisibleWeight(weightSpriteBlue);
            return;
        }

        // Every weight of 900 or more is capped at ten plates with a red top.
        if (currentWeight >= 900)
        {
            visibleWeight = 10;
            setVisibleWeight(weightSpriteRed);
            return;
        }


    }

    /// <summary>
    /// Shows plateIndex plates on the first pair only; plateIndex has to fall between 1 and 12,
    /// which holds for weights above 30 and below 290, since outside that range GetChild gets an
    /// index out of range.
    /// </summary>
    public void checkWeightNew(float currentWeight)
    {
        
        // For 95 kg: checkPlate = 2, plateIndex = 3, check = 95 - 50 - 40 = 5.
        int plateIndex = (((int)(currentWeight - 50) / 20))+1;

        // Number of full 20-unit steps above 50; the cast truncates toward zero, so 40 gives
        // (int)(-10) / 20 = 0.
        int checkPlate = ((int)(currentWeight - 50) / 20);

        // Remainder of (weight - 50) after the whole steps, fractional part included; 105 gives
        // 105 - 50 - 40 = 15, which takes the blue branch.
        float check = currentWeight - 50 - checkPlate * 20;

        // A remainder under 5, such as the 2 from 92, leaves _plateSprite unchanged from the
        // previous call.
        if (check < 5)
        {
        }
        else if(check >= 5 && check < 10)
        {
            _plateSprite = weightSpriteGreen;
        }
        else
        {
            _plateSprite = weightSpriteBlue;
        }

        // changing sprite of plate
        weightLeft.transform.GetChild(plateIndex - 1).GetComponent<SpriteRenderer>().sprite = _plateSprite;
        weightRight.transform.GetChild(plateIndex - 1).GetComponent<SpriteRenderer>().sprite = _plateSprite;

        // Hides every child from the new top plate's index up to 11, so plates left from a heavier
        // earlier weight disappear.
        for (int i = plateIndex; i < 12; i++)
        {
            weightLeft.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
            weightRight.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;            
        }

            // The show loop runs after the hide loop, so children 0 to plateIndex - 1 end up
            // visible whatever state they had before.
            for (int i = 0; i < plateIndex; i++)
        {
            weightLeft.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = true;
            weightRight.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = true;
        }

        // The plates below the top one turn red.
        for (int i = 0; i < plateIndex-1; i++)
        {
            weightLeft.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = weightSpriteRed;
            weightRight.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = weightSpriteRed;
        }
    }

    /// <summary>
    /// The top plate gets the given sprite; children 1 to visibleWeight - 2 turn red, child 0 keeps
    /// its sprite, and odd-indexed children get a grey tint. Nothing here sets the colour back, so
    /// a tint stays after the count drops. For example, visibleWeight 4 shows children 0 to 3,
    /// turns 1 and 2 red, and tints 1 and 3 grey.
    /// </summary>
    public void setVisibleWeight(Sprite weightSprite)
    {
        if (CompetitionControllerWeightlifting.Instance.uiController.GetIsCurrentPlayer2())
        {
            weightLeft2.transform.GetChild(visibleWeight - 1).GetComponent<SpriteRenderer>().sprite = weightSprite;
            weightRight2.transform.GetChild(visibleWeight - 1).GetComponent<SpriteRenderer>().sprite = weightSprite;
            // An even plate count puts the top plate at an odd index, which gets the same grey
            // tint as the odd plates below it.
            if (visibleWeight >= 2 && (visibleWeight-1) % 2 != 0)
            {
                weightLeft2.transform.GetChild(visibleWeight - 1).GetComponent<SpriteRenderer>().color = new Color32(195, 195, 195, 255);
                weightRight2.transform.GetChild(visibleWeight - 1).GetComponent<SpriteRenderer>().color = new Color32(195, 195, 195, 255);              
            }
            for (int i = visibleWeight; i < 12; i++)
            {
                weightLeft2.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
                weightRight2.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
            }

            for (int i = 0; i < visibleWeight; i++)
            {
                weightLeft2.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = true;
                weightRight2.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = true;
                // Starting at i = 2 means child i - 1 runs from 1 up to visibleWeight - 2, so
                // neither child 0 nor the top plate is turned red.
                if (i > 1)
                {
                    if (i % 2 == 0)
                    {
                        weightLeft2.transform.GetChild(i - 1).GetComponent<SpriteRenderer>().sprite = weightSpriteRed;
                        weightRight2.transform.GetChild(i - 1).GetComponent<SpriteRenderer>().sprite = weightSpriteRed;
                        weightLeft2.transform.GetChild(i - 1).GetComponent<SpriteRenderer>().color = new Color32(195, 195, 195, 255);
                        weightRight2.transform.GetChild(i - 1).GetComponent<SpriteRenderer>().color = new Color32(195, 195, 195, 255);
                    }
                    else
                    {
                        weightLeft2.transform.GetChild(i - 1).GetComponent<SpriteRenderer>().sprite = weightSpriteRed;
                        weightRight2.transform.GetChild(i - 1).GetComponent<SpriteRenderer>().sprite = weightSpriteRed;
                    }
                }
            }
        }
        else
        {
            // Player 1's pair; the same steps as above give the same sprites and tints.
            weightLeft.transform.GetChild(visibleWeight - 1).GetComponent<SpriteRenderer>().sprite = weightSprite;
            weightRight.transform.GetChild(visibleWeight - 1).GetComponent<SpriteRenderer>().sprite = weightSprite;
            if (visibleWeight >= 2 && (visibleWeight - 1) % 2 != 0)
            {
                weightLeft.transform.GetChild(visibleWeight - 1).GetComponent<SpriteRenderer>().color = new Color32(195, 195, 195, 255);
                weightRight.transform.GetChild(visibleWeight - 1).GetComponent<SpriteRenderer>().color = new Color32(195, 195, 195, 255);
            }
            for (int i = visibleWeight; i < 12; i++)
            {
                weightLeft.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
                weightRight.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
            }

            for (int i = 0; i < visibleWeight; i++)
            {
                weightLeft.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = true;
                weightRight.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = true;
                if (i > 1)
                {
                    weightLeft.transform.GetChild(i -1).GetComponent<SpriteRenderer>().sprite = weightSpriteRed;
                    weightRight.transform.GetChild(i - 1).GetComponent<SpriteRenderer>().sprite = weightSpriteRed;
                    weightLeft.transform.GetChild(i - 1).GetComponent<SpriteRenderer>().sprite = weightSpriteRed;
                    weightRight.transform.GetChild(i - 1).GetComponent<SpriteRenderer>().sprite = weightSpriteRed;
                    if (i % 2 == 0)
                    {
                        weightLeft.transform.GetChild(i - 1).GetComponent<SpriteRenderer>().color = new Color32(195, 195, 195, 255);
                        weightRight.transform.GetChild(i - 1).GetComponent<SpriteRenderer>().color = new Color32(195, 195, 195, 255);                        
                    }
                }
            }
        }
    }
}
