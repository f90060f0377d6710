/*
 * Fills the results table from ResultHolder's competition data, one row per competitor with a
 * title, a flag and a cell per attempt. It then marks the players' rows and reveals the rows one
 * by one, 0.25 s apart, in a coroutine. ResetResults hides the rows and resets their backgrounds
 * so the table can be shown again.
 */
using System.Collections.Generic;
using UnityEngine;
using MovementEffects;

public class UIResultsController : MonoBehaviour
{
    [SerializeField]
    private List<UIResultData> resultsPrefabsData;

    [SerializeField] private Sprite p1Background;
    [SerializeField] private Sprite p2Background;
    [SerializeField] private Sprite normalBackground;

    Color p1Color = new Color(0f, 0.54f, 0.86f);
    Color p2Color = new Color(0.98f, 0.32f, 0.09f);

    private List<CharacterResultData> results;

    public void SetResults(bool isGameOver = false)
    {

        // Kept in a field because DisplayResults reads its count after this method returns.
        results = ResultHolder.Instance.CompetitionProcessData;
        int currentAttempt = ResultHolder.Instance.CurrentAttempt;



        if (isGameOver)
        {
            // At game over every attempt column is filled, not just the attempts already taken.
            currentAttempt = ResultHolder.ATTEMPTS;
        }
        for (int i = 0; i < results.Count; i++)
        {

            // Every row starts as CPU. The player rows are relabelled below, so that must come
            // after this loop.
            resultsPrefabsData[i].Title.text = "CPU";

            for (int j = 0; j < currentAttempt; j++)
            {

                // A positive result prints as its number, -1 prints as X, and zero or any other
                // negative prints as a dash. Each data row needs at least currentAttempt results,
                // and each UI row as many cells.
                if (results[i].Results[j] > 0 )
                    resultsPrefabsData[i].Results[j].text = results[i].Results[j].ToString();
                else if (results[i].Results[j] == -1)
                    resultsPrefabsData[i].Results[j].text = "X";
                else
                    resultsPrefabsData[i].Results[j].text = "-";
            }

            resultsPrefabsData[i].Flag.sprite = ResourcesHolder.Instance.GetFlagForCountry((Country)results[i].Country);

        }

        if (!GameState.Is2PlayerGame)
        {

            resultsPrefabsData[ResultHolder.Instance.Player1Position].Title.text = "PLAYER 1";
            resultsPrefabsData[ResultHolder.Instance.Player1Position].Background.sprite = p1Background;
        }
        else
        {

             resultsPrefabsData[ResultHolder.Instance.Player1Position].Title.text = "PLAYER 1";
             resultsPrefabsData[ResultHolder.Instance.Player1Position].Background.sprite = p1Background;


            resultsPrefabsData[ResultHolder.Instance.Player2Position].Title.text = "PLAYER 2";
            resultsPrefabsData[ResultHolder.Instance.Player2Position].Background.sprite = p2Background;
            // Two-player tables show only two rows.
            for (int i = 2; i < resultsPrefabsData.Count; i++)
            {

                resultsPrefabsData[i].gameObject.SetActive(false);
            }
        }

        Timing.RunCoroutine(DisplayResults());
    }

    public void ResetResults()
    {

        Debug.Log("ResetResults");


        // Assumes there are at least four row objects.
        for (int i = 0; i < 4; i++)
        {

   
            resultsPrefabsData[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < 4; i++)
        {

            resultsPrefabsData[i].Background.sprite = normalBackground;



        }


    }

    private IEnumerator<float> DisplayResults()
    {

        int countResults = results.Count;

        // In two-player games only the first two rows are revealed, and rows 2 and 3 are hidden
        // again.
        if (GameState.Is2PlayerGame)
        {

            countResults = 2;

            resultsPrefabsData[2].gameObject.SetActive(false);
            resultsPrefabsData[3].gameObject.SetActive(false);
        }
            

        for (int i = 0; i < countResults; i++)
        {
      
            resultsPrefabsData[i].gameObject.SetActive(true);
            yield return Timing.WaitForSeconds(0.25f);
        }
    }
}
