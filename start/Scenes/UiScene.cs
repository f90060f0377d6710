using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    public static partial class Scenes
    {
        /// <summary>
        /// The UI scene, loaded on top of every competition: the game over screen with its results,
        /// bonuses, level up, mastery, rate prompt and ads guy, the pause overlay and the flag
        /// transition.
        /// </summary>
        static void BuildUiScene()
        {
            Transform canvas = Obj("UiCanvas").transform;

            FlagReloadController flag = Obj("FlagReload", canvas).AddComponent<FlagReloadController>();
            Animator("FlagReloadAnimator", flag.transform);
            Image("FlagReloadImage", flag.transform);

            BuildPause(canvas);

            GameOver gameOver = Obj("GameOver").AddComponent<GameOver>();
            gameOver.gameObject.AddComponent<BonusController>().bonusData = Assets.Bonuses;
            UIGameOver ui = Obj("UIGameOver", canvas).AddComponent<UIGameOver>();
            gameOver.uiGameOver = ui;

            GameObject panel = Obj("PanelGameOver", ui.transform, false);
            ui.panelGameOverAnim = panel.AddComponent<Animator>();
            ui.panelGameOverAnim.runtimeAnimatorController = Assets.Triggers("GameOverPanel", "Results", "ShowButtons", "HideButtons");
            Transform p = panel.transform;

            ui.discNameText = Text("DisciplineName", p);
            ui.discLogo = Image("DisciplineLogo", p);
            ui.medals = Enumerable.Range(1, 6).Select(i => Image("Medal" + i, p)).ToArray();
            ui.medalOverlayGray = Assets.Material("MedalOverlayGray");
            ui.backgroundTop = Image("BackgroundTop", p);
            ui.backgroundMid = Image("BackgroundMid", p);

            ui.resultsTech = Obj("ResultsTech", p);
            UIResultsController results = ui.resultsTech.AddComponent<UIResultsController>();
            ui.uiResults = results;
            ResultsTable(results, "ResultRow");

            ui.resultsNoTech = Obj("ResultsNoTech", p);
            ui.resultsP1Panel = Obj("ResultsP1", ui.resultsNoTech.transform);
            ui.resultsP1PositionText = Text("ResultsP1Position", ui.resultsP1Panel.transform);
            ui.resultsP1ScoreText = Text("ResultsP1Score", ui.resultsP1Panel.transform);
            ui.resultsP1Flag = Image("ResultsP1Flag", ui.resultsP1Panel.transform);
            ui.resultsP2Panel = Obj("ResultsP2", ui.resultsNoTech.transform);
            ui.resultsP2PositionText = Text("ResultsP2Position", ui.resultsP2Panel.transform);
            ui.resultsP2ScoreText = Text("ResultsP2Score", ui.resultsP2Panel.transform);
            ui.resultsP2Flag = Image("ResultsP2Flag", ui.resultsP2Panel.transform);

            ui.bestPanel = Obj("BestPanel", p, false);
            Text("BestLabel", ui.bestPanel.transform, "BEST");
            ui.bestText = Text("BestText", ui.bestPanel.transform);

            Button("ButtonHome", p, "HOME", ui.ButtonHome);
            Button("ButtonRetry", p, "RETRY", ui.ButtonRetry);
            Button("ButtonLeaderboard", p, "LEADERBOARD", ui.ButtonLeaderboard);
            Button("ButtonShare", p, "SHARE", ui.ButtonShare);
            Button("ButtonRemoveAds", p, "REMOVE ADS", ui.ButtonRemoveAds);

            // The athletes on the podium, first place to fourth.
            gameOver.players = Enumerable.Range(1, 4).Select(i =>
            {
                PlayerGameOver a = Athlete<PlayerGameOver, MonoBehaviour>("ResultsPlayer" + i, p, false, null, Assets.Blank("PodiumMale"), Assets.Blank("PodiumFemale"));
                a.playerMark = Add<SpriteRenderer>("PlayerMark", a.transform);
                a.p1MarkSprite = Assets.Sprite("MarkP1");
                a.p2MarkSprite = Assets.Sprite("MarkP2");
                return a;
            }).ToArray();

            // Bonuses and the experience that flies from them to the level bar.
            ui.panelBonuses = Obj("PanelBonuses", p, false);
            UILevelBar bar = Obj("LevelBar", p).AddComponent<UILevelBar>();
            bar.barFill = Image("LevelBarFill", bar.transform);
            bar.levelText = Text("LevelText", bar.transform);
            bar.experienceText = Text("ExperienceText", bar.transform);
            ui.expFlyingStart = Obj("ExpFlyingStart", p).transform;
            ui.expFlyingTarget = bar.transform;
            ui.expAdRewardFlyingStart = Obj("ExpAdRewardFlyingStart", p).transform;
            ui.medalFlyingStart = Obj("MedalFlyingStart", p).transform;
            ui.medalFlyingTargets = Enumerable.Range(0, Prefs.MAX_MASTERY_LEVEL + 1).Select(i => Obj("MedalTarget" + i, p).transform).ToArray();

            GameObject bonus = Prefab("BonusCard");
            UIBonus card = bonus.AddComponent<UIBonus>();
            card.anim = bonus.AddComponent<Animator>();
            card.button = Button("ButtonCollectBonus", bonus.transform, "COLLECT", null);
            card.bonusText = Text("BonusText", bonus.transform);
            ui.bonusPrefab = bonus;
            ui.expFlyingPrefab = FlyingItem("ExpFlying");
            ui.medalFlyingPrefab = FlyingItem("MedalFlying");

            UIMastery mastery = Obj("MasteryCard", p, false).AddComponent<UIMastery>();
            mastery.anim = mastery.gameObject.AddComponent<Animator>();
            Text("MasteryText", mastery.transform, "MASTERY LEVEL REACHED!");
            mastery.button = Button("ButtonCollectMastery", mastery.transform, "COLLECT", null);
            ui.masteryGainedInfo = mastery;

            UILevelUp levelUp = Obj("LevelUpPopUp", canvas, false).AddComponent<UILevelUp>();
            ui.uiLevelUp = levelUp;
            levelUp.levelText = Text("LevelUpText", levelUp.transform);
            levelUp.discLogo = Image("LevelUpDisciplineLogo", levelUp.transform);
            levelUp.discName = Text("LevelUpDisciplineName", levelUp.transform);
            levelUp.contentUnlocked = Obj("LevelUpUnlocked", levelUp.transform);
            Text("LevelUpUnlockedText", levelUp.contentUnlocked.transform, "NEW DISCIPLINE UNLOCKED!");
            levelUp.levelText2 = Text("LevelUpText2", levelUp.contentUnlocked.transform);
            Button("ButtonPlayNow", levelUp.contentUnlocked.transform, "PLAY NOW", levelUp.ButtonPlayNow);
            levelUp.contentLocked = Obj("LevelUpLocked", levelUp.transform);
            Button("ButtonLevelUpClose", levelUp.transform, "X", levelUp.ButtonClose);

            UIRate rate = Obj("RatePopUp", canvas, false).AddComponent<UIRate>();
            ui.uiRate = rate;
            rate.uiGameOver = ui;
            rate.rateTextMesh = Text("RateText", rate.transform);
            Button("ButtonRateNow", rate.transform, "RATE", rate.ButtonRate);
            Button("ButtonRateLater", rate.transform, "LATER", rate.ButtonLater);

            UITheAdsGuy adsGuy = Obj("AdsGuy", canvas).AddComponent<UITheAdsGuy>();
            adsGuy.v1 = Button("ButtonAdsGuyV1", adsGuy.transform, null, adsGuy.ButtonAdsGuyV1).gameObject;
            adsGuy.v1.AddComponent<Animator>();
            adsGuy.v2 = Button("ButtonAdsGuyV2", adsGuy.transform, null, adsGuy.ButtonAdsGuyV2).gameObject;
            adsGuy.v2.AddComponent<Animator>();
            adsGuy.requestPopUp = Obj("AdsGuyRequest", adsGuy.transform, false);
            adsGuy.requestText = Text("AdsGuyRequestText", adsGuy.requestPopUp.transform);
            adsGuy.requestStrings = new[] { "WATCH A VIDEO FOR 75 EXP?", "HEY! 75 EXP FOR ONE VIDEO?" };
            Button("ButtonWatchAd", adsGuy.requestPopUp.transform, "WATCH", adsGuy.ButtonWatchAdFromPopUp);
            Button("ButtonCloseRequest", adsGuy.requestPopUp.transform, "X", adsGuy.ButtonCloseRequestPopUp);
        }

        /// <summary>A technical event's results table: four rows, each a title, an attempt each, background and flag.</summary>
        internal static void ResultsTable(UIResultsController results, string rowName)
        {
            Set(results, "resultsPrefabsData", Enumerable.Range(1, 4).Select(i =>
            {
                UIResultData row = Obj(rowName + i, results.transform, false).AddComponent<UIResultData>();
                row.Title = Text(rowName + i + "Title", row.transform);
                row.Results = Enumerable.Range(1, ResultHolder.ATTEMPTS).Select(a => Text(rowName + i + "Attempt" + a, row.transform)).ToList();
                row.Background = Image(rowName + i + "Background", row.transform);
                row.Flag = Image(rowName + i + "Flag", row.transform);
                return row;
            }).ToList());
            Set(results, "p1Background", Assets.Sprite("RowP1"));
            Set(results, "p2Background", Assets.Sprite("RowP2"));
            Set(results, "normalBackground", Assets.Sprite("Row"));
        }

        static GameObject FlyingItem(string name)
        {
            GameObject item = Prefab(name);
            UIFlyingItem flying = item.AddComponent<UIFlyingItem>();
            item.AddComponent<Image>();
            flying.rect = (RectTransform)item.transform;
            flying.moveCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            flying.medal = Assets.Sprite("Medal");
            flying.trophy = Assets.Sprite("Trophy");
            return item;
        }

        static void BuildPause(Transform canvas)
        {
            UIPause pause = Obj("Pause", canvas).AddComponent<UIPause>();
            pause.canvasGroup = pause.gameObject.AddComponent<CanvasGroup>();
            Text("PauseText", pause.transform, "PAUSE");
            pause.soundImage = Button("ButtonPauseAudio", pause.transform, "SOUND", pause.ButtonAudio).GetComponent<Image>();
            pause.soundOnSprite = Assets.Sprite("SoundOn");
            pause.soundOffSprite = Assets.Sprite("SoundOff");
            Button("ButtonPauseResume", pause.transform, "RESUME", pause.ButtonClose);
            Button("ButtonPauseRetry", pause.transform, "RETRY", pause.ButtonRetry);
            Button("ButtonPauseHome", pause.transform, "HOME", pause.ButtonHome);
            Button("ButtonPauseTutorial", pause.transform, "HOW TO PLAY", pause.ButtonTutorial);
            pause.tutorialPopUp = Obj("PauseTutorial", pause.transform, false);
            pause.tutorialTitle = Text("PauseTutorialTitle", pause.tutorialPopUp.transform);
            pause.tutorialDisciplines = Assets.DisciplineTable.OrderBy(d => (int)d.discipline)
                .Select(d => Text("PauseTutorial" + d.discipline, pause.tutorialPopUp.transform, d.info, false).gameObject).ToArray();
            Button("ButtonPauseTutorialClose", pause.tutorialPopUp.transform, "X", pause.ButtonCloseTutorial);
        }
    }
}
