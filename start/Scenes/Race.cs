using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    /// <summary>Pieces every competition scene is made of, wired as the scenes wire them.</summary>
    public static partial class Scenes
    {
        /// <summary>
        /// An athlete: the controller on a parent, its sprites, the Animator child with its event
        /// script, and the pace of its taps: the speed they give and the drag that takes it away.
        /// </summary>
        internal static T Athlete<T, TEvents>(string name, Transform parent, bool isPlayer2, Transform meta, RuntimeAnimatorController male, RuntimeAnimatorController female,
            float baseSpeed = 1f, float minSpeed = 0.5f, float acceleration = 0.12f, float drag = 1f)
            where T : BasePlayerController where TEvents : MonoBehaviour
        {
            T player = Obj(name, parent).AddComponent<T>();
            player.isPlayer2 = isPlayer2;
            player.meta = meta;
            player.baseSpeed = baseSpeed;
            player.minSpeed = minSpeed;
            player.accelerationFactor = acceleration;
            player.dragFactor = drag;
            player.breakingtime = 2f;
            player.bodyRenderer = Add<SpriteRenderer>("Body", player.transform);
            player.shirtRenderer = Add<SpriteRenderer>("Shirt", player.transform);
            player.shortsRenderer = Add<SpriteRenderer>("Shorts", player.transform);
            player.animMale = male;
            player.animFemale = female;
            player.animator = Animator(name + "Animator", player.transform, male);
            if (typeof(TEvents) != typeof(MonoBehaviour))
            {
                TEvents events = player.animator.gameObject.AddComponent<TEvents>();
                Set(events, "playerController", player);
            }
            return player;
        }

        /// <summary>A CPU athlete, made as the players are.</summary>
        internal static T Ghost<T, TEvents>(string name, Transform parent) where T : BaseGhostController where TEvents : MonoBehaviour
        {
            T ghost = Obj(name, parent).AddComponent<T>();
            ghost.bodyRenderer = Add<SpriteRenderer>("Body", ghost.transform);
            ghost.shirtRenderer = Add<SpriteRenderer>("Shirt", ghost.transform);
            ghost.shortsRenderer = Add<SpriteRenderer>("Shorts", ghost.transform);
            ghost.animMale = Assets.Blank("GhostMale");
            ghost.animFemale = Assets.Blank("GhostFemale");
            ghost.animator = Animator(name + "Animator", ghost.transform, ghost.animMale);
            Set(ghost.animator.gameObject.AddComponent<TEvents>(), "ghostController", ghost);
            return ghost;
        }

        /// <summary>The judge's words and Animator, the finish (meta) and the starter's commands.</summary>
        internal static void Judge(CompetitionControllerTrack competition, float metaX)
        {
            competition.JudgeAnimatorController = Animator("Judge", competition.transform);
            competition.JudgeText = Add<TextMeshProUGUI>("JudgeText", competition.JudgeAnimatorController.transform);
            competition.meta = Obj("Meta", competition.transform).transform;
            competition.meta.position = new Vector3(metaX, 0, 0);
            Set(competition, "starterCommands", new[] { "ON YOUR MARKS", "GET SET", "GO!" });
        }

        /// <summary>The competition camera following its target, with a PID on the way.</summary>
        internal static CameraController Camera(CompetitionControllerTrack competition)
        {
            CameraController cameraMan = Obj("CameraMan").AddComponent<CameraController>();
            cameraMan.myCamera = Add<Camera>("MainCamera", cameraMan.transform);
            cameraMan.myCamera.gameObject.AddComponent<Animator>().runtimeAnimatorController = Assets.Triggers("CameraZoom", "Idle", "ZoomIn", "ZoomOut");
            cameraMan.myCamera.tag = "MainCamera";
            cameraMan.myCamera.orthographicSize = 1.2f;
            cameraMan.pid = new PID(4f, 0f, 0.05f);
            cameraMan.animator = cameraMan.gameObject.AddComponent<Animator>();
            cameraMan.meta = competition.meta;
            cameraMan.ThresholdY = 2f;
            competition.cameraMan = cameraMan;
            return cameraMan;
        }

        /// <summary>The target between the two athletes that the camera follows.</summary>
        internal static T CameraTarget<T>(CameraController cameraMan, Transform p1, Transform p2, bool isTechnical) where T : CameraTargetBehaviour
        {
            T target = Obj("CameraTarget").AddComponent<T>();
            Set(target, "target1", p1);
            Set(target, "target2", p2);
            Set(target, "cameraControler", cameraMan);
            Set(target, "isTechnical", isTechnical);
            cameraMan.cameraTarget = target.transform;
            return target;
        }

        /// <summary>
        /// The left and right pads of a player: each pad sits on its graphic, as the engine's pads
        /// do. Player 1's are PadLeft and PadRight; player 2's end in P2.
        /// </summary>
        internal static void Pads(Transform parent, BasePlayerController player, CompetitionControllerTrack competition, string suffix)
        {
            InputDetector detector = Obj("InputDetector" + suffix, parent).AddComponent<InputDetector>();
            foreach (bool left in new[] { true, false })
            {
                string side = left ? "Left" : "Right";
                Image graphic = Image("Pad" + side + "Graphic" + suffix, detector.transform);
                SlideGraphicController pad = Obj("Pad" + side + suffix, graphic.transform).AddComponent<SlideGraphicController>();
                pad.competitionoController = competition;
                Set(pad, "inputDetector", detector);
                Set(pad, "playerController", player);
                Set(pad, "isLeftButton", left);
            }
        }

        /// <summary>
        /// Where a player's controls go: under the panel the discipline's UI shows for that player,
        /// PanelPlayer1 or 2 in a technical event; in a race player 2's under the two-player panel
        /// and player 1's on the canvas, shown in either game.
        /// </summary>
        internal static Transform Controls(UICompetition ui, int player) =>
            ui.transform.Find("PanelPlayer" + (player + 1)) ?? (player == 0 ? ui.transform.parent : ui.transform.Find("PanelDouble"));

        /// <summary>Lanes one above the other, from the given height down.</summary>
        internal static List<Vector3> Lanes(int count, float top = 0.3f, float step = 0.25f) =>
            Enumerable.Range(0, count).Select(i => new Vector3(0, top - i * step, 0)).ToList();

        /// <summary>The parallax layers that follow the camera, the sun growing with the zoom.</summary>
        internal static void Parallax(CameraController cameraMan)
        {
            Transform background = Obj("Background").transform;
            ParalaxEffectController paralax = background.gameObject.AddComponent<ParalaxEffectController>();
            Set(paralax, "competitionCamera", cameraMan.gameObject);
            GameObject stands = Obj("Stands", background);
            for (int i = 0; i < 3; i++)
            {
                BGElementController element = Add<SpriteRenderer>("StandsElement" + (i + 1), stands.transform).gameObject.AddComponent<BGElementController>();
                element.transform.localPosition = new Vector3(i * 6f, 0, 0);
                Set(element, "baseSprite", Assets.Sprite("Stands"));
            }
            Set(paralax, "stage1st", stands);
            Set(paralax, "stage2nd", Obj("City", background));
            Set(paralax, "stage3rd", Obj("Clouds", background));
            GameObject sun = Obj("Sun", background);
            sun.AddComponent<SunSizeByZoom>();
            Set(paralax, "stage4th", sun);
            Set(paralax, "stage1stFactor", 0.001f);
            Set(paralax, "stage2ndFactor", 0.0005f);
            Set(paralax, "stage3rdFactor", 0.01f);
            Set(paralax, "isSun", true);
            Add<PhotographerSound>("Photographer", background);
        }
    }
}
