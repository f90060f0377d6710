/*
 * Runs the javelin through Play scripts: a run-up driven by pad taps, a held throw button whose
 * hold time sets the angle, and checks of the distance, the foul past the line, one- and
 * two-player turns and the parrot easter egg. Results are read from the ResultHolder row at
 * Player1Position, where -1 marks a foul shown as X, and the best of a row becomes the saved
 * personal best.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class JavelinTests
    {
        static PlayerControllerJavelinThrow Thrower(int player) => Play.Find<PlayerControllerJavelinThrow>("Player" + player);

        /// <summary>Runs up to the given x, holds the throw button for the angle and lets go.</summary>
        static void Throw(Play play, int player = 1, float at = 5.5f, float hold = 1f)
        {
            var thrower = Thrower(player);
            // Player 1 runs with left taps, player 2 by alternating the two P2 pads, and each
            // presses a separate throw button.
            string pads = player == 1 ? "tap left 2" : "click PadLeftP2\nclick PadRightP2";
            string button = player == 1 ? "ButtonThrow" : "ButtonThrowP2";
            play.Until(pads, () => thrower.transform.position.x > at);
            play.Do($"press {button}\nwait {hold}\nrelease {button}\nwait 8");
        }

        [Fact]
        public void AOnePlayerGameHasNoPlayerTwoControls()
        {
            using var play = new Play().Boot().Enter(Discipline.Javelin);
            // In a one-player game the P2 controls are inactive, so Play reports that it has no
            // active object by that name; the same Play is then booted again into the sprint.
            Assert.Contains("No active object named ButtonThrowP2", play.Do("wait 1.2\nclick ButtonThrowP2\nclick PadLeftP2"));
            play.Boot().Enter(Discipline.Sprint);
            Assert.Contains("No active object named PadLeftP2", play.Do("wait 6.2\nclick PadLeftP2"));
        }

        [Fact]
        public void ThreeThrowsThenTheResultsTableWithTheCpuRows()
        {
            using var play = new Play().Boot().Enter(Discipline.Javelin);
            play.Do("wait 1.2");
            var javelin = Play.Find<JavelinController>("Javelin");
            play.Until("tap left 2", () => Thrower(1).transform.position.x > 5.5f);
            play.Do("press ButtonThrow\nwait 0.5");
            // After half a second of holding, the angle has risen to between 15 and 25 degrees.
            Assert.InRange(javelin.angle, 15f, 25f);
            play.Do("wait 0.5\nrelease ButtonThrow\nwait 8");
            float first = Thrower(1).result;
            Assert.InRange(first, 20f, 100f);
            Assert.Contains("DistanceP1: " + first + "m", play.Do("show"));
            Assert.Equal(first, ResultHolder.Instance.CompetitionProcessData[ResultHolder.Instance.Player1Position].Results[0]);

            for (int attempt = 2; attempt <= 3; attempt++)
            {
                Assert.Contains("AttemptText: ATTEMPT " + attempt, play.Do("click ButtonTapForNextAttempt\nwait 1.2\nshow"));
                Throw(play);
            }
            string results = play.Do("wait 3\nshow");
            Assert.Contains("ResultRow4Attempt3:", results);
            // Four result rows, three of them CPU, and player 1 takes the remaining one.
            Assert.Equal(3, Enumerable.Range(1, 4).Count(i => results.Contains($"ResultRow{i}Title: CPU")));
            Assert.Contains("Title: PLAYER 1", results);
            Assert.Equal(ResultHolder.Best(ResultHolder.Instance.CompetitionProcessData[ResultHolder.Instance.Player1Position].Results), Prefs.GetBest(Discipline.Javelin));
            Assert.Contains("BestText: " + Prefs.GetBest(Discipline.Javelin).ToString("N2") + "m", results);
        }

        [Fact]
        public void CrossingTheLineBeforeTheReleaseIsAFoul()
        {
            using var play = new Play().Boot().Enter(Discipline.Javelin);
            play.Do("wait 1.2");
            // Pressing only after 7.5 means the thrower is already over the line, so the judge
            // calls the foul while the button is still held.
            play.Until("tap left 2", () => Thrower(1).transform.position.x > 7.5f);
            play.Do("press ButtonThrow");
            Assert.Contains("JudgeText: STEPPED OVER!", play.Do("wait 1.5\nshow"));
            string results = play.Do("release ButtonThrow\nwait 8\nshow");
            Assert.Equal(-1f, ResultHolder.Instance.CompetitionProcessData[ResultHolder.Instance.Player1Position].Results[0]);
            Assert.Contains("Attempt1: X", results);
        }

        [Fact]
        public void TwoPlayersTakeTurnsEachWithTheirOwnPanel()
        {
            using var play = new Play().Boot().Enter(Discipline.Javelin, twoPlayers: true);
            for (int round = 1; round <= 3; round++)
            {
                foreach (int player in new[] { 1, 2 })
                {
                    play.Do("wait 1.2");
                    Assert.True(GameObject.Find("PanelPlayer" + player));
                    // 3 - player names the other player's panel, turning 1 into 2 and 2 into 1,
                    // and that panel must stay hidden during this turn.
                    Assert.False(GameObject.Find("PanelPlayer" + (3 - player)));
                    Assert.True(Thrower(player).gameObject.activeInHierarchy);
                    Throw(play, player);
                    // The click is skipped only after player 2's third throw, the last of the
                    // competition, since the results table comes up next.
                    if (round < 3 || player == 1) play.Do("click ButtonTapForNextAttempt");
                }
            }
            string results = play.Do("wait 3\nshow");
            Assert.Contains("Title: PLAYER 1", results);
            Assert.Contains("Title: PLAYER 2", results);
            // No attempt slot is left at 0, so every throw by both players was recorded, and no
            // CPU row appears, as row 3 is absent.
            Assert.All(ResultHolder.Instance.CompetitionProcessData, row => Assert.DoesNotContain(0f, row.Results));
            Assert.DoesNotContain("ResultRow3Title", results);
        }

        [Fact]
        public void TheParrotFliesByOnEveryThirdHighThrow()
        {
            using var play = new Play().Boot();
            // A counter of 2 makes this high throw the third, so the parrot appears and the
            // counter goes back to 0.
            Prefs.SetInt("ParrotOccurenceNumber", 2);
            play.Enter(Discipline.Javelin);
            play.Do("wait 1.2");
            play.Until("tap left 2", () => Thrower(1).transform.position.x > 5.5f);
            play.Do("press ButtonThrow\nwait 1.2\nrelease ButtonThrow");
            play.Until("wait 0.1", () => GameObject.Find("Parrot(Clone)"), 40);
            Assert.True(GameObject.Find("Parrot(Clone)"));
            Assert.Equal(0, Prefs.GetInt("ParrotOccurenceNumber"));

            // A flat throw never rises high enough to count.
            play.Do("wait 8\nclick ButtonTapForNextAttempt\nwait 1.2");
            play.Until("tap left 2", () => Thrower(1).transform.position.x > 5.5f);
            // A 0.1 s hold gives a flat throw that does not count, so the counter stays at 0.
            play.Do("press ButtonThrow\nwait 0.1\nrelease ButtonThrow\nwait 8");
            Assert.Equal(0, Prefs.GetInt("ParrotOccurenceNumber"));
        }
    }
}
