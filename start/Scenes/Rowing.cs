/*
 * Builds the rowing scene. Judge runs first, so the finish flags can be placed relative to
 * competition.meta. The four lanes also set how many objects the local Lane function makes: one
 * per lane at a given x, named 1 to 4. Lane makes the start flags, the finish flags and the
 * holders, and each holder gets its own Animator with the Holding and release triggers. The
 * competition collects those animators alongside the start lamps. Two rowers with swipe panels,
 * three CPU boats, the bikers and the camera are then added.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Start
{
    public static partial class Scenes
    {
        /// <summary>
        /// Rowing: four lanes with their start and finish flags and the holders who release the
        /// boats, the start lamps, player 1 and 2 with their swipe panels, three CPU boats, the
        /// bikers on the bank and the camera.
        /// </summary>
        static void BuildRowing()
        {
            Transform canvas = Obj("Canvas").transform;
            CompetitionControllerRowing competition = Obj("CompetitionController").AddComponent<CompetitionControllerRowing>();
            // The finish sits at the race's length in metres multiplied by Assets.METER.
            Judge(competition, Assets.Races[Discipline.Rowing].metres * Assets.METER);
            competition.ui = RaceHud<UISwimming>(canvas);
            // These must be set before Lane runs, because Lane takes its count and its y values
            // from them.
            competition.StartPositions = Lanes(4);
            competition.lampAnimator = Animator("StartLamps", competition.transform, Assets.Triggers("Lamps", "LightOff", "LightRed", "LightGreen"));

            FlagsAndHoldingRowing flags = Obj("FlagsAndHolding").AddComponent<FlagsAndHoldingRowing>();
            competition.flagsAndHolding = flags;
            Set(flags, "flagsSprite", Assets.Countries.Select(c => c.Flag).ToList());
            // For example, Lane("StartFlag", -0.5f) makes StartFlag1 at (-0.5, 0.3) and so on down
            // to StartFlag4 at (-0.5, -0.45).
            List<GameObject> Lane(string name, float x) => competition.StartPositions.Select((p, i) =>
            {
                GameObject go = Add<SpriteRenderer>(name + (i + 1), flags.transform).gameObject;
                go.transform.position = new Vector3(x, p.y, 0);
                return go;
            }).ToList();
            Set(flags, "flagsObjectStart", Lane("StartFlag", -0.5f));
            // The finish flags stand 0.5 beyond the finish.
            Set(flags, "flagsObjectFinish", Lane("FinishFlag", competition.meta.position.x + 0.5f));
            List<GameObject> holders = Lane("HoldingGuy", -0.2f);
            Set(flags, "holdingGuys", holders);
            // The holder animators are in lane order, matching the holders list given to the
            // flags.
            competition.holdingGuysAnimator = holders.Select(h =>
            {
                Animator a = h.AddComponent<Animator>();
                a.runtimeAnimatorController = Assets.Triggers("HoldingGuy", "Holding", "HoldingGuyRelease");
                return a;
            }).ToArray();

            PlayerControllerRowing[] players = new PlayerControllerRowing[2];
            for (int i = 0; i < 2; i++)
            {
                // The positional arguments are baseSpeed 0.5, minSpeed 0.2, acceleration 0.1 and
                // drag 0.5, against the defaults of 1, 0.5, 0.12 and 1.
                players[i] = Athlete<PlayerControllerRowing, RowingAnimator>("Player" + (i + 1), null, i == 1, competition.meta, Assets.Blank("RowerMale"), Assets.Blank("RowerFemale"), 0.5f, 0.2f, 0.1f, 0.5f);
                // Each rower gets a swipe panel in place of the tap pads, placed under its
                // player's controls parent; player 2's names end in "P2".
                SwipePanel<RowingPanelSupervisor, RowingSwipingPanelController, RowingSwipingPanelElementController>(Controls(competition.ui, i), players[i], i == 0 ? "" : "P2");
            }
            Set(competition, "p1", players[0].animator);
            Set(competition, "p2", players[1].animator);
            // Only the CPU boats' animators are kept, for the competition.
            Set(competition, "ghosts", Enumerable.Range(1, 3).Select(i => Ghost<GhostControllerRowing, GhostRowingAnimator>("Cpu" + i, null).animator).ToArray());

            BikersController bikers = Obj("Bikers").AddComponent<BikersController>();
            bikers.bikersPrefab = Prefab("Biker", typeof(Animator));
            bikers.bikersGroup = Enumerable.Range(1, 3).Select(i => Obj("BikersGroup" + i, bikers.transform)).ToArray();
            bikers.finishLine = competition.meta;
            // There are three heights, one for each of the three bikers groups. The bikers get
            // only player 1.
            bikers.bikersPositionY = new[] { 1.0f, 1.1f, 1.2f };
            bikers.playerP1 = players[0];

            CameraController cameraMan = Camera(competition);
            // The helper also sets the camera's target, here with isTechnical false.
            CameraTarget<CameraTargetBehaviour>(cameraMan, players[0].transform, players[1].transform, false);
        }
    }
}
