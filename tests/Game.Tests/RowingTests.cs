/*
 * Checks rowing: the start lamps, swiping to row, false starts, and which lanes get start flags,
 * holding guys and finish flags. Lamps reads the lamp animator's state, and Shown lists which
 * numbered objects 1 to 4 exist in the scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RowingTests
    {
        /// <summary>
        /// Compares the state on animator layer 0 with the given state name.
        /// </summary>
        static bool Lamps(string state) => GameObject.Find("StartLamps").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);

        /// <summary>
        /// GameObject.Find gives null for a missing number, so only the lanes whose object is
        /// present are kept.
        /// </summary>
        static int[] Shown(string name) => Enumerable.Range(1, 4).Where(i => GameObject.Find(name + i)).ToArray();

        [Fact]
        public void TheLampsCountDownSwipesRowAndTheLaneFlagComesUpAtTheFinish()
        {
            using var play = new Play().Boot().Enter(Discipline.Rowing);
            // 3.2 seconds in the lamps are red; three seconds later they are green and the holding
            // guy of lane 1 lets go.
            play.Do("wait 3.2");
            Assert.True(Lamps("LightRed"));
            play.Do("wait 3");
            Assert.True(Lamps("LightGreen"));
            Assert.True(GameObject.Find("HoldingGuy1").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("HoldingGuyRelease"));
            Assert.Empty(Shown("FinishFlag"));

            var boat = Play.Find<PlayerControllerRowing>("Player1");
            // One swipe every half second, at most 400 times, until the boat reaches its finish
            // state.
            play.Until("swipe SwipePanel\nwait 0.5", () => boat.CurrentState == boat.finishState);
            // The lane comes from the boat's height on the track; one is added because the flag
            // names count from 1.
            int lane = ((CompetitionControllerRowing)CompetitionControllerTrack.Instance).GetTrackPosition(boat.transform.position.y) + 1;
            // Only the finishing boat's own lane raises its flag.
            Assert.Equal(new[] { lane }, Shown("FinishFlag"));
            string results = play.Do("wait 10\nshow");
            Assert.Contains("ResultsP1Position: 1st", results);
            Assert.Contains("BestText: " + Prefs.GetBest(Discipline.Rowing).ToString("N2") + "s", results);
        }

        [Fact]
        public void TwoPlayersRowAndOnlyTheirLanesHaveFlagsAndHolders()
        {
            using var play = new Play().Boot().Enter(Discipline.Rowing, twoPlayers: true);
            play.Do("wait 0.1");
            Assert.False(GameObject.Find("Cpu1"));
            // With two players there is no CPU boat, and the two lanes that get start flags are
            // the ones that get holding guys.
            Assert.Equal(2, Shown("StartFlag").Length);
            Assert.Equal(Shown("StartFlag"), Shown("HoldingGuy"));
            var p1 = Play.Find<PlayerControllerRowing>("Player1");
            play.Do("wait 6.1");
            // Each round player 2 swipes first, 0.2 seconds before player 1, and the race should
            // end with player 2 in first place.
            play.Until("swipe SwipePanelP2\nwait 0.2\nswipe SwipePanel\nwait 0.5", () => p1.CurrentState == p1.finishState);
            string results = play.Do("wait 10\nshow");
            Assert.True(results.IndexOf("ResultsP2Position: 1st") >= 0, results);
            Assert.True(results.IndexOf("ResultsP2Position: 1st") < results.IndexOf("ResultsP1Position: 2nd"));
        }

        [Fact]
        public void ASwipeBeforeTheGreenLampIsAFalseStart()
        {
            using var play = new Play().Boot().Enter(Discipline.Rowing);
            // A swipe 4.7 seconds in comes before green, so it is called a false start and counted
            // as one fail.
            Assert.Contains("JudgeText: FALSE START!", play.Do("wait 4.7\nswipe SwipePanel\nshow"));
            Assert.False(Lamps("LightGreen"));
            Assert.Equal(1, ExperienceController.Instance.NumberOfPlayer1Fails);
        }
    }
}
