using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    public static partial class Scenes
    {
        /// <summary>
        /// A player's swipe panel: the supervisor, its graphic, and the strip whose elements a
        /// swipe passes over in order. Player 1's strip is SwipePanel, player 2's SwipePanelP2.
        /// </summary>
        internal static void SwipePanel<TSupervisor, TStrip, TElement>(Transform canvas, BasePlayerController player, string suffix)
            where TSupervisor : MonoBehaviour where TStrip : MonoBehaviour where TElement : MonoBehaviour
        {
            TSupervisor supervisor = Obj("PanelSupervisor" + suffix, canvas).AddComponent<TSupervisor>();
            Set(supervisor, "playerController", player);
            Image graphic = Image("SwipePanelGraphic" + suffix, supervisor.transform);
            TStrip strip = Obj("SwipePanel" + suffix, graphic.transform).AddComponent<TStrip>();
            for (int i = 0; i < 5; i++) Obj("SwipeElement" + (i + 1), strip.transform).AddComponent<Image>().gameObject.AddComponent<TElement>();
        }

        /// <summary>
        /// The 50 m swimming: four lanes, player 1 and 2 with their swipe panels, three CPU
        /// swimmers, the camera.
        /// </summary>
        static void BuildSwimming()
        {
            Transform canvas = Obj("Canvas").transform;
            CompetitionController50Swimming competition = Obj("CompetitionController").AddComponent<CompetitionController50Swimming>();
            Judge(competition, Assets.Races[Discipline.Swimming].metres * Assets.METER);
            competition.ui = RaceHud<UISwimming>(canvas);
            competition.StartPositions = Lanes(4);

            PlayerControllerSwimming50[] players = new PlayerControllerSwimming50[2];
            for (int i = 0; i < 2; i++)
            {
                players[i] = Athlete<PlayerControllerSwimming50, SwimmingAnimator>("Player" + (i + 1), null, i == 1, competition.meta, Assets.Blank("SwimmerMale"), Assets.Blank("SwimmerFemale"), 0.2f, 0.3f, 0.1f, 0.8f);
                SwipePanel<SwimmingPanelSupervisor, SwimmingSwipingPanelController, SwimmingSwipingPanelElementController>(Controls(competition.ui, i), players[i], i == 0 ? "" : "P2");
            }
            Set(competition, "p1", players[0].animator);
            Set(competition, "p2", players[1].animator);
            Set(competition, "ghosts", Enumerable.Range(1, 3).Select(i => Ghost<GhostControllerSwimming50, GhostSwimmingAnimator>("Cpu" + i, null).animator).ToArray());

            CameraController cameraMan = Camera(competition);
            CameraTarget<CameraTargetBehaviour>(cameraMan, players[0].transform, players[1].transform, false);
        }
    }
}
