/*
 * Runs the sprint's after-race flow through text scripts given to Play.Do and checks the shown
 * text, the saved prefs, the social platform's records and the active scene. Each test boots a
 * player with preset prefs, runs the scripted sprint and win, then clicks through the game-over
 * panel: the mastery card, the bonus cards, level-up, retry, home, rating, ads, leaderboard and
 * share. Prefs carry over between Do calls within a test, so each later step sees the experience,
 * mastery and counters that earlier steps wrote.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using Xunit;

namespace Game.Tests
{
    public class AfterCompetitionTests
    {
        /// <summary>
        /// Clicks from the title screen through the one-player choice and the confirmation to Play,
        /// with a one-second wait for each screen to open.
        /// </summary>
        const string ToSprint = "click TapToStart\nclick Button1Player\nwait 1\nclick ButtonConfirm\nwait 1\nclick ButtonPlay";
        /// <summary>
        /// A winning run: the 6.2 s wait that these tests use before running, 130 left taps, then 8
        /// s for the race to end and the game-over panel to open.
        /// </summary>
        const string Win = "wait 6.2\ntap left 130\nwait 8";
        const string CollectBonuses = "click ButtonCollectBonus\nwait 3\nclick ButtonCollectBonus\nwait 3\nclick ButtonCollectBonus\nwait 3\nclick ButtonCollectBonus\nwait 6";
        /// <summary>
        /// The mastery card comes first because the bonus card only appears after it; each bonus
        /// then gets enough wait to finish paying.
        /// </summary>
        const string CollectAll = "click ButtonCollectMastery\nwait 2\n" + CollectBonuses;

        /// <summary>A player who has played the sprint before, at the given level.</summary>
        static Play Player(int level, int experience = 0)
        {
            // The prefs are written after Boot and before the script reaches the sprint, so the
            // race reads this level and experience.
            Play play = new Play().Boot();
            Prefs.SetInt("GamesPlayed_Sprint", 1);
            Prefs.SetInt("Level", level);
            Prefs.SetInt("Experience", experience);
            return play;
        }

        /// <summary>
        /// Reads layer 0 of the game-over panel's animator; the tests expect ShowButtons only after
        /// every bonus has been paid.
        /// </summary>
        static bool PanelIn(string state) => GameObject.Find("PanelGameOver").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);

        [Fact]
        public void TheMasteryMedalThenEachBonusComeOneAtATimeAndPayOnePointAFlyer()
        {
            using var play = Player(1);
            string first = play.Do(ToSprint + "\n" + Win + "\nshow");
            Assert.Contains("MasteryText: MASTERY LEVEL REACHED!", first);
            Assert.DoesNotContain("BonusText", first);

            string card = play.Do("click ButtonCollectMastery\nwait 2\nshow");
            Assert.Contains("BonusText: +10 EXP / FOR COMPLETING 100M SPRINT", card);
            Assert.DoesNotContain("FOR WINNING", card);

            play.Do("click ButtonCollectBonus\nwait 0.5");
            int midFlight = Prefs.GetInt("Experience");
            // Half a second after the click, the 10-point bonus is still being paid a point at a
            // time, so the saved experience lies between 0 and 9.
            Assert.InRange(midFlight, 0, 9);
            Assert.Contains("ExperienceText: 10/100", play.Do("wait 2.5\nshow"));
            Assert.False(PanelIn("ShowButtons"));

            play.Do("click ButtonCollectBonus\nwait 3\nclick ButtonCollectBonus\nwait 3\nclick ButtonCollectBonus\nwait 6");
            // The four bonuses pay 10, 20, 15 and 25, which is 70 in all, and only after the last
            // one does the panel move to ShowButtons.
            Assert.Equal(10 + 20 + 15 + 25, Prefs.GetInt("Experience"));
            Assert.True(PanelIn("ShowButtons"));
        }

        [Fact]
        public void ALevelUpUnlocksItsDisciplineAndPlayNowSelectsIt()
        {
            // Starting at 90 of 100, the first 10-point bonus lands on exactly 100, which gives
            // level 2 and unlocks the hurdles.
            using var play = Player(1, 90);
            string levelUp = play.Do(ToSprint + "\n" + Win + "\nclick ButtonCollectMastery\nwait 2\nclick ButtonCollectBonus\nwait 3\nshow");
            Assert.Contains("LevelUpText: You have reached level 2!", levelUp);
            Assert.Contains("LevelUpDisciplineName: 110M HURDLES", levelUp);
            Assert.True(Prefs.IsDisciplineUnlocked(Discipline.Hurdles));

            // Play Now leaves with three bonuses unpaid, and they add 20 + 15 + 25 = 60 to the new
            // level, giving 60 of the 150 that level 2 needs.
            string menu = play.Do("click ButtonPlayNow\nwait 1\nshow");
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.Contains("DisciplineName: 110M HURDLES", menu);
            Assert.Contains("ButtonPlay: PLAY", menu);
            // The bonuses left on the table were paid on the way out.
            Assert.Contains("ExperienceText: 60/150", menu);
        }

        [Fact]
        public void ClosingTheLevelUpShowsTheNewLevelOnTheBar()
        {
            using var play = Player(1, 90);
            play.Do(ToSprint + "\n" + Win + "\nclick ButtonCollectMastery\nwait 2\nclick ButtonCollectBonus\nwait 3");
            // Closed before any further bonus, the bar shows level 2 from 0, because 90 + 10
            // leaves nothing over the 100.
            string bar = play.Do("click ButtonLevelUpClose\nwait 0.1\nshow");
            Assert.Contains("LevelText: 2", bar);
            Assert.Contains("ExperienceText: 0/150", bar);
        }

        [Fact]
        public void WinningRaisesMasteryHardensTheCpuAndReportsAchievements()
        {
            using var play = Player(1);
            play.Do(ToSprint + "\n" + Win);
            Assert.Equal(1, Prefs.GetMasteryLevel(Discipline.Sprint));
            // The new medal lights up once its card is collected.
            Assert.Equal("MedalOverlayGray", GameObject.Find("Medal1").GetComponent<UnityEngine.UI.Image>().material.name);
            play.Do("click ButtonCollectMastery\nwait 2");
            Assert.Null(GameObject.Find("Medal1").GetComponent<UnityEngine.UI.Image>().material);
            Assert.Equal("MedalOverlayGray", GameObject.Find("Medal2").GetComponent<UnityEngine.UI.Image>().material.name);
            // The active platform is the Local one, whose dictionaries keep what the game
            // reported; a progress of 100 marks a completed achievement.
            var achievements = ((Local)Social.Active).Achievements;
            Assert.Equal(100, achievements["CgkIyIKi-4scEAIQBw"]);

            play.Do(CollectBonuses + "\nclick ButtonRetry\nwait 0.1");
            // After a retry at mastery 1, Cpu1's pattern has to be one of the patterns in tier 1
            // of the sprint CPU tiers.
            var tier1 = ResultHolder.Instance.BehavioursHolder.Run100mTiers[1].BehaviourPatterns;
            Assert.Contains(GameObject.Find("Cpu1").GetComponent<GhostController100Run>().behaviourPattern, tier1);

            // A second win, fully collected and then taken home, raises mastery to 2, lights the
            // second medal on the menu and reports the next achievement.
            play.Do(Win + "\n" + CollectAll + "\nclick ButtonHome\nwait 1\nclick ButtonConfirm\nwait 1");
            Assert.Equal(2, Prefs.GetMasteryLevel(Discipline.Sprint));
            Assert.Null(GameObject.Find("MasteryMedal2").GetComponent<UnityEngine.UI.Image>().material);
            Assert.True(achievements.ContainsKey("CgkIyIKi-4scEAIQCA"));
        }

        [Fact]
        public void TheBestIsPostedToTheLeaderboardWhichTheButtonShows()
        {
            using var play = Player(1);
            play.Do(ToSprint + "\n" + Win);
            // The score is posted as an integer equal to the best times 1000, rounded, so a best
            // of 10.5 is posted as 10500.
            long posted = ((Local)Social.Active).Scores["CgkIyIKi-4scEAIQAQ"];
            Assert.Equal(Mathf.RoundToInt(Prefs.GetBest(Discipline.Sprint) * 1000), posted);
            Assert.Contains("Showing leaderboard CgkIyIKi-4scEAIQAQ: " + posted, play.Do("click ButtonLeaderboard"));
        }

        [Fact]
        public void EveryFourteenthHomeOrRetryAsksForARating()
        {
            using var play = Player(1);
            // With the counter preset to 12, the first retry below passes without a question and
            // the second one brings up the rating text.
            Prefs.SetInt("GamesToRate", 12);
            play.Do(ToSprint + "\n" + Win + "\n" + CollectAll + "\nclick ButtonRetry\nwait 0.1\n" + Win + "\n" + CollectAll);
            Assert.Contains("RateText: IF YOU ARE ENJOYING", play.Do("click ButtonRetry\nshow"));
            // Later goes on with the retry.
            play.Do("click ButtonRateLater\nwait 0.1");
            Assert.Equal(0f, GameObject.Find("Player1").transform.position.x);

            // Preset to 13, the very next Home asks at once; Rate Now opens the store page, and
            // the Home then goes on to the menu.
            Prefs.SetInt("GamesToRate", 13);
            play.Do(Win + "\n" + CollectAll);
            Assert.Contains("Opening https://play.google.com/store/apps/details?id=com.example.sportsapp", play.Do("click ButtonHome\nclick ButtonRateNow\nwait 1"));
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.True(Prefs.GetBool("Rated"));
            // Once Rated is set, the counter at its asking value no longer holds Home back, and
            // the scene goes straight to MainMenu.
            Prefs.SetInt("GamesToRate", 13);
            play.Do("click ButtonConfirm\nwait 1\nclick ButtonPlay\n" + Win + "\n" + CollectAll + "\nclick ButtonHome\nwait 0.1");
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void InterstitialsFromLevelTwoUnlessAdsAreRemoved()
        {
            using var play = Player(2);
            // At level 2 the first finished game already shows an interstitial, and afterwards the
            // countdown to the next one stands at 4 or 5.
            Assert.Contains("Ads: interstitial shown", play.Do(ToSprint + "\n" + Win + "\n" + CollectAll));
            Assert.InRange(Prefs.GetInt("GamesToInterstitial"), 4, 5);

            Assert.Contains("Store: remove_ads: not paid", play.Do("click ButtonRemoveAds"));
            Assert.False(Prefs.GetBool("AdsRemoved"));
            // The store answers not paid, so the flag is set by hand; with the countdown at 0, the
            // next game would otherwise show an ad.
            Prefs.SetBool("AdsRemoved", true);
            Prefs.SetInt("GamesToInterstitial", 0);
            Assert.DoesNotContain("Ads: interstitial shown", play.Do("click ButtonRetry\nwait 0.1\n" + Win + "\n" + CollectAll));
        }

        [Fact]
        public void TheAdsGuysRewardedAdGivesSeventyFiveExperience()
        {
            using var play = Player(2);
            // A rewarded counter of 3 makes the ads guy offer his ad after this game; watching it
            // pays EXPERIENCE_REWARD and sets the counter back to 0.
            Prefs.SetInt("GamesToRewarded", 3);
            string offer = play.Do(ToSprint + "\n" + Win + "\n" + CollectAll + "\nclick ButtonAdsGuyV2\nshow");
            Assert.Contains("AdsGuyRequestText:", offer);
            int before = Prefs.GetInt("Experience");
            Assert.Contains("Ads: rewarded ad watched", play.Do("click ButtonWatchAd\nwait 12"));
            Assert.Equal(before + AdsController.EXPERIENCE_REWARD, Prefs.GetInt("Experience"));
            Assert.Equal(0, Prefs.GetInt("GamesToRewarded"));
        }

        [Fact]
        public void SharePrintsTheScoreAndDiscipline()
        {
            using var play = Player(1);
            play.Do(ToSprint + "\n" + Win);
            Assert.Contains("Share: I scored " + Prefs.GetBest(Discipline.Sprint).ToString("N2") + " in Sprint!", play.Do("click ButtonShare"));
        }
    }
}
