/*
 * Builds the long-jump scene in the same order as the javelin: the competition controller with its
 * ground level, the technical HUD, two players with shadows and hold-to-jump buttons, the camera,
 * and then the base track background, which the competition keeps in bgController. Each player
 * gets a single trigger-driven controller, which serves as both the male and the female animation.
 */
using UnityEngine;

namespace Start
{
    public static partial class Scenes
    {
        /// <summary>
        /// The long jump: the take-off board, the sand's level, player 1 and 2 with their shadows,
        /// the jump button, the pads, the track background, the attempt card.
        /// </summary>
        static void BuildLongJump()
        {
            Transform canvas = Obj("Canvas").transform;
            CompetitionControllerLongJump competition = Obj("CompetitionController").AddComponent<CompetitionControllerLongJump>();
            competition.isTechnical = true;
            Judge(competition, 6f);
            competition.groundLevel = Obj("GroundLevel").transform;
            // The ground level sits just below zero, at y = -0.01, higher than the javelin's -0.3.
            competition.groundLevel.position = new Vector3(0, -0.01f, 0);

            UILongJump ui = TechnicalHud<UILongJump>(canvas);
            competition.ui = ui;

            PlayerControllerLongJump[] players = new PlayerControllerLongJump[2];
            for (int i = 0; i < 2; i++)
            {
                // A new controller for each player, passed twice so that the male and female slots
                // share it.
                RuntimeAnimatorController jumper = Assets.Triggers("Jumper", "Run", "Jump", "Fail", "FailEasterEgg");
                players[i] = Athlete<PlayerControllerLongJump, LongJumpAnimator>("Player" + (i + 1), null, i == 1, competition.meta, jumper, jumper);
                PlayerControllerLongJump p = players[i];
                p.jumpMultiplier = 2f;
                p.angleSpeed = 30f;
                p.ShadowTransform = Add<SpriteRenderer>("Shadow", p.transform).transform;
                // Slow motion for a take-off between 18 and 26 degrees, fast, close to the board.
                p.minAngle = 18f;
                p.maxAngle = 26f;
                p.speedThreshold = 2f;
                p.minDistance = 0.35f;
                p.targetTimescale = 0.3f;
                p.slowDownDuration = 0.2f;
                p.slowDownSpeed = 0.15f;
                p.speedUpDuration = 0.6f;
                p.speedUpSpeed = 0.5f;
                Transform panel = Controls(ui, i);
                Pads(panel, p, competition, i == 0 ? "" : "P2");
                string jump = i == 0 ? "ButtonJump" : "ButtonJumpP2";
                // The button is created with no click listener, and the jump is then driven by the
                // press and release entries that AddHold adds.
                Button(jump, panel, "JUMP", null);
                AddHold(jump, panel, p.JumpButtonPressed, p.JumpButtonReleased);
            }
            Set(competition, "p1", players[0].animator);
            Set(competition, "p2", players[1].animator);
            Set(competition, "ghosts", new Animator[0]);

            CameraController cameraMan = Camera(competition);
            CameraTarget<LongJumpCameraTargetBehaviour>(cameraMan, players[0].transform, players[1].transform, true);
            // Background is given the base element type here, so its type test for
            // JavelinBackgroundElementData fails and no distance marks are made.
            competition.bgController = Background<BackgroundController, BackgroundElementData>(players[0].transform, players[1].transform);
        }
    }
}
