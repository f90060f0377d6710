/*
 * Checks pole vault: the bar height panel, what a vault scores, and turn order for two players.
 * Vault plays one attempt through OK, run-up and an optional jump, and PlayerResult reads a stored
 * attempt from ResultHolder, where a cleared bar stores its height and a foul stores -1.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PoleVaultTests
    {
        /// <summary>
        /// Vaulters are named Player1 and Player2 in the scene.
        /// </summary>
        static PlayerControllerPoleVault Vaulter(int player) => Play.Find<PlayerControllerPoleVault>("Player" + player);

        /// <summary>
        /// Attempts count from 1 and are stored from index 0; the row is the one at the given
        /// player's position in CompetitionProcessData.
        /// </summary>
        static float PlayerResult(int attempt, bool isPlayer2 = false)
        {
            var holder = ResultHolder.Instance;
            return holder.CompetitionProcessData[isPlayer2 ? holder.Player2Position : holder.Player1Position].Results[attempt - 1];
        }

        /// <summary>OK on the height panel, the run-up, and the jump button a moment into the plant (or never).</summary>
        static void Vault(Play play, int player = 1, bool jump = true)
        {
            // 1.2 seconds lets the height panel come up before OK is pressed.
            play.Do("wait 1.2\nclick ButtonOk");
            var vaulter = Vaulter(player);
            // Player 1 runs with two left taps per step, and player 2 with one click on each of
            // its own pads.
            string pads = player == 1 ? "tap left 2" : "click PadLeftP2\nclick PadRightP2";
            string button = player == 1 ? "ButtonJump" : "ButtonJumpP2";
            // Runs up, at most 400 steps, until the vaulter reaches the state where the jump can
            // be made.
            play.Until(pads, () => vaulter.CurrentState == vaulter.prepareJumpState);
            // The jump is pressed 0.15 seconds into that state; with jump false the plant goes on
            // with no jump.
            if (jump) play.Do($"wait 0.15\npress {button}\nrelease {button}");
            // Six seconds lets the vault and its landing finish before results are read.
            play.Do("wait 6");
        }

        [Fact]
        public void TheBarGoesFromFourToNineNineAndHoldingRepeats()
        {
            using var play = new Play().Boot().Enter(Discipline.PoleVault);
            // The bar starts at 6.00 m, and one click raises it 0.10 m.
            Assert.Contains("HeightText: 6.00 m", play.Do("wait 0.2\nshow"));
            Assert.Contains("HeightText: 6.10 m", play.Do("click ButtonIncreaseHeight\nshow"));
            // Holding a button repeats the step; three seconds held stops at the top of 9.90 m, or
            // at the floor of 4.00 m going down.
            Assert.Contains("HeightText: 9.90 m", play.Do("press ButtonIncreaseHeight\nwait 3\nrelease ButtonIncreaseHeight\nshow"));
            Assert.Contains("HeightText: 9.80 m", play.Do("click ButtonDecreaseHeight\nshow"));
            // The bar moves up and down only.
            Assert.Equal(0f, GameObject.Find("BarHolder").transform.position.z);
            Assert.Contains("HeightText: 4.00 m", play.Do("press ButtonDecreaseHeight\nwait 3\nrelease ButtonDecreaseHeight\nshow"));
            // OK closes the panel and the chosen height, 4.10 m after one step up from the floor,
            // becomes the attempt height.
            string started = play.Do("click ButtonIncreaseHeight\nclick ButtonOk\nshow");
            Assert.DoesNotContain("ButtonOk", started);
            Assert.Contains("DistanceP1: 4.10 m", started);
        }

        [Fact]
        public void AClearedBarCountsAKnockedBarOrAMissedJumpIsAFoul()
        {
            using var play = new Play().Boot().Enter(Discipline.PoleVault);
            Vault(play);
            // A normal vault at the default 6 m clears the bar and stores 6.
            Assert.Equal(6f, PlayerResult(1));

            // The bar is held up to 9.90 m before this vault, which knocks it: the attempt stores
            // -1 and the bar ends below 0.45.
            play.Do("click ButtonTapForNextAttempt\nwait 1.2\npress ButtonIncreaseHeight\nwait 3\nrelease ButtonIncreaseHeight");
            Vault(play);
            Assert.Equal(-1f, PlayerResult(2));
            Assert.True(Play.Find<Transform>("Bar").position.y < 0.45f);

            play.Do("click ButtonTapForNextAttempt");
            // A vault with no jump is a foul too, stored as -1 and shown with the fail animation.
            Vault(play, jump: false);
            Assert.Equal(-1f, PlayerResult(3));
            Assert.True(Vaulter(1).animator.GetCurrentAnimatorStateInfo(0).IsName("MalePoleVaultJumpFail"));
            // After three attempts the results show X for the foul, and the saved best is the only
            // cleared height, 6.
            string results = play.Do("wait 3\nshow");
            Assert.Contains("Title: PLAYER 1", results);
            Assert.Contains("Attempt3: X", results);
            Assert.Equal(6f, Prefs.GetBest(Discipline.PoleVault));
        }

        [Fact]
        public void TwoPlayersTakeTurnsThreeVaultsEach()
        {
            using var play = new Play().Boot().Enter(Discipline.PoleVault, twoPlayers: true);
            // Player 1 goes first in every round and the turns alternate; every vault clears 6 m.
            for (int round = 1; round <= 3; round++)
            {
                foreach (int player in new[] { 1, 2 })
                {
                    play.Do("wait 0.7");
                    Assert.True(ResultHolder.Instance.P1Turn == (player == 1));
                    Vault(play, player);
                    Assert.Equal(6f, PlayerResult(round, player == 2));
                    // The last vault of round 3 is followed by no next-attempt click, since the
                    // results come after it.
                    if (round < 3 || player == 1) play.Do("click ButtonTapForNextAttempt");
                }
            }
            Assert.Contains("Title: PLAYER 2", play.Do("wait 3\nshow"));
        }
    }
}
