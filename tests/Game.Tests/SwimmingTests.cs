/*
 * Drives the swimming event through the Play harness with newline-separated commands (wait, swipe,
 * click, show) and checks scene objects, the swimmer controller, saved preferences and the text
 * that show returns. The tests cover the speed a swipe adds and a single-player race run to its
 * results and stored best, two players on separate swipe panels and gauges, a swipe counted as a
 * false start, and when the shark appears according to a stored race counter.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class SwimmingTests
    {
        [Fact]
        public void SwipesSwimTheRaceToTheResults()
        {
            // The using declaration disposes the harness when the test ends, after Boot and Enter
            // have put the game into a one-player swimming race.
            using var play = new Play().Boot().Enter(Discipline.Swimming);
            var swimmer = Play.Find<PlayerControllerSwimming50>("Player1");
            // One swipe is made after the 6.2 s start, and speed is read only after it, so the
            // difference below measures exactly the second swipe.
            play.Do("wait 6.2\nswipe SwipePanel");
            float before = swimmer.speedFactor;
            play.Do("swipe SwipePanel");
            // A whole swipe pushes 3 + 2 + 1 times the acceleration, less a few frames of drag.
            Assert.InRange(swimmer.speedFactor - before, 0.4f, 0.6f);
            // Moving back over an element already hidden counts no second swipe.
            GameObject first = GameObject.Find("SwipePanel").transform.GetChild(0).gameObject;
            EventSystem.Send(first, EventTriggerType.PointerEnter);
            before = swimmer.speedFactor;
            // No wait command lies between the two reads, so any change in speed here could only
            // come from this second PointerEnter.
            EventSystem.Send(first, EventTriggerType.PointerEnter);
            Assert.Equal(before, swimmer.speedFactor);

            // Swipes are repeated, 0.4 s apart, until the swimmer's state is its finish state.
            play.Until("swipe SwipePanel\nwait 0.4", () => swimmer.CurrentState == swimmer.finishState);
            // The 10 s wait gives the results screen time to appear before show captures the text.
            string results = play.Do("wait 10\nshow");
            Assert.Contains("ResultsP1Position:", results);
            // The stored best for swimming must be a race time between 20 and 40.
            Assert.InRange(Prefs.GetBest(Discipline.Swimming), 20f, 40f);
        }

        [Fact]
        public void TwoPlayersSwimWithTheirOwnPanels()
        {
            using var play = new Play().Boot().Enter(Discipline.Swimming, twoPlayers: true);
            play.Do("wait 0.1");
            // In two-player mode no CPU swimmer named Cpu1 is in the scene.
            Assert.False(GameObject.Find("Cpu1"));
            string commands = "wait 6.1\nswipe SwipePanel";
            // Player 2 gets four swipes, 0.2 s apart, against player 1's single swipe, so player
            // 2's gauge should end up fuller.
            for (int i = 0; i < 4; i++) commands += "\nswipe SwipePanelP2\nwait 0.2";
            play.Do(commands);
            // Each player's speed fills that player's own gauge.
            Assert.True(Play.Find<Image>("SpeedometerFillP2").fillAmount > Play.Find<Image>("SpeedometerFillP1").fillAmount);
            commands = "";
            // Each of the 70 rounds gives both players one swipe, player 2 first, and lasts 0.7 s,
            // which is 49 s of racing.
            for (int i = 0; i < 70; i++) commands += "\nswipe SwipePanelP2\nwait 0.2\nswipe SwipePanel\nwait 0.5";
            string results = play.Do(commands + "\nwait 10\nshow");
            Assert.True(results.IndexOf("ResultsP2Position: 1st") >= 0, results);
            // Player 2's first-place line must come before player 1's second-place line in the
            // results text.
            Assert.True(results.IndexOf("ResultsP2Position: 1st") < results.IndexOf("ResultsP1Position: 2nd"));
        }

        [Fact]
        public void ASwipeAfterGetSetIsAFalseStart()
        {
            using var play = new Play().Boot().Enter(Discipline.Swimming);
            // A swipe 3.2 s after entering gives no false start; another swipe 1.5 s later, at 4.7
            // s, shows the judge's FALSE START.
            Assert.DoesNotContain("FALSE START", play.Do("wait 3.2\nswipe SwipePanel\nshow"));
            Assert.Contains("JudgeText: FALSE START!", play.Do("wait 1.5\nswipe SwipePanel\nshow"));
            // That single false start is counted once as a player 1 failure.
            Assert.Equal(1, ExperienceController.Instance.NumberOfPlayer1Fails);
        }

        [Fact]
        public void TheSharkShowsEverySixthRace()
        {
            using var play = new Play().Boot();
            // The shark counter is set to 4 before the race is entered, so the value is in place
            // when the race reads it.
            Prefs.SetInt("SharkOccurenceNumber", 4);
            play.Enter(Discipline.Swimming);
            play.Do("wait 2");
            Assert.False(GameObject.Find("Shark(Clone)"));
            // Retrying from the pause menu starts the next race; after it the counter reads 0 and
            // a shark has been spawned.
            play.Do("click ButtonPause\nclick ButtonPauseRetry\nwait 1.5");
            Assert.Equal(0, Prefs.GetInt("SharkOccurenceNumber"));
            Assert.True(GameObject.Find("Shark(Clone)"));
        }
    }
}
