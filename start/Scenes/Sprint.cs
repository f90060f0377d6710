using System.Linq;
using UnityEngine;

namespace Start
{
    public static partial class Scenes
    {
        /// <summary>
        /// A race's HUD: the one-player and two-player panels with their timers and speedometers,
        /// and the pause button.
        /// </summary>
        internal static T RaceHud<T>(Transform canvas) where T : UICompetition
        {
            T ui = Obj(typeof(T).Name, canvas).AddComponent<T>();
            GameObject single = Obj("PanelSingle", ui.transform);
            Set(ui, "panelSingle", single);
            Set(ui, "panelSingleAnim", single.AddComponent<Animator>());
            Set(ui, "timerText", Text("TimerText", single.transform));
            Set(ui, "speedometerFill", Image("SpeedometerFill", single.transform));
            GameObject two = Obj("PanelDouble", ui.transform);
            Set(ui, "panelDouble", two);
            Set(ui, "panelDoubleAnim", two.AddComponent<Animator>());
            Set(ui, "timerTextP1", Text("TimerTextP1", two.transform));
            Set(ui, "timerTextP2", Text("TimerTextP2", two.transform));
            Set(ui, "speedometerFillP1", Image("SpeedometerFillP1", two.transform));
            Set(ui, "speedometerFillP2", Image("SpeedometerFillP2", two.transform));
            Button("ButtonPause", ui.transform, "II", ui.ButtonPause);
            return ui;
        }

        /// <summary>
        /// The 100 m: the competition with its HUD, judge and finish, player 1 and 2, three CPU
        /// runners in the lanes, the camera, the pads and the keyboard input.
        /// </summary>
        static void BuildSprint()
        {
            Transform canvas = Obj("Canvas").transform;
            CompetitionController100Run competition = Obj("CompetitionController").AddComponent<CompetitionController100Run>();
            Judge(competition, Assets.Races[Discipline.Sprint].metres * Assets.METER);
            competition.StartPositions = Lanes(4);

            competition.ui = RaceHud<UI100M>(canvas);

            PlayerController100Run[] players = new PlayerController100Run[2];
            for (int i = 0; i < 2; i++)
            {
                players[i] = Athlete<PlayerController100Run, Run100Animator>("Player" + (i + 1), null, i == 1, competition.meta, Assets.Blank("SprinterMale"), Assets.Blank("SprinterFemale"));
                Pads(Controls(competition.ui, i), players[i], competition, i == 0 ? "" : "P2");
            }
            Set(competition, "p1", players[0].animator);
            Set(competition, "p2", players[1].animator);
            Set(competition, "ghosts", Enumerable.Range(1, 3).Select(i => Ghost<GhostController100Run, GhostRun100Animator>("Cpu" + i, null).animator).ToArray());

            InputJavelinWebgl keys = Obj("KeyboardInput").AddComponent<InputJavelinWebgl>();
            Set(keys, "playerControllerP1", players[0]);
            Set(keys, "playerControllerP2", players[1]);

            CameraController cameraMan = Camera(competition);
            CameraTarget<CameraTargetBehaviour>(cameraMan, players[0].transform, players[1].transform, false);
            Parallax(cameraMan);
        }
    }
}
