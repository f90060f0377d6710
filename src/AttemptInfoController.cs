/*
 * Fills the attempt header for the current discipline: the icon and name from its discipline data,
 * an attempt counter that appears only in technical track competitions, medals colored up to the
 * stored mastery level, and a background tinted for the player whose turn it is. SetUI runs once
 * on Start and can be called again to refresh. It reads shared state from GameState, ResultHolder,
 * Prefs and the track competition singleton, so those must be ready before it runs.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AttemptInfoController : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI disciplineNameText;
    [SerializeField]
    private Image disciplineIcon;
    [SerializeField]
    private TextMeshProUGUI attemptText;
    [SerializeField]
    private List<Image> Medals;
    [SerializeField]
    private Material GrayScaleMaterial;
    [SerializeField]
    private GameObject attemptGroup;

    [SerializeField]
    private Image backgroundTop;
    [SerializeField]
    private Image backgroundMid;
    [SerializeField]
    private Image backgroundBottom;

    [SerializeField]
    private Color backgroundColorP1;
    [SerializeField]
    private Color backgroundColorP1Alpha;

    [SerializeField]
    private Color backgroundColorP2;
    [SerializeField]
    private Color backgroundColorP2Alpha;


    // Start is called before the first frame update
    void Start()
    {
        SetUI();
    }

    public void SetUI()
    {
        disciplineIcon.sprite = ResourcesHolder.Instance.GetDisciplineData(GameState.CurrentDiscipline).DisciplineLogo;
        disciplineNameText.text = ResourcesHolder.Instance.GetDisciplineData(GameState.CurrentDiscipline).DisciplineName;
        // The null check lets this panel work in scenes that have no track competition controller;
        // there the attempt group is simply hidden.
        if (CompetitionControllerTrack.Instance != null && CompetitionControllerTrack.Instance.isTechnical)
        {
            attemptText.text = "ATTEMPT "+ ResultHolder.Instance.CurrentAttempt;
            attemptGroup.SetActive(true);
        } else {
            attemptGroup.SetActive(false);
        }

        // Mastery level is used as a count of medals from index 0, so Medals must hold at least
        // that many entries; clearing the material removes the gray-scale look, so a level of 2
        // colors Medals[0] and Medals[1].
        for (int i = 0; i < Prefs.GetMasteryLevel(GameState.CurrentDiscipline); i++) {
            Medals[i].material = null;
        }


        SetColor();
    }

    private void SetColor()
    {
        // Top and bottom take the solid player color, while the middle strip takes that player's
        // alpha variant.
        if (ResultHolder.Instance.P1Turn)
        {
            backgroundTop.color = backgroundColorP1;
            backgroundBottom.color = backgroundColorP1;
            backgroundMid.color = backgroundColorP1Alpha;
        }
        else
        {
            backgroundTop.color = backgroundColorP2;
            backgroundBottom.color = backgroundColorP2;
            backgroundMid.color = backgroundColorP2Alpha;
        }

    }
}
