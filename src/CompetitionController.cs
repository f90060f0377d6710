/*
 * Runs a single timed sprint. A countdown coroutine shows the starter commands one second apart,
 * and then Update adds to the run time while CanRun is true. Property setters push each time,
 * speed and message change straight into their TextMeshPro labels. Awake registers the singleton
 * and restores the best time, reaction and run record from a JSON file in persistent data, falling
 * back to default mode when that fails. Save writes the same three values back to that file.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using System;
using System.Collections.Generic;
using System.IO;
using MovementEffects;

public class CompetitionController : MonoBehaviour
{
    private static CompetitionController instance;
    #region Vars
    private float winnerTime = float.MaxValue;
    private float bestTime = float.MaxValue;

    #region Timers
    private float runTime;
    private float playerSpeed;
    #endregion

    [SerializeField]
    private string[] starterCommands;

    #region UI Test elements
    [SerializeField]
    private TextMeshProUGUI commandText;
    [SerializeField]
    private TextMeshProUGUI timerText;
    [SerializeField]
    private TextMeshProUGUI speedometerText;
    [SerializeField]
    private TextMeshProUGUI bestTimeText;
    #endregion

    [HideInInspector]
    public float reaction;
    [HideInInspector]
    public bool runDefault;

    [HideInInspector]
    public List<float> runRecord = new List<float>();
    #endregion

    #region Getters and Setters
    public static CompetitionController Instance
    {
        get
        {
            if (instance == null)
            {
                // Adding the component runs its Awake, which assigns instance, so the new object
                // is what gets returned.
                GameObject go = new GameObject("CompetitionManager");
                go.AddComponent<CompetitionController>();
            }
            return instance;
        }
    }
    public bool CanRun
    {
        get; set;
    }

    /// <summary>
    /// Only lower values are stored. Since the field starts at float.MaxValue, the first finite
    /// time is accepted and each later one must beat it: 10.5 then 10.7 keeps 10.5 and shows no
    /// message.
    /// </summary>
    public float WinnerTime
    {
        get
        { return winnerTime; }
        set
        {
            if (value < winnerTime)
            {
                winnerTime = value;
                CommandText = "Nice!\nYour Result: " + winnerTime.ToString("N3") + "s";
            }
        }
    }
    public float RunTime
    {
        get
        { return runTime; }
        set
        {
            runTime = value;
            timerText.SetText(runTime.ToString("N3") + "s");
        }
    }
    public float PlayerSpeed
    {
        get
        { return playerSpeed; }
        set
        {
            playerSpeed = value;
            speedometerText.SetText(playerSpeed.ToString("N1") + "km/h");
        }
    }
    public float BestTime
    {
        get
        { return bestTime; }
        set
        {
            bestTime = value;
            bestTimeText.SetText(bestTime.ToString("N3") + "s");

        }
    }
    /// <summary>
    /// Write-only. Turning the object off and on makes it visible again after WaitForRun has hidden
    /// it, before the new text is set and the Pop trigger fires.
    /// </summary>
    public string CommandText
    {
        set
        {
            commandText.gameObject.SetActive(false);
            commandText.gameObject.SetActive(true);
            commandText.SetText(value);
            commandText.transform.GetComponent<Animator>().SetTrigger("Pop");
        }
    }
    #endregion

    #region Methods

    #region Awake, Start, Update
    private void Awake()
    {
        instance = this;
        // instance was set on the previous line, so Instance returns this object rather than
        // creating another. Load writes straight into this object's reaction and runRecord through
        // the ref parameters.
        if (!Instance.Load(ref reaction, ref runRecord))
        {
            runDefault = true;
        }
    }
    private void Start()
    {
        CanRun = false;
        if (runDefault)
        {
            bestTimeText.SetText("Nan");
        }
        StartCounting();
    }

    private void Update() 
    {
        if (CanRun)
        {
            // Going through the RunTime property rewrites the timer label every frame.
            RunTime += Time.deltaTime;
        }
    }
    #endregion

    #region Commands
    public void StartCounting()
    {
        Timing.RunCoroutine(WaitForRun());
    }
    private IEnumerator<float> WaitForRun()
    {
        // There are four one-second waits. After each of the first three a starter command is
        // shown, so starterCommands needs at least three entries. After the fourth the label is
        // hidden, and running starts about four seconds after StartCounting.
        for (int i = 0; i < 4; i++)
        {
            yield return Timing.WaitForSeconds(1f);

            if (i < 3)
            {
                CommandText = starterCommands[i];
            }
            else
            {
                commandText.gameObject.SetActive(false);
            }
        }

        CanRun = true;
    }
    #endregion

    public void Save(float reaction, List<float> runRecord)
    {
        RunData data = new RunData();
        // The best time comes from this object's bestTime field, while reaction and runRecord come
        // from the arguments.
        data.bestTime = bestTime;
        data.reaction = reaction;
        data.runRecord = runRecord;
        File.WriteAllText(Application.persistentDataPath + "/recordedRun.dat", JsonUtility.ToJson(data));
    }
    public bool Load(ref float reaction, ref List<float> runRecord)
    {
        if (File.Exists(Application.persistentDataPath + "/recordedRun.dat"))
        {
            RunData data;
            try
            {
                // Malformed JSON makes FromJson throw ArgumentException, which is reported as a
                // failed load.
                data = JsonUtility.FromJson<RunData>(File.ReadAllText(Application.persistentDataPath + "/recordedRun.dat"));
            }
            catch (ArgumentException)
            {
                return false;
            }
            if (data == null)
            {
                return false;
            }

            // Going through the BestTime property also updates the best-time label.
            BestTime = data.bestTime;
            reaction = data.reaction;
            runRecord = data.runRecord;

            return true;
        }
        else
        {
            return false;
        }
    }
    public void ReloadLevel()
    {
        SceneManager.LoadScene(1);
    }
    #endregion
}
