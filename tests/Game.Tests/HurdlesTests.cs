/*
 * Runs the 110m hurdles through Play scripts: one runner who clears one hurdle and knocks the
 * next, two players on separate lanes and gauges, a false start, and the naked-man easter egg,
 * which a saved counter controls. Steps that keep tapping until the runner passes an x position
 * let each check follow the runner's place on the track rather than fixed times.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class HurdlesTests
    {
        /// <summary>
        /// Hurdles are numbered from 1, so hurdle n is child n - 1 of the lane's HurdlesLine
        /// object; a knocked hurdle shows as layer 0 in the Fall state.
        /// </summary>
        static bool Fallen(int lane, int hurdle) =>
            GameObject.Find("HurdlesLine" + lane).transform.GetChild(hurdle - 1).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Fall");

        [Fact]
        public void AJumpClearsAHurdleAMissedOneFallsAndTheResultsAreSaved()
        {
            using var play = new Play().Boot().Enter(Discipline.Hurdles);
            play.Do("wait 6.2");
            var runner = Play.Find<PlayerController110Hurdles>("Player1");
            // The lane is the last character of the line's name, so HurdlesLine3 gives '3' - '0' =
            // 3; this holds only for one-digit lanes.
            int lane = runner.HurdlesLine.name[^1] - '0';
            play.Until("tap left 2", () => runner.transform.position.x > 1.45f);
            play.Do("click ButtonJump");
            play.Until("tap left 2", () => runner.transform.position.x > 2.0f);
            Assert.False(Fallen(lane, 1));

            play.Until("tap left 2", () => runner.transform.position.x > 3.2f);
            // The runner passes the second hurdle without a jump, so it falls and the runner's
            // speed factor drops to between 0.5 and 0.8.
            Assert.True(Fallen(lane, 2));
            Assert.InRange(runner.speedFactor, 0.5f, 0.8f);

            string results = play.Do("tap left 200\nwait 30\nshow");
            Assert.Contains("ResultsP1Position:", results);
            Assert.True(Prefs.GetBest(Discipline.Hurdles) > 10f);
            Assert.Contains("BestText: " + Prefs.GetBest(Discipline.Hurdles).ToString("N2") + "s", results);
        }

        [Fact]
        public void TwoPlayersRunTheirOwnLanesWithoutCpu()
        {
            using var play = new Play().Boot().Enter(Discipline.Hurdles, twoPlayers: true);
            play.Do("wait 0.1");
            Assert.False(GameObject.Find("Cpu1"));
            var p1 = Play.Find<PlayerController110Hurdles>("Player1");
            var p2 = Play.Find<PlayerController110Hurdles>("Player2");
            Assert.NotSame(p1.HurdlesLine, p2.HurdlesLine);
            string commands = "wait 6.2\ntap left 1";
            // Player 1 taps once while player 2 works the pads ten times, so player 2's gauge ends
            // up fuller.
            for (int i = 0; i < 10; i++) commands += "\nclick PadLeftP2\nclick PadRightP2";
            play.Do(commands + "\nwait 0.5");
            // Each player's speed fills that player's own gauge.
            Assert.True(Play.Find<Image>("SpeedometerFillP2").fillAmount > Play.Find<Image>("SpeedometerFillP1").fillAmount);
            commands = "";
            for (int i = 0; i < 60; i++) commands += "\nclick PadLeftP2\nclick PadRightP2\ntap left 2";
            string results = play.Do(commands + "\nwait 30\nshow");
            Assert.True(results.IndexOf("ResultsP2Position: 1st") >= 0, results);
            Assert.True(results.IndexOf("ResultsP2Position: 1st") < results.IndexOf("ResultsP1Position: 2nd"));
        }

        [Fact]
        public void ATapBeforeTheShotIsAFalseStart()
        {
            using var play = new Play().Boot().Enter(Discipline.Hurdles);
            Assert.Contains("JudgeText: FALSE START!", play.Do("wait 4.7\ntap left 1\nshow"));
            Assert.Equal(1, ExperienceController.Instance.NumberOfPlayer1Fails);
            // Two waits of 3.1 s after the false start bring the race back to its ON YOUR MARKS
            // call.
            Assert.Contains("JudgeText: ON YOUR MARKS", play.Do("wait 3.1\nwait 3.1\nshow"));
        }

        [Fact]
        public void TheNakedManCrossesEverySixthRaceAfterADelay()
        {
            using var play = new Play().Boot();
            // A counter of 5 makes this the sixth race, so entering sets it back to 0, yet the man
            // appears only after a delay and is still missing at 4 s.
            Prefs.SetInt("NakedManOccurenceNumber", 5);
            play.Enter(Discipline.Hurdles);
            play.Do("wait 4");
            Assert.False(GameObject.Find("NakedMan(Clone)"));
            Assert.Equal(0, Prefs.GetInt("NakedManOccurenceNumber"));
            play.Until("wait 0.5", () => GameObject.Find("NakedMan(Clone)"), 30);
            var man = GameObject.Find("NakedMan(Clone)");
            Assert.True(man);
            float x = man.transform.position.x;
            play.Do("wait 1");
            Assert.True(man.transform.position.x > x);
        }
    }
}
