/*
 * Tests the weightlifting event through the Play harness: the weight buttons and their lower
 * limit, the countdown, filling both power bars, lifting and holding, and the UI state each step
 * leads to. Attempt is the shared path most tests follow: it prepends optional weight commands,
 * clicks Start, taps until the Lift state, then either clicks Lift and taps through the Hold state
 * or waits so the attempt fails. Results are checked in the scoreboard text, the UI controller,
 * ResultHolder and saved preferences, including per-player last weights and the best weight. Tests
 * wait 3.5 s after entering before using the weight controls.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class WeightliftingTests
    {
        /// <summary>
        /// The expression body reads the singleton on every access, so after a retry the property
        /// returns the UI controller of the controller then current.
        /// </summary>
        static UIControllerWeightlifting Ui => CompetitionControllerWeightlifting.Instance.uiController;

        /// <summary>Start at the weight set, fill both bars, lift in time, hold to the end.</summary>
        static void Attempt(Play play, string weight = "", bool lift = true)
        {
            // An empty weight leaves the weight unchanged; the 3.6 s wait covers the countdown
            // that CountText shows after Start.
            play.Do(weight + "\nclick ButtonStart\nwait 3.6");
            // Left taps are repeated until the Lift state is reached, passing 200 as the third
            // argument.
            play.Until("tap left 2", () => Ui.CurrentUIState is WeightliftingLiftUIState, 200);
            // Without a Lift click, 3 s of waiting lets the attempt run out, which ends in the
            // Lose state.
            if (!lift) { play.Do("wait 3"); return; }
            play.Do("wait 0.6\nclick ButtonLift\nwait 0.6");
            // Tapping continues until the Hold state ends; after a successful lift that leads to
            // the Win state.
            play.Until("tap left 2", () => !(Ui.CurrentUIState is WeightliftingHoldUIState), 60);
        }

        [Fact]
        public void TheWeightGoesUpAndDownNeverUnderFiftyAndStartBegins()
        {
            using var play = new Play().Boot().Enter(Discipline.Weightlifting);
            // The weight starts at 50.00, and a decrease at 50 leaves it unchanged.
            Assert.Contains("ScoreBoardWeight: 50.00", play.Do("wait 3.5\nshow"));
            Assert.Contains("ScoreBoardWeight: 50.00", play.Do("click ButtonDecreaseWeight\nshow"));
            Assert.Contains("ScoreBoardWeight: 52.00", play.Do("click ButtonIncreaseWeight\nclick ButtonIncreaseWeight\nshow"));
            // Holding Increase for 1.5 s from 52 raises the weight into the eighties, which is
            // what the prefix "8" matches here.
            string held = play.Do("press ButtonIncreaseWeight\nwait 1.5\nrelease ButtonIncreaseWeight\nshow");
            Assert.Contains("ScoreBoardWeight: 8", held);
            // Holding Decrease for 3 s brings it back down and stops at 50.
            play.Do("press ButtonDecreaseWeight\nwait 3\nrelease ButtonDecreaseWeight");
            Assert.Equal(50f, Ui.GetCurrentWeight());
            play.Do("click ButtonIncreaseWeight\nclick ButtonStart");
            Assert.IsType<WeightliftingToLiftUIState>(Ui.CurrentUIState);
            // One increase from 50 gives 51, and Start saves that value as the single-player last
            // attempt.
            Assert.Equal(51f, PlayerPrefs.GetFloat("SinglePlayerLastAttempt"));
        }

        [Fact]
        public void FillLiftAndHoldRecordTheWeightAndAFailureRecordsX()
        {
            using var play = new Play().Boot().Enter(Discipline.Weightlifting);
            play.Do("wait 3.5\nclick ButtonStart");
            // Half a second after Start the countdown shows 3.
            Assert.Contains("CountText: 3", play.Do("wait 0.5\nshow"));
            play.Do("wait 3.1");
            play.Until("tap left 2", () => Ui.CurrentUIState is WeightliftingLiftUIState, 200);
            // The Lift state is reached only once both bars have reached 95 or more.
            Assert.True(Ui.LeftPowerSliderController.value >= 95f && Ui.RightPowerSliderController.value >= 95f);
            play.Do("wait 0.6\nclick ButtonLift\nwait 0.6");
            Assert.IsType<WeightliftingHoldUIState>(Ui.CurrentUIState);
            play.Until("tap left 2", () => !(Ui.CurrentUIState is WeightliftingHoldUIState), 60);
            Assert.IsType<WeightliftingWinUIState>(Ui.CurrentUIState);
            // After 1.2 s the scoreboard records attempt 1 as the 50 lifted.
            Assert.Contains("Attempt1: 50", play.Do("wait 1.2\nshow"));

            // No lift in time: the second attempt is a failure.
            play.Do("wait 1.5\nclick ButtonTapForNextAttempt\nwait 1.5");
            Attempt(play, lift: false);
            Assert.IsType<WeightliftingLoseUIState>(Ui.CurrentUIState);
            Assert.Contains("Attempt2: X", play.Do("show"));
        }

        [Fact]
        public void ThreeAttemptsThenTheResultsAndTheLastWeightIsRemembered()
        {
            using var play = new Play().Boot().Enter(Discipline.Weightlifting);
            play.Do("wait 3.5");
            // Two increases from 50 give 52 for the first lift.
            Attempt(play, "click ButtonIncreaseWeight\nclick ButtonIncreaseWeight");
            play.Do("wait 1.5\nclick ButtonTapForNextAttempt\nwait 1.5");
            string second = play.Do("show");
            Assert.Contains("PLAYER 1   ATTEMPT 2", second);
            // After a lift the weight starts, and stays, above the best.
            Assert.Contains("ScoreBoardWeight: 53.00", second);
            // The next attempt starts at 53, one above the 52 already lifted, and Decrease cannot
            // take it below that.
            Assert.Contains("ScoreBoardWeight: 53.00", play.Do("click ButtonDecreaseWeight\nshow"));
            // The second attempt lifts 53 without changing the weight.
            Attempt(play);
            play.Do("wait 1.5\nclick ButtonTapForNextAttempt\nwait 1.5");
            // The third attempt starts at 54, one above 53, and four increases give 58.
            Attempt(play, "click ButtonIncreaseWeight\nclick ButtonIncreaseWeight\nclick ButtonIncreaseWeight\nclick ButtonIncreaseWeight");
            // On the final attempt the last-attempt button has no event triggers left.
            Assert.Empty(Ui.LastAttemptButton.GetComponent<UnityEngine.EventSystems.EventTrigger>().triggers);
            string results = play.Do("wait 3\nshow");
            Assert.Contains("Title: PLAYER 1", results);
            Assert.Contains("Attempt3: 58", results);
            // The best stored for weightlifting is the heaviest lift, 58.
            Assert.Equal(58f, Prefs.GetBest(Discipline.Weightlifting));

            // The next game offers the last weight lifted on its last-attempt button.
            play.Do("click ButtonRetry\nwait 4");
            // The true argument also finds the button's text while it is inactive.
            Assert.Equal("58.00", Ui.LastAttemptButton.GetComponentInChildren<TMPro.TextMeshProUGUI>(true).text);
        }

        [Fact]
        public void TwoPlayersTakeTurnsWithTheirOwnWeights()
        {
            using var play = new Play().Boot().Enter(Discipline.Weightlifting, twoPlayers: true);
            play.Do("wait 3.5");
            for (int round = 1; round <= 3; round++)
            {
                Assert.Contains("PLAYER 1   ATTEMPT " + round, play.Do("show"));
                // Player 1 adds one to the weight each round: 51, then 53 (52 + 1) and 55 (54 +
                // 1).
                Attempt(play, "click ButtonIncreaseWeight");
                play.Do("wait 1.5\nclick ButtonTapForNextAttempt\nwait 1.5");
                Assert.Contains("PLAYER 2   ATTEMPT " + round, play.Do("show"));
                Assert.True(GameObject.Find("Player2"));
                // A click plus a 0.1 s hold adds two, so player 2 lifts 52, 55 (53 + 2) and 58 (56
                // + 2), each counted from that player's own previous weight.
                Attempt(play, "click ButtonIncreaseWeight\npress ButtonIncreaseWeight\nwait 0.1\nrelease ButtonIncreaseWeight");
                if (round == 2)
                {
                    // Player 2's 55 shows a second plate, tinted on player 2's bar alone.
                    Assert.NotEqual(Color.white, GameObject.Find("WeightLeft2").transform.GetChild(1).GetComponent<SpriteRenderer>().color);
                    Assert.Equal(Color.white, GameObject.Find("WeightLeft").transform.GetChild(1).GetComponent<SpriteRenderer>().color);
                }
                // After the third round there is no next attempt to start, so the results follow
                // instead.
                if (round < 3) play.Do("wait 1.5\nclick ButtonTapForNextAttempt\nwait 1.5");
            }
            Assert.Equal(55f, PlayerPrefs.GetFloat("1PlayerLastAttempt"));
            Assert.Equal(58f, PlayerPrefs.GetFloat("2PlayerLastAttempt"));
            // Player 2's results are found through Player2Position and must list the three weights
            // in order.
            Assert.Equal(new float[] { 52, 55, 58 }, ResultHolder.Instance.CompetitionProcessData[ResultHolder.Instance.Player2Position].Results);
            string results = play.Do("wait 3\nshow");
            // Player 2 heads the results with a best of 58 against player 1's 55.
            Assert.Contains("Title: PLAYER 2", results);
        }

        [Fact]
        public void AnEarlierLiftButtonListenerDoesNotLiftDuringTheNextIntro()
        {
            using var play = new Play().Boot().Enter(Discipline.Weightlifting);
            play.Do("wait 3.5");
            Attempt(play);
            // After one lift, the second attempt is started and taken to the Lift state.
            play.Do("wait 1.5\nclick ButtonTapForNextAttempt\nwait 1.5\nclick ButtonStart\nwait 3.6");
            play.Until("tap left 2", () => Ui.CurrentUIState is WeightliftingLiftUIState, 200);
            // Unlike Attempt, Lift is clicked with no 0.6 s wait first, and the state must stay
            // Lift.
            play.Do("click ButtonLift");
            Assert.IsType<WeightliftingLiftUIState>(Ui.CurrentUIState);
        }

        [Fact]
        public void BothBarsFallingInOneFrameRecordOneFailure()
        {
            using var play = new Play().Boot().Enter(Discipline.Weightlifting);
            play.Do("wait 3.5\nclick ButtonStart\nwait 3.6");
            play.Until("tap left 2", () => Ui.CurrentUIState is WeightliftingLiftUIState, 200);
            play.Do("wait 0.6\nclick ButtonLift\nwait 0.6");
            // During the hold both bars are set near zero together, before the next wait, so both
            // give way in one step.
            Ui.LeftPowerSliderController.value = 0.0001f;
            Ui.RightPowerSliderController.value = 0.0001f;
            play.Do("wait 0.1");
            // The attempt counter moves from 1 to 2 only, so the double fall records a single
            // failure.
            Assert.Equal(2, ResultHolder.Instance.CurrentAttempt);
            Assert.Equal(2, Ui.attemptNumber1Player);
        }

        [Fact]
        public void TheLifterFallsToTheSideThatGaveWay()
        {
            using var play = new Play().Boot().Enter(Discipline.Weightlifting);
            play.Do("wait 3.5");
            // The first pass drops the left bar and the second the right, each in its own attempt.
            foreach (bool left in new[] { true, false })
            {
                play.Do("click ButtonStart\nwait 3.6");
                play.Until("tap left 2", () => Ui.CurrentUIState is WeightliftingLiftUIState, 200);
                play.Do("wait 0.6\nclick ButtonLift\nwait 0.6");
                (left ? Ui.LeftPowerSliderController : Ui.RightPowerSliderController).value = 0.0001f;
                play.Do("wait 0.1");
                Assert.IsType<WeightliftingLoseUIState>(Ui.CurrentUIState);
                // A left-bar failure leaves the lifter's x scale at 4, and a right-bar failure
                // mirrors it to -4.
                Assert.Equal(left ? 4f : -4f, CompetitionControllerWeightlifting.Instance.weightliftingPlayerController.transform.localScale.x);
                // The next attempt is started so the second pass begins from the weight screen.
                play.Do("wait 1.5\nclick ButtonTapForNextAttempt\nwait 1.5");
            }
        }
    }
}
