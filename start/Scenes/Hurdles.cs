using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Start
{
    public static partial class Scenes
    {
        /// <summary>
        /// The hurdler: "Jump" plays the jump, whose events raise the hurdling flag at take-off and
        /// drop it on landing, then back to running.
        /// </summary>
        static RuntimeAnimatorController Hurdler(string name)
        {
            RuntimeAnimatorController c = new RuntimeAnimatorController { name = name, defaultState = "Run" };
            c.states.Add(new AnimatorState { name = "Run", loop = true });
            AnimatorState jump = new AnimatorState { name = "Jump", length = 0.5f, next = "Run" };
            jump.events.Add(new AnimationEvent { time = 0.02f, functionName = "startHurdling" });
            jump.events.Add(new AnimationEvent { time = 0.48f, functionName = "stopHurdling" });
            c.states.Add(jump);
            c.transitions.Add(new AnimatorTransition { to = "Jump", trigger = "Jump" });
            return c;
        }

        /// <summary>
        /// The 110 m hurdles: four lanes, each a start and a line of ten hurdles; player 1 and 2,
        /// three CPU hurdlers, the pads and the jump buttons.
        /// </summary>
        static void BuildHurdles()
        {
            Transform canvas = Obj("Canvas").transform;
            CompetitionController110Hurdles competition = Obj("CompetitionController").AddComponent<CompetitionController110Hurdles>();
            Judge(competition, Assets.Races[Discipline.Hurdles].metres * Assets.METER);
            competition.ui = RaceHud<UIHurdles>(canvas);
            competition.StartPositions = Lanes(4);
            competition.Hurdles = competition.StartPositions.Select((lane, i) =>
            {
                Transform line = Obj("HurdlesLine" + (i + 1)).transform;
                for (int h = 0; h < 10; h++)
                {
                    Animator hurdle = Animator("Hurdle" + (h + 1), line, Assets.Triggers("Hurdle", "Standing", "Fall"));
                    // On the spots the runners judge them at: 1.8222 and every 1.3333 after.
                    hurdle.transform.position = new Vector3(1.8222f + h * 1.3333f, lane.y, 0);
                }
                return line;
            }).ToList();

            PlayerController110Hurdles[] players = new PlayerController110Hurdles[2];
            for (int i = 0; i < 2; i++)
            {
                players[i] = Athlete<PlayerController110Hurdles, Hurdles110Animator>("Player" + (i + 1), null, i == 1, competition.meta, Hurdler("HurdlerMale"), Hurdler("HurdlerFemale"));
                Transform controls = Controls(competition.ui, i);
                Pads(controls, players[i], competition, i == 0 ? "" : "P2");
                Button(i == 0 ? "ButtonJump" : "ButtonJumpP2", controls, "JUMP", players[i].JumpButton);
            }
            Set(competition, "p1", players[0].animator);
            Set(competition, "p2", players[1].animator);
            Set(competition, "ghosts", Enumerable.Range(1, 3).Select(i => Ghost<GhostControllerHurdles110, GhostHurdles110Animator>("Cpu" + i, null).animator).ToArray());

            CameraController cameraMan = Camera(competition);
            CameraTarget<CameraTargetBehaviour>(cameraMan, players[0].transform, players[1].transform, false);
            Parallax(cameraMan);
        }
    }
}
