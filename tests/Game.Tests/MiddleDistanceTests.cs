/*
 * Plays the middle-distance race through Play: Enter unlocks it, marks it played once so no
 * tutorial shows, and clicks into it. Taps and waits drive the runners, and the checks read runner
 * states, the results text, saved bests, fail counts and which environment object is shown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MiddleDistanceTests
    {
        [Fact]
        public void TapsRunTheTwoLapsToTheResults()
        {
            using var play = new Play().Boot().Enter(Discipline.MiddleDistanceRunning);
            var runner = Play.Find<PlayerControllerMiddleDistanceRunning>("Player1");
            // 6.2 seconds brings the race past its start signal, so taps from here count as
            // running.
            play.Do("wait 6.2");
            // Ten left taps are repeated, at most 400 times, until player 1 reaches the finish
            // state.
            play.Until("tap left 10", () => runner.CurrentState == runner.finishState);
            string results = play.Do("wait 40\nshow");
            Assert.Contains("ResultsP1Position: 1st", results);
            // Two laps of tapping should land the saved best between 100 and 130 seconds, and the
            // results show it with two decimals.
            Assert.InRange(Prefs.GetBest(Discipline.MiddleDistanceRunning), 100f, 130f);
            Assert.Contains("BestText: " + Prefs.GetBest(Discipline.MiddleDistanceRunning).ToString("N2") + "s", results);
        }

        [Fact]
        public void TheRearRunnerIsPulledAlongAndTheWinnerComesFirst()
        {
            using var play = new Play().Boot().Enter(Discipline.MiddleDistanceRunning, twoPlayers: true);
            var p1 = Play.Find<PlayerControllerMiddleDistanceRunning>("Player1");
            var p2 = Play.Find<PlayerControllerMiddleDistanceRunning>("Player2");
            // Only player 1 taps here.
            play.Do("wait 6.2\ntap left 100");
            // Player 2 never tapped, yet runs, at a pace raised to keep up.
            Assert.Same(p2.runState, p2.CurrentState);
            Assert.True(p2.minSpeed > 0.5f);
            play.Until("tap left 10", () => p1.CurrentState == p1.finishState);
            string results = play.Do("wait 60\nshow");
            // The results text is passed as the failure message so a missing line can be seen.
            Assert.True(results.IndexOf("ResultsP1Position: 1st") >= 0, results);
            Assert.True(results.IndexOf("ResultsP1Position: 1st") < results.IndexOf("ResultsP2Position: 2nd"));
        }

        [Fact]
        public void ATapBeforeTheShotIsAFalseStart()
        {
            using var play = new Play().Boot().Enter(Discipline.MiddleDistanceRunning);
            // A tap 4.7 seconds in comes before the shot, so the judge calls a false start and
            // player 1 has one fail.
            Assert.Contains("JudgeText: FALSE START!", play.Do("wait 4.7\ntap left 1\nshow"));
            Assert.Equal(1, ExperienceController.Instance.NumberOfPlayer1Fails);
        }

        [Fact]
        public void EachVisitShowsTheNextEnvironment()
        {
            using var play = new Play().Boot().Enter(Discipline.MiddleDistanceRunning);
            // Lists which of Environment1 to Environment3 exist in the scene, joined by commas;
            // GameObject.Find returns null for a missing one, which counts as false.
            string Shown() => string.Join(",", Enumerable.Range(1, 3).Where(i => GameObject.Find("Environment" + i)));
            play.Do("wait 0.1");
            // On fresh prefs the first visit shows environment 2, and each retry moves one on,
            // wrapping from 3 back to 1.
            Assert.Equal("2", Shown());
            play.Do("click ButtonPause\nclick ButtonPauseRetry\nwait 0.1");
            Assert.Equal("3", Shown());
            play.Do("click ButtonPause\nclick ButtonPauseRetry\nwait 0.1");
            Assert.Equal("1", Shown());
        }
    }
}
