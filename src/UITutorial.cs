/*
 * Tutorial panel for one discipline. Open fills the title and info text from the discipline's
 * data, hides the per-discipline illustrations and shows the matching one. It also lays out the
 * background for either a close-only mode or a play-after-close mode. In play mode the Play button
 * loads the discipline scene through the select-discipline panel, while Close only hides this
 * object.
 */
using UnityEngine;
using TMPro;

public class UITutorial : MonoBehaviour {
    public UIPanelSelectDiscipline uiSelectDiscipline;
    public TextMeshProUGUI titleText;
    public TextMeshProUGUI infoText;
    public GameObject tutSprint;
    public GameObject tutWeightlifting;
    public GameObject tutJavelin;
    public GameObject tutSwimming;
    public GameObject tutHurdles;
    public GameObject tutLongJump;
    public GameObject tutMiddleDistanceRunning;
    public GameObject tutRowing;
    public GameObject tutPoleVault;
    public GameObject play;
    public RectTransform bgRect;
    public Vector2 posPlay;
    public Vector2 posClose;

    private bool playAfterClose;

    /// <summary>
    /// The Play button and the background position depend only on the flag passed here, so each
    /// call replaces the previous layout.
    /// </summary>
    public void Open(Discipline disc, bool playAfterClose) {
        this.playAfterClose = playAfterClose;
        SetPlayAfterClose();
        gameObject.SetActive(true);
        DisciplineScriptable script = ResourcesHolder.Instance.GetDisciplineData(disc);
        titleText.text = script.DisciplineName;
        infoText.text = script.DisciplineInfo;

        // Hiding first keeps an earlier discipline's illustration from staying visible when the
        // panel is reopened for another discipline.
        HideAllTutorials();
        ShowTutorial(disc);
    }

    /// <summary>
    /// posPlay and posClose are anchored positions set in the inspector, one for each layout.
    /// </summary>
    private void SetPlayAfterClose() {
        if (playAfterClose) {
            play.SetActive(true);
            bgRect.anchoredPosition = posPlay;
        }
        else {
            play.SetActive(false);
            bgRect.anchoredPosition = posClose;
        }
    }

    private void HideAllTutorials() {
        tutSprint.SetActive(false);
        tutWeightlifting.SetActive(false);
        tutJavelin.SetActive(false);
        tutSwimming.SetActive(false);
        tutHurdles.SetActive(false);
        tutLongJump.SetActive(false);
        tutMiddleDistanceRunning.SetActive(false);
        tutRowing.SetActive(false);
    }

    /// <summary>
    /// Turns on exactly one illustration for each known discipline. An unrecognized value logs an
    /// error and leaves on none of the illustrations that HideAllTutorials switched off.
    /// </summary>
    private void ShowTutorial(Discipline disc) {
        switch (disc) {
            case Discipline.Sprint:
                tutSprint.SetActive(true);
                break;
            case Discipline.Weightlifting:
                tutWeightlifting.SetActive(true);
                break;
            case Discipline.Javelin:
                tutJavelin.SetActive(true);
                break;
            case Discipline.Swimming:
                tutSwimming.SetActive(true);
                break;
            case Discipline.Hurdles:
                tutHurdles.SetActive(true);
                break;
            case Discipline.LongJump:
                tutLongJump.SetActive(true);
                break;
            case Discipline.MiddleDistanceRunning:
                tutMiddleDistanceRunning.SetActive(true);
                break;
            case Discipline.Rowing:
                tutRowing.SetActive(true);
                break;
            case Discipline.PoleVault:
                tutLongJump.SetActive(true);
                break;
            default:
                Debug.LogError("INCORRECT DISCIPLINE");
                break;
        }
    }

    public void ButtonClose() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Only reachable in play mode, since SetPlayAfterClose hides this button otherwise.
    /// </summary>
    public void ButtonPlay() {
        uiSelectDiscipline.LoadDisciplineScene();
    }
}
