/*
 * Runs the game-over screen. After SetData supplies the result and discipline data, callers show
 * the panel and fill in best score, results and discipline name. ShowBonuses then walks the player
 * through reward cards one at a time: an earned mastery card first, then one card per active
 * bonus. Collecting a card launches flying icons and shows the next card, and once none are left
 * the end buttons and an interstitial follow after 1.6 s. Each flying experience icon adds one
 * point on arrival, so a bonus worth N sends N icons. The Home and Retry buttons first give the
 * rating prompt a chance to take over.
 */
using UnityEngine;
using TMPro;
using MovementEffects;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIGameOver : MonoBehaviour
{
    public Animator panelGameOverAnim;
    public GameObject panelBonuses;
    public GameObject bonusPrefab;

    public GameObject expFlyingPrefab;
    public Transform expFlyingStart;
    public Transform expFlyingTarget;
    public Transform expAdRewardFlyingStart;

    public GameObject medalFlyingPrefab;
    public Transform medalFlyingStart;
    public Transform[] medalFlyingTargets;

    public UIRate uiRate;
    public UILevelUp uiLevelUp;
    public UIMastery masteryGainedInfo;

    [Header("Discipline Info")]
    public TextMeshProUGUI discNameText;
    public Image discLogo;
    public Image[] medals;
    public Material medalOverlayGray;
    public Image backgroundTop;
    public Image backgroundMid;
    public Color backgroundColorP1;
    public Color backgroundColorP1Alpha;
    public Color backgroundColorP2;
    public Color backgroundColorP2Alpha;

    [Header("Results - tech")]
    public GameObject resultsTech;
    public UIResultsController uiResults;

    [Header("Results - non tech")]
    public GameObject resultsNoTech;
    public TextMeshProUGUI resultsP1ScoreText;
    public TextMeshProUGUI resultsP2ScoreText;
    public TextMeshProUGUI resultsP1PositionText;
    public TextMeshProUGUI resultsP2PositionText;
    public Image resultsP1Flag;
    public Image resultsP2Flag;
    public GameObject resultsP1Panel;
    public GameObject resultsP2Panel;

    [Header("Results - best")]
    public TextMeshProUGUI bestText;
    public GameObject bestPanel;

    /// <summary>
    /// Set by SetData and read by nearly every other method, so SetData must come first.
    /// </summary>
    GameOverData data;
    DisciplineScriptable discData;

    float scoreP1;
    float scoreP2;

    List<UIBonus> bonusesToPickup;

    #region Setup UI

    public void SetData(GameOverData data)
    {
        this.data = data;
        this.discData = ResourcesHolder.Instance.GetDisciplineData(this.data.Disc);
    }

    public void ShowGameOver()
    {
        panelGameOverAnim.gameObject.SetActive(true);
    }

    public void SetCorrectResults()
    {
        // Each player's score is the first result in the entry at that player's finishing
        // position.
        scoreP1 = data.CharactersResultDataSet[data.Player1Position].Results[0];
        scoreP2 = data.CharactersResultDataSet[data.Player2Position].Results[0];

        SetBest();

        if (discData.isTechnical)
        {
            SetResultsTech();
        }
        else
        {
            SetResultsNoTech();
        }
    }

    void SetBest()
    {
        bestText.text = Prefs.GetBest(discData.Discipline).ToString(discData.scoreFormat) + discData.scoreSufix;

        bestPanel.SetActive(true);
    }

    void SetResultsTech()
    {
        resultsNoTech.SetActive(false);
        resultsTech.SetActive(true);

        uiResults.SetResults(true);
    }

    void SetResultsNoTech()
    {
        resultsNoTech.SetActive(true);
        resultsTech.SetActive(false);

        // A score of exactly 999 is shown as the text "FALSE" instead of a number.
        resultsP1ScoreText.text = scoreP1 == 999f ? "FALSE" : scoreP1.ToString(discData.scoreFormat) + discData.scoreSufix;

        if (!GameState.Is2PlayerGame)
        {
            resultsP2Panel.SetActive(false);
            resultsP1Panel.SetActive(true);

            resultsP1Flag.sprite = ResourcesHolder.Instance.GetFlagForCountry((Country)Prefs.GetInt("Country"));

            // Positions 0 to 3 become 1st to 4th; any other value leaves the previous text in
            // place.
            switch (data.Player1Position)
            {
                case 0: resultsP1PositionText.text = "1st"; break;
                case 1: resultsP1PositionText.text = "2nd"; break;
                case 2: resultsP1PositionText.text = "3rd"; break;
                case 3: resultsP1PositionText.text = "4th"; break;
            }
        }
        else
        {
            resultsP1Panel.SetActive(true);
            resultsP2Panel.SetActive(true);

            resultsP2ScoreText.text = scoreP2 == 999f ? "FALSE" : scoreP2.ToString(discData.scoreFormat) + discData.scoreSufix;

            // A lower position is a better finish, so the winner's panel is moved first among its
            // siblings.
            if (data.Player1Position < data.Player2Position)
            {
                resultsP1Panel.transform.SetAsFirstSibling();
                resultsP1PositionText.text = "1st";
                resultsP2PositionText.text = "2nd";
            }
            else
            {
                resultsP1Panel.transform.SetAsLastSibling();
                resultsP1PositionText.text = "2nd";
                resultsP2PositionText.text = "1st";
            }

            resultsP1Flag.sprite = ResourcesHolder.Instance.GetFlagForCountry((Country)Prefs.GetInt("Country"));
            // Each player's flag comes from a separate saved country setting.
            resultsP2Flag.sprite = ResourcesHolder.Instance.GetFlagForCountry((Country)Prefs.GetInt("Country_2"));
        }
    }

    public void SetDisciplineGroup()
    {
        discNameText.gameObject.SetActive(true);
        discNameText.text = discData.DisciplineName;

        discLogo.gameObject.SetActive(true);
        discLogo.sprite = discData.DisciplineLogo;
    }

    public void ShowBonuses()
    {
        Debug.Log("ShowBonuses()");

        panelBonuses.SetActive(true);

        var bonusController = BonusController.Instance;

        var bonuses = bonusController.GetActiveBonuses();
        bonusesToPickup = new List<UIBonus>();

        for (int i = 0; i < bonuses.Count; i++)
        {
            var bonusObject = Instantiate(bonusPrefab);
            bonusObject.transform.SetParent(panelBonuses.transform);
            bonusObject.transform.localScale = Vector3.one;
            bonusObject.transform.localPosition = Vector3.zero;

            bonusObject.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;

            var uiBonus = bonusObject.GetComponent<UIBonus>();

            var bonusData = bonusController.GetBonusData(bonuses[i]);

            var mastery = Prefs.GetMasteryLevel(data.Disc);
            // When the flag is set, the saved level is taken down by one, the same adjustment
            // SetMasteryMedals makes. A saved level of 3 then reads masteryExperience[2].
            if (data.masteryReached)
            {
                mastery--;
            }
            int expAmount = bonusData.masteryExperience[mastery];

            uiBonus.bonusText.text = string.Format(bonusData.text, expAmount, discData.DisciplineName);

            // Each listener captures its own expAmount. CollectBonus still acts on the front card,
            // which is the only one shown.
            uiBonus.button.onClick.AddListener(() => { CollectBonus(expAmount); });
            uiBonus.Hide();

            bonusesToPickup.Add(uiBonus);
        }

        masteryGainedInfo.button.onClick.AddListener(() => { CollectMastery(); });
        // Must run after the loop: ShowNextBonus clears masteryReached, which the loop reads.
        ShowNextBonus();
    }

    void ShowNextBonus()
    {
        // The flag is cleared as soon as the card shows. The next call then moves on to bonus
        // cards, and SpawnMedalFlying later sees false.
        if (data.masteryReached)
        {
            masteryGainedInfo.gameObject.SetActive(true);
            masteryGainedInfo.Show();

            data.masteryReached = false;
        }
        else if (bonusesToPickup.Count > 0)
        {
            bonusesToPickup[0].Show();
        }
        else
        {
            // Cancelling first keeps only one DelayedShowButtons pending.
            CancelInvoke(nameof(DelayedShowButtons));
            Invoke(nameof(DelayedShowButtons), 1.6f);

            Invoke(nameof(DelayedInterstitial), 1.6f);
        }
    }

    #endregion

    #region Add Exp

    void DelayedShowButtons()
    {
        panelGameOverAnim.SetTrigger("ShowButtons");
    }

    void DelayedInterstitial()
    {
        var interstitial = GameOver.Instance.InitTheAdsGuy();
        AdsController.Instance.HandleInterstitials(interstitial);
    }
    
    void CollectMastery()
    {
        Timing.RunCoroutine(SpawnMedalFlying());

        masteryGainedInfo.Collect();
        AudioController.Instance.PlayBonusMedal();

        ShowNextBonus();
    }

    void CollectBonus(int expAmount)
    {
        // Ignores clicks once the queue is empty.
        if (bonusesToPickup.Count == 0)
        {
            return;
        }

        Timing.RunCoroutine(SpawnExpFlying(expAmount, false));

        bonusesToPickup[0].Collect();
        // Drops the front card from the queue; its experience flight is already running.
        bonusesToPickup.Remove(bonusesToPickup[0]);

        AudioController.Instance.PlayBonusExp();

        ShowNextBonus();
    }

    IEnumerator<float> SpawnMedalFlying()
    {
        var medalFlying = Instantiate(medalFlyingPrefab).GetComponent<UIFlyingItem>();
        medalFlying.transform.SetParent(panelBonuses.transform);
        medalFlying.transform.localPosition = Vector3.zero;
        medalFlying.transform.localScale = Vector3.one;

        // The target slot is chosen by the saved mastery level, so medalFlyingTargets needs an
        // entry at that index. The same level decides trophy or medal inside Fly.
        medalFlying.Fly(medalFlyingStart.position, medalFlyingTargets[Prefs.GetMasteryLevel(data.Disc)].position, true, Prefs.GetMasteryLevel(data.Disc));

        // One second matches UIFlyingItem's flight time, so the medal slot changes as the icon
        // lands.
        yield return Timing.WaitForSeconds(1f);

        // masteryReached was cleared in ShowNextBonus, so this lights every earned medal,
        // including the new one.
        SetMasteryMedals(data.masteryReached);
    }

    void Update()
    {
        // Pressing the Pause key sends one flying experience icon, which adds one point when it
        // lands.
        if (Input.GetKeyDown(KeyCode.Pause))
        {
            Timing.RunCoroutine(SpawnExpFlying(1, false));
        }
    }

    IEnumerator<float> SpawnExpFlying(int amount, bool isAdReward)
    {
        for (int i = 0; i < amount; i++)
        {
            var exp = Instantiate(expFlyingPrefab).GetComponent<UIFlyingItem>();
            exp.transform.SetParent(panelBonuses.transform);
            exp.transform.localPosition = Vector3.zero;
            exp.transform.localScale = Vector3.one;

            Vector3 from;
            if (isAdReward)
            {
                // Start and end points get small random offsets so the icons do not all follow one
                // path.
                from = expAdRewardFlyingStart.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.05f, 0.05f), 0);
            }
            else
            {
                from = expFlyingStart.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.05f, 0.05f), 0);
            }

            exp.Fly(from, expFlyingTarget.position + new Vector3(Random.Range(-0.25f, 0.25f), Random.Range(-0.05f, 0.05f), 0));

            if (!isAdReward)
            {
                // Bonus icons leave 0.05 to 0.15 s apart, so 10 icons take about 0.5 to 1.5 s to
                // launch; ad rewards use the shorter 0.03 to 0.075 s gap.
                yield return Timing.WaitForSeconds(Random.Range(0.05f, 0.15f));
            }
            else
            {
                yield return Timing.WaitForSeconds(Random.Range(0.03f, 0.075f));
            }
        }

        if (isAdReward)
        {
            // AdGuyRewardExp hid the buttons; they come back 0.8 s after the last icon is
            // launched.
            CancelInvoke(nameof(DelayedShowButtons));
            Invoke(nameof(DelayedShowButtons), 0.8f);
        }
    }

    public void SetMasteryMedals(bool willBeAdding = false)
    {
        var level = Prefs.GetMasteryLevel(data.Disc);
        if (willBeAdding)
        {
            // When a medal is about to be added, one fewer is lit, clamped to 0..5; a saved level
            // of 3 lights 2.
            level = Mathf.Clamp(level - 1, 0, 5);
        }

        for (int i = 0; i < medals.Length; i++)
        {
            // Every medal is grayed first, then the first level entries get a null material, which
            // returns them to the default look.
            medals[i].material = medalOverlayGray;
        }

        for (int i = 0; i < level; i++)
        {
            medals[i].material = null;
        }
    }

    public void AdGuyRewardExp(int amount)
    {
        Timing.RunCoroutine(SpawnExpFlying(amount, true));
        AudioController.Instance.PlayBonusExp();
        
        panelGameOverAnim.SetTrigger("HideButtons");
    }

    #endregion

    #region Buttons

    public void ButtonHome()
    {
        // A true result means the rating prompt has taken over, so no navigation happens here.
        var willShowRate = CheckForRate(true);

        if (willShowRate) return;

        GameState.SkipTapToStart = true;
        SceneManager.LoadScene(SceneIndexes.MAIN_MENU);
        AudioController.Instance.PlayMusicMainMenu();
    }

    public void ButtonRetry()
    {
        var willShowRate = CheckForRate(false);

        if (willShowRate) return;

        if (discData.isTechnical)
        {
            ResultHolder.Instance.ResetTechnicalCompetition(discData.Discipline);
        }

        // The discipline scene is loaded in single mode, replacing everything, and the UI scene is
        // then added on top. In the reverse order the single-mode load would unload the UI scene.
        SceneManager.LoadScene(discData.sceneNumber);
        SceneManager.LoadSceneAsync(SceneIndexes.UI_SCENE, LoadSceneMode.Additive);
        AudioController.Instance.SetMusicVolumeSmooth(0f, 1f);
    }

    public void ButtonLeaderboard()
    {
        SocialController.Instance.ShowLeaderboard(data.Disc);
    }

    public void ButtonShare()
    {
        // Shares only player 1's score, formatted without the suffix.
        Share.instance.ShareScore(scoreP1.ToString(discData.scoreFormat), data.Disc);
    }

    public void ButtonRemoveAds()
    {
        IAPController.Instance.BuyRemoveAds();
    }

    #endregion

    #region Rate

    private bool CheckForRate(bool goHome)
    {
        // Once "Rated" is set the counter no longer moves.
        if (!Prefs.GetBool("Rated"))
        {
            Prefs.AddInt("GamesToRate", 1);
            // The counter rises on each Home or Retry press. On the 14th it resets to 0 and the
            // prompt shows, so the next prompt comes 14 presses later.
            if (Prefs.GetInt("GamesToRate") >= 14)
            {
                Prefs.SetInt("GamesToRate", 0);
                ShowRate(goHome);
                return true;
            }
        }

        return false;
    }

    private void ShowRate(bool goHome)
    {
        uiRate.Show(goHome);
    }

    #endregion

    public void ShowLevelUp(bool wasUnlocked)
    {
        uiLevelUp.gameObject.SetActive(true);
        uiLevelUp.Init(wasUnlocked);
    }
}
