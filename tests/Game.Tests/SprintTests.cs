/*
 * Plays the 100 m sprint from the menu through the tutorial, then checks the countdown, tapping
 * and arrow-key running, two-player races, false starts, the pause menu, retry and home, and the
 * jaguar's chase. ToSprint gives the shared start, and ToGo the wait that brings the race past GO;
 * checks read the shown text, saved prefs, runner states and object positions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class SprintTests
    {
        /// <summary>From the menu to the sprint's start: the tutorial first, as on a first game.</summary>
        internal static Play ToSprint(Play play, bool twoPlayers = false) =>
            Run(play, $"click TapToStart\nclick {(twoPlayers ? "Button2Player" : "Button1Player")}\nwait 1\nclick ButtonConfirm\nwait 1\nclick ButtonPlay\nclick ButtonTutorialPlay");

        /// <summary>
        /// Returns the same Play so that ToSprint can be used straight inside a using statement.
        /// </summary>
        static Play Run(Play play, string commands)
        {
            play.Do(commands);
            return play;
        }

        /// <summary>
        /// The countdown steps are 3.1, 1.5 and 1.6 seconds apart, so 6.2 seconds reaches GO.
        /// </summary>
        const string ToGo = "wait 6.2";

        [Fact]
        public void OnePlayerCountdownTapsFinishAndResults()
        {
            using var play = ToSprint(new Play().Boot());
            Assert.Equal("Sprint", SceneManager.GetActiveScene().name);
            Assert.Contains("JudgeText: ON YOUR MARKS", play.Do("wait 3.1\nshow"));
            Assert.Contains("JudgeText: GET SET", play.Do("wait 1.5\nshow"));
            Assert.Contains("JudgeText: GO!", play.Do("wait 1.6\nshow"));
            Assert.True(GameObject.Find("Cpu1").activeSelf);

            // 130 taps and eight seconds finish the race ahead of the CPU; the time should land
            // between 11 and 14 seconds and is shown with two decimals.
            string results = play.Do("tap left 130\nwait 8\nshow");
            Assert.Contains("ResultsP1Position: 1st", results);
            float best = Prefs.GetBest(Discipline.Sprint);
            Assert.InRange(best, 11f, 14f);
            Assert.Contains("ResultsP1Score: " + best.ToString("N2") + "s", results);
            Assert.Contains("BestText: " + best.ToString("N2") + "s", results);
            Assert.Equal(1, Prefs.GetGamesPlayed(Discipline.Sprint));
        }

        [Fact]
        public void TheArrowKeysRunToo()
        {
            using var play = ToSprint(new Play().Boot());
            var runner = Play.Find<PlayerController100Run>("Player1");
            // The Left key starts the runner like a left tap, and the Right key then adds speed.
            play.Do(ToGo + "\nkey Left");
            Assert.Same(runner.runState, runner.CurrentState);
            float before = runner.speedFactor;
            play.Do("key Right");
            Assert.True(runner.speedFactor > before);
        }

        [Fact]
        public void TwoPlayersRaceWithoutCpuAndTheWinnerComesFirst()
        {
            using var play = ToSprint(new Play().Boot(), twoPlayers: true);
            Assert.False(GameObject.Find("Cpu1"));
            // Player 1 taps once while player 2 taps both pads ten times, so player 2's gauge
            // should fill further.
            string commands = ToGo + "\ntap left 1";
            for (int i = 0; i < 10; i++) commands += "\nclick PadLeftP2\nclick PadRightP2";
            play.Do(commands + "\nwait 0.5");
            // Each player's speed fills that player's own gauge.
            Assert.True(Play.Find<Image>("SpeedometerFillP2").fillAmount > Play.Find<Image>("SpeedometerFillP1").fillAmount);
            commands = "";
            // Each round player 2 taps both pads and player 1 taps two left, and player 2 is
            // expected to finish first.
            for (int i = 0; i < 40; i++) commands += "\nclick PadLeftP2\nclick PadRightP2\ntap left 2";
            string results = play.Do(commands + "\nwait 20\nshow");
            int first = results.IndexOf("ResultsP2Position: 1st");
            Assert.True(first >= 0, results);
            Assert.True(first < results.IndexOf("ResultsP1Position: 2nd"));
            Assert.Contains("ResultsP2Score:", results);
        }

        [Fact]
        public void AFalseStartRestartsTheRaceAndTheThirdEndsIt()
        {
            using var play = ToSprint(new Play().Boot());
            // A tap at 4.7 seconds is before GO, so it counts as one fail and restarts the
            // countdown.
            Assert.Contains("JudgeText: FALSE START!", play.Do("wait 4.7\ntap left 1\nshow"));
            Assert.Equal(1, ExperienceController.Instance.NumberOfPlayer1Fails);
            // The race starts again, with its own countdown.
            Assert.Contains("JudgeText: GET SET", play.Do("wait 3.1\nwait 4.7\nshow"));
            // Two more early taps make a third false start, which ends the race: the score shows
            // FALSE and the fail count goes back to 0.
            play.Do("tap left 1\nwait 3.1\nwait 4.7\ntap left 1");
            string results = play.Do("wait 6\nshow");
            Assert.Contains("ResultsP1Score: FALSE", results);
            Assert.Equal(0, ExperienceController.Instance.NumberOfPlayer1Fails);
        }

        [Fact]
        public void ARaceLeftFromThePauseTakesItsFalseStartsWithIt()
        {
            using var play = ToSprint(new Play().Boot());
            // A false start, then a retry from the pause, then another false start leaves the
            // count at 1, so the retry drops the earlier fail.
            play.Do("wait 4.7\ntap left 1\nclick ButtonPause\nclick ButtonPauseRetry\nwait 4.7\ntap left 1");
            Assert.Equal(1, ExperienceController.Instance.NumberOfPlayer1Fails);
            // Leaving by the pause's home button and starting a new race also starts the count
            // again.
            play.Do("click ButtonPause\nclick ButtonPauseHome\nwait 1\nclick Button1Player\nwait 1\nclick ButtonConfirm\nwait 1\nclick ButtonPlay\nclick ButtonTutorialPlay\nwait 4.7\ntap left 1");
            Assert.Equal(1, ExperienceController.Instance.NumberOfPlayer1Fails);
        }

        [Fact]
        public void TwoDisqualifiedPlayersAreRankedAsShown()
        {
            using var play = ToSprint(new Play().Boot(), twoPlayers: true);
            // Player 2 starts early twice and player 1 once, which makes the third false start of
            // the race.
            play.Do("wait 4.7\nclick PadLeftP2\nwait 3.1\nwait 4.7\nclick PadLeftP2\nwait 3.1\nwait 4.7\ntap left 1");
            Assert.Contains("ResultsP1Position: 1st", play.Do("wait 6\nshow"));
            // The results show player 1 first, and the stored position for player 2 is 1.
            Assert.Equal(1, CompetitionControllerTrack.Instance.GameOverDataStorage.Player2Position);
        }

        [Fact]
        public void PauseStopsTimeAndOffersResumeTutorialSoundRetryAndHome()
        {
            using var play = ToSprint(new Play().Boot());
            play.Do(ToGo + "\ntap left 5");
            // Pause sets the time scale to 0, so a second of waiting leaves the runner where it
            // was.
            string paused = play.Do("click ButtonPause\nshow");
            Assert.Contains("PauseText: PAUSE", paused);
            Assert.Equal(0f, Time.timeScale);
            var runner = GameObject.Find("Player1").transform;
            float x = runner.position.x;
            play.Do("wait 1");
            Assert.Equal(x, runner.position.x);

            Assert.Contains("PauseTutorialSprint: Tap the left", play.Do("click ButtonPauseTutorial\nshow"));
            // The pause audio button flips the same saved AudioSound flag as the menu toggle.
            play.Do("click ButtonPauseTutorialClose\nclick ButtonPauseAudio");
            Assert.False(Prefs.GetBool("AudioSound"));
            play.Do("click ButtonPauseAudio");
            Assert.True(Prefs.GetBool("AudioSound"));

            // Resume sets the time scale back to 1, and Escape pauses and resumes too.
            Assert.DoesNotContain("PauseText", play.Do("click ButtonPauseResume\nshow"));
            Assert.Equal(1f, Time.timeScale);
            Assert.Contains("PauseText", play.Do("key Escape\nshow"));
            Assert.DoesNotContain("PauseText", play.Do("key Escape\nshow"));

            // Retry from the pause reloads the sprint with the runner back at x 0 and time
            // running.
            play.Do("click ButtonPause\nclick ButtonPauseRetry\nwait 0.1");
            Assert.Equal("Sprint", SceneManager.GetActiveScene().name);
            Assert.Equal(0f, GameObject.Find("Player1").transform.position.x);
            Assert.Equal(1f, Time.timeScale);

            // Home from the pause returns to the menu with SkipTapToStart set, so the title tap is
            // not needed again.
            play.Do("click ButtonPause\nclick ButtonPauseHome\nwait 0.1");
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.True(GameState.SkipTapToStart);
        }

        [Fact]
        public void FromTheResultsRetryRunsAgainAndHomeReturnsToTheMenu()
        {
            using var play = ToSprint(new Play().Boot());
            play.Do(ToGo + "\ntap left 130\nwait 8");
            Assert.Contains("ButtonRetry: RETRY", play.Do("show"));
            // Retry from the results starts a new countdown, and the old results are gone.
            string again = play.Do("click ButtonRetry\nwait 3.1\nshow");
            Assert.Contains("JudgeText: ON YOUR MARKS", again);
            Assert.DoesNotContain("ResultsP1Position", again);

            // A second finished race brings the games-played count to 2.
            play.Do("wait 3.1\ntap left 130\nwait 8\nclick ButtonHome\nwait 1");
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.Equal(2, Prefs.GetGamesPlayed(Discipline.Sprint));
        }

        [Fact]
        public void TheJaguarChasesTheFieldEverySixthRace()
        {
            using var play = new Play().Boot();
            // The counter starts at 4: the first race raises it to 5 with no jaguar, and the next
            // race brings the jaguar and sets the counter back to 0.
            Prefs.SetInt("JaguarOccurenceNumber", 4);
            ToSprint(play);
            play.Do("wait 7");
            Assert.False(GameObject.Find("Jaguar(Clone)"));
            Assert.Equal(5, Prefs.GetInt("JaguarOccurenceNumber"));

            play.Do("click ButtonPause\nclick ButtonPauseRetry\nwait 7");
            Assert.Equal(0, Prefs.GetInt("JaguarOccurenceNumber"));
            var jaguar = GameObject.Find("Jaguar(Clone)");
            Assert.True(jaguar);
            float x = jaguar.transform.position.x;
            play.Do("wait 1");
            // One second later the jaguar is further along x.
            Assert.True(jaguar.transform.position.x > x);
        }
    }
}
