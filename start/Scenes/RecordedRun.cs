using UnityEngine;

namespace Start
{
    public static partial class Scenes
    {
        /// <summary>
        /// The recorded-run test scene: the starter's commands, a timer, a speedometer and the best
        /// time, and a ghost that replays the recorded run.
        /// </summary>
        static void BuildRecordedRun()
        {
            Transform canvas = Obj("Canvas").transform;
            CompetitionController competition = Add<CompetitionController>("CompetitionController");
            var commandText = Text("CommandText", canvas);
            commandText.gameObject.AddComponent<Animator>();
            Set(competition, "starterCommands", new[] { "On your marks", "Get set", "Go!" });
            Set(competition, "commandText", commandText);
            Set(competition, "timerText", Text("TimerText", canvas, "0.000s"));
            Set(competition, "speedometerText", Text("SpeedometerText", canvas, "0.0km/h"));
            Set(competition, "bestTimeText", Text("BestTimeText", canvas));

            GhostController ghost = Add<GhostController>("Ghost");
            ghost.animator = Add<Animator>("GhostAnimator", ghost.transform);
        }
    }
}
