/*
 * Runs the long jump through Play scripts: a run-up driven by pad taps, a held jump button whose
 * hold time sets the angle, then checks of the distance, the fouls, the slow-motion window,
 * two-player turns and the fail easter egg. Fouls are stored as -1 in the ResultHolder row at
 * Player1Position, and the best of that row becomes the saved personal best.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LongJumpTests
    {
        static PlayerControllerLongJump Jumper(int player) => Play.Find<PlayerControllerLongJump>("Player" + player);

        /// <summary>
        /// Reads layer 0 of the jumper's animator, where Fail and FailEasterEgg are the failed-jump
        /// states.
        /// </summary>
        static bool Playing(int player, string state) => Jumper(player).animator.GetCurrentAnimatorStateInfo(0).IsName(state);

        /// <summary>Runs up to the given x, holds jump to raise the angle for the given time and lets go.</summary>
        static void Jump(Play play, int player = 1, float at = 4.9f, float hold = 0.7f)
        {
            // Each attempt starts with a 1.2 s wait before the run-up begins.
            play.Do("wait 1.2");
            var jumper = Jumper(player);
            string pads = player == 1 ? "tap left 2" : "click PadLeftP2\nclick PadRightP2";
            string button = player == 1 ? "ButtonJump" : "ButtonJumpP2";
            play.Until(pads, () => jumper.transform.position.x > at);
            play.Do($"press {button}\nwait {hold}\nrelease {button}\nwait 5");
        }

        [Fact]
        public void ThreeJumpsThenTheResultsTable()
        {
            using var play = new Play().Boot().Enter(Discipline.LongJump);
            Jump(play);
            float first = ResultHolder.Instance.CompetitionProcessData[ResultHolder.Instance.Player1Position].Results[0];
            // A jump from 4.9 with a 0.7 s hold lands between 4 and 9 metres.
            Assert.InRange(first, 4f, 9f);
            Assert.Contains("DistanceP1: " + first + "m", play.Do("show"));
            play.Do("click ButtonTapForNextAttempt");
            Jump(play);
            play.Do("click ButtonTapForNextAttempt");
            Jump(play);
            string results = play.Do("wait 3\nshow");
            Assert.Contains("Title: PLAYER 1", results);
            Assert.Contains("ResultRow4Attempt3:", results);
            Assert.Equal(ResultHolder.Best(ResultHolder.Instance.CompetitionProcessData[ResultHolder.Instance.Player1Position].Results), Prefs.GetBest(Discipline.LongJump));
        }

        [Fact]
        public void OverTheBoardOrNotLettingGoInTimeIsAFoul()
        {
            using var play = new Play().Boot().Enter(Discipline.LongJump);
            play.Do("wait 1.2");
            // The jumper runs without ever pressing jump until the end state, which carries them
            // over the board and counts as a foul.
            play.Until("tap left 2", () => Jumper(1).CurrentState == Jumper(1).endState);
            Assert.Contains("JudgeText: STEPPED OVER!", play.Do("show"));
            Assert.Contains("AttemptRow4Attempt1: X", play.Do("wait 3\nshow"));

            play.Do("click ButtonTapForNextAttempt");
            // From 5.2 with a full second's hold, the release comes too late, so attempt 2 is
            // stored as -1 and the Fail animation plays.
            Jump(play, at: 5.2f, hold: 1f);
            Assert.Equal(-1f, ResultHolder.Instance.CompetitionProcessData[ResultHolder.Instance.Player1Position].Results[1]);
            Assert.True(Playing(1, "Fail"));
        }

        [Fact]
        public void SlowMotionOnlyForAJumpInItsWindow()
        {
            using var play = new Play().Boot().Enter(Discipline.LongJump);
            play.Do("wait 1.2");
            play.Until("tap left 2", () => Jumper(1).transform.position.x > 4.9f);
            play.Do("press ButtonJump\nwait 0.7\nrelease ButtonJump\nwait 0.3");
            // A jump inside the window slows time to between 0.2 and 0.9 and zooms the main camera
            // in.
            Assert.InRange(Time.timeScale, 0.2f, 0.9f);
            Assert.True(GameObject.Find("MainCamera").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("ZoomIn"));

            play.Do("wait 5\nclick ButtonTapForNextAttempt\nwait 1.2");
            play.Until("tap left 2", () => Jumper(1).transform.position.x > 4.6f);
            // Held longer, the angle passes the window.
            play.Do("press ButtonJump\nwait 1\nrelease ButtonJump\nwait 0.3");
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void TwoPlayersTakeTurnsThreeJumpsEach()
        {
            using var play = new Play().Boot().Enter(Discipline.LongJump, twoPlayers: true);
            for (int round = 1; round <= 3; round++)
            {
                foreach (int player in new[] { 1, 2 })
                {
                    // The turn flag alternates with each jump, and player 1 goes first in every
                    // round.
                    Assert.True(ResultHolder.Instance.P1Turn == (player == 1));
                    Jump(play, player);
                    if (round < 3 || player == 1) play.Do("click ButtonTapForNextAttempt");
                }
            }
            string results = play.Do("wait 3\nshow");
            Assert.Contains("Title: PLAYER 2", results);
            Assert.All(ResultHolder.Instance.CompetitionProcessData, row => Assert.DoesNotContain(0f, row.Results));
        }

        [Fact]
        public void TheFailEasterEggComesOnItsOccurrenceRate()
        {
            using var play = new Play().Boot();
            // A counter of 5 makes this foul the one that plays FailEasterEgg in place of the
            // usual Fail, and the counter then goes back to 0.
            Prefs.SetInt("LongJumpFailOccurenceNumber", 5);
            play.Enter(Discipline.LongJump);
            Jump(play, at: 5.2f, hold: 1f);
            Assert.True(Playing(1, "FailEasterEgg"));
            Assert.Equal(0, Prefs.GetInt("LongJumpFailOccurenceNumber"));
        }
    }
}
