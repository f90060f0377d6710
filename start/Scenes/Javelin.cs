/*
 * Builds the javelin scene and the parts that technical events share: the attempt card, the
 * technical HUD, the scrolling track background and a helper for buttons that are held down.
 * BuildJavelin makes the competition controller first, then the HUD, which adds the attempt card
 * itself. It then makes a single JavelinController that both players' controllers and animators
 * point at, followed by the camera, the background and the stadium's parallax layers. Components
 * are wired either by plain field assignment or through Set with a field name as a string, so each
 * such string has to match a field on the target component.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace Start
{
    public static partial class Scenes
    {
        /// <summary>
        /// A technical event's attempt card: the discipline, the attempt number, the mastery
        /// medals and the colours of the player whose turn it is.
        /// </summary>
        internal static void AttemptInfo(Transform canvas)
        {
            AttemptInfoController info = Obj("AttemptInfo", canvas).AddComponent<AttemptInfoController>();
            Set(info, "disciplineNameText", Text("AttemptDiscipline", info.transform));
            Set(info, "disciplineIcon", Image("AttemptDisciplineIcon", info.transform));
            GameObject group = Obj("AttemptGroup", info.transform);
            Set(info, "attemptGroup", group);
            Set(info, "attemptText", Text("AttemptText", group.transform));
            // Six medal images, AttemptMedal1 to AttemptMedal6, all placed directly under the card
            // and not inside the attempt group.
            Set(info, "Medals", Enumerable.Range(1, 6).Select(i => Image("AttemptMedal" + i, info.transform)).ToList());
            Set(info, "GrayScaleMaterial", Assets.Material("GrayScale"));
            Set(info, "backgroundTop", Image("AttemptBackgroundTop", info.transform));
            Set(info, "backgroundMid", Image("AttemptBackgroundMid", info.transform));
            Set(info, "backgroundBottom", Image("AttemptBackgroundBottom", info.transform));
        }

        /// <summary>
        /// A technical event's HUD: a panel for each player with the speedometer and the result,
        /// the results table after each attempt, the angle gauge, the pause and tap-to-continue
        /// buttons, and the attempt card.
        /// </summary>
        internal static T TechnicalHud<T>(Transform canvas) where T : UICompetition
        {
            T ui = Obj(typeof(T).Name, canvas).AddComponent<T>();
            // Builds one panel for each of the two players. The field names are built from the
            // index, for example "PanelPlayer1Anim" or "speedometerFillP2", so they have to match
            // the fields on T for both values of i.
            for (int i = 1; i <= 2; i++)
            {
                GameObject panel = Obj("PanelPlayer" + i, ui.transform);
                Set(ui, "PanelPlayer" + i, panel);
                Set(ui, "PanelPlayer" + i + "Anim", panel.AddComponent<Animator>());
                Set(ui, "speedometerFillP" + i, Image("SpeedometerFillP" + i, panel.transform));
                Set(ui, "distanceP" + i, Text("DistanceP" + i, panel.transform));
            }
            // The results table hangs under the HUD object, so it shows and hides along with the
            // HUD.
            UIResultsController results = Obj("AttemptResults", ui.transform).AddComponent<UIResultsController>();
            ResultsTable(results, "AttemptRow");
            Set(ui, "results", results);
            GradientDegreesController gauge = Obj("AngleGauge", ui.transform).AddComponent<GradientDegreesController>();
            Set(gauge, "arrowTransform", Obj("AngleArrow", gauge.transform).transform);
            Set(gauge, "degreesText", Text("AngleDegrees", gauge.transform));
            Set(gauge, "degreeSign", Image("AngleDegreeSign", gauge.transform));
            Set(gauge, "backgroundImage", Image("AngleBackground", gauge.transform));
            Set(gauge, "baseImage", Image("AngleBase", gauge.transform));
            Set(gauge, "arrowImage", Image("AngleArrowImage", gauge.transform));
            // Seven arrow sprites, one every 15 steps: i = 0..6 gives Arrow0, Arrow15, Arrow30,
            // Arrow45, Arrow60, Arrow75 and Arrow90.
            Set(gauge, "arrowSprites", Enumerable.Range(0, 7).Select(i => Assets.Sprite("Arrow" + i * 15)).ToList());
            Set(ui, "graphController", gauge);
            Button("ButtonPause", ui.transform, "II", ui.ButtonPause);
            // Binds the instance method named ButtonTapForNextAttempt on this particular ui. If T
            // has no such method matching UnityAction, Delegate.CreateDelegate throws an
            // ArgumentException at build time.
            UnityAction next = (UnityAction)System.Delegate.CreateDelegate(typeof(UnityAction), ui, "ButtonTapForNextAttempt");
            Set(ui, "TapToContinue", Button("ButtonTapForNextAttempt", ui.transform, "TAP TO CONTINUE", next).gameObject);
            // The card is parented to the canvas and not to the HUD, so it sits beside the HUD
            // instead of inside it.
            AttemptInfo(canvas);
            return ui;
        }

        /// <summary>The running track and its stands that scroll with the athlete, with distance marks.</summary>
        internal static T Background<T, TElement>(Transform player1, Transform player2) where T : BackgroundController where TElement : BackgroundElementData
        {
            T background = Obj("TrackBackground").AddComponent<T>();
            // Three elements, each 6 units wide, placed at x = 0, 6 and 12, so together they span
            // 18 units.
            background.BackgroundElements = Enumerable.Range(0, 3).Select(i =>
            {
                TElement element = Obj("TrackElement" + (i + 1), background.transform).AddComponent<TElement>();
                element.transform.position = new Vector3(i * 6f, 0, 0);
                element.ElementWidth = 6f;
                element.BannerHolders = Obj("Banners", element.transform);
                Add<SpriteRenderer>("Banner", element.BannerHolders.transform);
                if (element is JavelinBackgroundElementData marks)
                    marks.DistanceTexts = Enumerable.Range(1, 3).Select(m => Add<TextMeshPro>("DistanceMark", element.transform)).ToArray();
                return element.gameObject;
            }).ToList();
            // The first of the three elements becomes the BackgroundElement reference.
            background.BackgroundElement = background.BackgroundElements[0];
            background.Banners = Enumerable.Range(1, 4).Select(i => Assets.Sprite("Banner" + i)).ToList();
            background.Player1 = player1;
            background.Player2 = player2;
            background.bestMarkP1 = Obj("BestMarkP1", background.transform).transform;
            background.bestMarkP2 = Obj("BestMarkP2", background.transform).transform;
            // 1.70664 / 10 gives 0.170664 units per metre.
            background.pointsPerMeter = 1.70664f / 10f;
            background.meter1posX = 0f;
            return background;
        }

        /// <summary>
        /// The thrower: "Prepare" plays the wind-up, whose event readies the javelin; "Throw"
        /// plays the throw, whose event lets it go.
        /// </summary>
        static RuntimeAnimatorController Thrower(string name)
        {
            RuntimeAnimatorController c = new RuntimeAnimatorController { name = name, defaultState = "Idle" };
            c.states.Add(new AnimatorState { name = "Idle", loop = true });
            // Each pair gives a state name and the event function called 0.05 s into that state.
            // The trigger that enters a state has the same name as the state.
            foreach ((string state, string call) in new[] { ("Prepare", "PrepareJavelin"), ("Throw", "ThrowJavelin") })
            {
                AnimatorState s = new AnimatorState { name = state, length = 0.4f };
                s.events.Add(new AnimationEvent { time = 0.05f, functionName = call });
                c.states.Add(s);
                c.transitions.Add(new AnimatorTransition { to = state, trigger = state });
            }
            return c;
        }

        /// <summary>
        /// The javelin: the foul line, player 1 and 2 with the javelin in hand, the throw button,
        /// the pads, the angle gauge, the stadium and the attempt card.
        /// </summary>
        static void BuildJavelin()
        {
            Transform canvas = Obj("Canvas").transform;
            CompetitionControllerJavelinThrow competition = Obj("CompetitionController").AddComponent<CompetitionControllerJavelinThrow>();
            // Marks this as a technical event, as the long jump does too.
            competition.isTechnical = true;
            Judge(competition, 8f);
            competition.groundLevel = Obj("GroundLevel").transform;
            competition.groundLevel.position = new Vector3(0, -0.3f, 0);

            UIJavelinThrow ui = TechnicalHud<UIJavelinThrow>(canvas);
            competition.ui = ui;

            // One javelin object serves both players, and each player gets a hand transform for it
            // below.
            JavelinController javelin = Add<SpriteRenderer>("Javelin").gameObject.AddComponent<JavelinController>();
            javelin.angleSpeed = 40f;
            PlayerControllerJavelinThrow[] players = new PlayerControllerJavelinThrow[2];
            for (int i = 0; i < 2; i++)
            {
                players[i] = Athlete<PlayerControllerJavelinThrow, JavelinThrowAnimator>("Player" + (i + 1), null, i == 1, competition.meta, Thrower("ThrowerMale"), Thrower("ThrowerFemale"));
                // The animator's JavelinThrowAnimator and the controller each hold the same
                // javelin reference, so the animation events and the player logic act on one
                // object.
                Set(players[i].animator.GetComponent<JavelinThrowAnimator>(), "javelinController", javelin);
                players[i].javelinController = javelin;
                players[i].throwMultiplier = 4f;
                // The hand sits at (0.1, 0.3) relative to its player. Index 0 fills the P1 slots
                // of the javelin and index 1 the P2 slots.
                Transform hand = Obj("Hand", players[i].transform).transform;
                hand.localPosition = new Vector3(0.1f, 0.3f, 0);
                if (i == 0) { javelin.playerP1 = players[i]; javelin.handP1 = hand; }
                else { javelin.playerP2 = players[i]; javelin.handP2 = hand; }
                Transform panel = Controls(ui, i);
                Pads(panel, players[i], competition, i == 0 ? "" : "P2");
                // The button is made with no click listener, and it must exist before AddHold
                // runs, because AddHold looks it up by name under panel.
                Button(i == 0 ? "ButtonThrow" : "ButtonThrowP2", panel, "THROW", null);
                // Pressing starts the throw input and releasing ends it, through pointer-down and
                // pointer-up entries instead of onClick.
                AddHold(i == 0 ? "ButtonThrow" : "ButtonThrowP2", panel, players[i].ThrowButtonPressed, players[i].ThrowButtonReleased);
            }
            Set(competition, "p1", players[0].animator);
            Set(competition, "p2", players[1].animator);
            // An empty array instead of null: there are no CPU opponents here, unlike the hurdles'
            // three ghosts.
            Set(competition, "ghosts", new Animator[0]);

            CameraController cameraMan = Camera(competition);
            // The javelin gets the camera controller, and the camera target also receives the
            // javelin's transform so the camera can follow the throw.
            javelin.cameraMan = cameraMan;
            JavelinCameraTargetBehaviour target = CameraTarget<JavelinCameraTargetBehaviour>(cameraMan, players[0].transform, players[1].transform, true);
            Set(target, "javelin", javelin.transform);

            Background<JavelinThrowBackgroundController, JavelinBackgroundElementData>(players[0].transform, players[1].transform);
            Transform stadium = Obj("Stadium").transform;
            JavelinParalaxEffectController paralax = stadium.gameObject.AddComponent<JavelinParalaxEffectController>();
            Set(paralax, "competitionCamera", cameraMan.gameObject);
            GameObject stands = Obj("Stands", stadium);
            // Four stand pieces, 1.846 units apart, at local x = 0, 1.846, 3.692 and 5.538.
            for (int i = 0; i < 4; i++) Obj("StandsPiece" + (i + 1), stands.transform).transform.localPosition = new Vector3(i * 1.846f, 0, 0);
            Set(paralax, "stage1st", stands);
            Set(paralax, "stage2nd", Obj("City", stadium));
            Set(paralax, "stage3rd", Obj("Clouds", stadium));
            Set(paralax, "stage4th", Obj("Sun", stadium));
            Set(paralax, "stage1stFactor", 0.001f);
            Set(paralax, "stage2ndFactor", 0.0005f);
            Set(paralax, "stage3rdFactor", 0.01f);
            Set(paralax, "javelinController", javelin);
        }

        /// <summary>A button held down and let go: the scene's EventTrigger entries for pointer down and up.</summary>
        internal static void AddHold(string name, Transform parent, System.Action down, System.Action up)
        {
            // Transform.Find returns null when no child has this name, and in that case
            // .gameObject throws. The button therefore has to be created under parent first.
            UnityEngine.EventSystems.EventTrigger trigger = parent.Find(name).gameObject.AddComponent<UnityEngine.EventSystems.EventTrigger>();
            // Exactly two entries: PointerDown calls down and PointerUp calls up.
            foreach ((UnityEngine.EventSystems.EventTriggerType type, System.Action action) in new[] { (UnityEngine.EventSystems.EventTriggerType.PointerDown, down), (UnityEngine.EventSystems.EventTriggerType.PointerUp, up) })
            {
                var entry = new UnityEngine.EventSystems.EventTrigger.Entry { eventID = type };
                // The event data is ignored. Each entry's lambda captures the action from its own
                // loop iteration.
                entry.callback.AddListener(_ => action());
                trigger.triggers.Add(entry);
            }
        }
    }
}
