/*
 * Builds the middle-distance race scene in one pass. Judge goes first, because it creates
 * competition.meta, the finish point that the athletes, the camera and the mini map all read
 * later. The HUD has to exist before the players, since Controls looks up each player's pad parent
 * under it. Each player and CPU runner passes its animator to the competition. The camera target
 * and the mini map keep the runners' transforms, so they follow the players and the three CPU
 * runners between the start line and the finish.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    public static partial class Scenes
    {
        /// <summary>
        /// The 800 m: three environments, player 1 and 2, three CPU runners, the pads, the camera
        /// target with its runner markers, and the mini map.
        /// </summary>
        static void BuildMiddleDistance()
        {
            Transform canvas = Obj("Canvas").transform;
            CompetitionControllerMiddleDistanceRunning competition = Obj("CompetitionController").AddComponent<CompetitionControllerMiddleDistanceRunning>();
            // The finish sits at the race's length in metres multiplied by Assets.METER.
            Judge(competition, Assets.Races[Discipline.MiddleDistanceRunning].metres * Assets.METER);
            competition.ui = RaceHud<UI100M>(canvas);
            // With the defaults (top 0.3, step 0.25), the lanes are y = 0.3, 0.05, -0.2 and -0.45.
            competition.StartPositions = Lanes(4);
            competition.Environment = Enumerable.Range(1, 3).Select(i => Obj("Environment" + i)).ToArray();

            PlayerControllerMiddleDistanceRunning[] players = new PlayerControllerMiddleDistanceRunning[2];
            for (int i = 0; i < 2; i++)
            {
                // Only the second player gets isPlayer2. Acceleration is lowered from the default
                // 0.12 to 0.1; baseSpeed 1, minSpeed 0.5 and drag 1 keep their defaults.
                players[i] = Athlete<PlayerControllerMiddleDistanceRunning, Run100Animator>("Player" + (i + 1), null, i == 1, competition.meta, Assets.Blank("RunnerMale"), Assets.Blank("RunnerFemale"), acceleration: 0.1f);
                // If the HUD has no PanelPlayer1 or PanelPlayer2, player 1's pads go on the canvas
                // and player 2's under PanelDouble. The suffix "P2" keeps player 2's pad names
                // apart.
                Pads(Controls(competition.ui, i), players[i], competition, i == 0 ? "" : "P2");
            }
            Set(competition, "p1", players[0].animator);
            Set(competition, "p2", players[1].animator);
            // The ghost controllers are kept in this array, and not only their animators, because
            // the mini map below needs their transforms.
            GhostControllerMiddleDistanceRunning[] ghosts = Enumerable.Range(1, 3).Select(i => Ghost<GhostControllerMiddleDistanceRunning, GhostMiddleDistanceRunningAnimator>("Cpu" + i, null)).ToArray();
            Set(competition, "ghosts", ghosts.Select(g => g.animator).ToArray());

            CameraController cameraMan = Camera(competition);
            MiddleDistanceRunningCameraTargetBehaviour target = Obj("CameraTarget").AddComponent<MiddleDistanceRunningCameraTargetBehaviour>();
            Set(target, "target1", players[0].transform);
            Set(target, "target2", players[1].transform);
            Set(target, "cameraControler", cameraMan);
            // Each marker is parented to its player, so it moves with that runner.
            target.markerP1 = Add<SpriteRenderer>("MarkerP1", players[0].transform).gameObject;
            target.markerP2 = Add<SpriteRenderer>("MarkerP2", players[1].transform).gameObject;
            // The camera follows this target. It gets the same fields CameraTarget<T> would set,
            // apart from isTechnical, which is left unset here.
            cameraMan.cameraTarget = target.transform;

            // The mini map controller sits on player 1's slider; the other four sliders are
            // created as its children.
            MiniMapController map = Add<Slider>("MiniMap", canvas).gameObject.AddComponent<MiniMapController>();
            map.player1Transform = players[0].transform;
            map.player2Transform = players[1].transform;
            map.ghost1Transform = ghosts[0].transform;
            map.ghost2Transform = ghosts[1].transform;
            map.ghost3Transform = ghosts[2].transform;
            map.startLinePosition = Obj("StartLine").transform;
            map.finishLinePosition = competition.meta;
            map.sliderP2 = Add<Slider>("MiniMapP2", map.transform);
            map.sliderB1 = Add<Slider>("MiniMapCpu1", map.transform);
            map.sliderB2 = Add<Slider>("MiniMapCpu2", map.transform);
            map.sliderB3 = Add<Slider>("MiniMapCpu3", map.transform);
        }
    }
}
