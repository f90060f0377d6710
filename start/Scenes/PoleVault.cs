/*
 * Builds the pole vault scene and the two animator controllers it uses. Vaulter describes one
 * athlete's run, plant, vault and landing as states and transitions. PoleFall describes the bar
 * being knocked down. BuildPoleVault marks the competition as technical and places the finish at x
 * = 6, the jump positions at 6.6 and the bar holder at 7. It then adds a bar-height panel, two
 * vaulters with jump buttons and pads, keyboard input and a camera target that also tracks the
 * bar.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    public static partial class Scenes
    {
        /// <summary>
        /// The vaulter: after "Jump" the plant, which ends in MalePoleVaultJumpFail unless
        /// JumpCorrect comes in time; else the vault, whose poleFail event drops the bar when it
        /// is not passed, ending in MalePoleVaultWinLoop when JumpPassed and
        /// MalePoleVaultLoseLoop otherwise.
        /// </summary>
        static RuntimeAnimatorController Vaulter(string name)
        {
            // The vaulter starts in the looping Run state and leaves it only through the Jump
            // trigger.
            RuntimeAnimatorController c = new RuntimeAnimatorController { name = name, defaultState = "Run" };
            c.states.Add(new AnimatorState { name = "Run", loop = true });
            c.states.Add(new AnimatorState { name = "MalePoleVaultPlant", length = 1.2f, next = "MalePoleVaultJumpFail" });
            c.states.Add(new AnimatorState { name = "MalePoleVaultJumpFail", length = 1f });
            // The vault lasts 1 s, and its poleFail event comes at 0.6 s into it.
            AnimatorState vault = new AnimatorState { name = "MalePoleVaultJump", length = 1f, next = "MalePoleVaultLanding" };
            vault.events.Add(new AnimationEvent { time = 0.6f, functionName = "poleFail" });
            c.states.Add(vault);
            // Landing has zero length, so it moves on at once through one of the two JumpPassed
            // transitions below. They test true and false, so exactly one of them matches.
            c.states.Add(new AnimatorState { name = "MalePoleVaultLanding", length = 0f });
            c.states.Add(new AnimatorState { name = "MalePoleVaultWinLoop", loop = true });
            c.states.Add(new AnimatorState { name = "MalePoleVaultLoseLoop", loop = true });
            // This transition has no from state; only the Jump trigger leads to it.
            c.transitions.Add(new AnimatorTransition { to = "MalePoleVaultPlant", trigger = "Jump" });
            c.transitions.Add(new AnimatorTransition { from = "MalePoleVaultPlant", to = "MalePoleVaultJump", boolName = "JumpCorrect" });
            c.transitions.Add(new AnimatorTransition { from = "MalePoleVaultLanding", to = "MalePoleVaultWinLoop", boolName = "JumpPassed" });
            c.transitions.Add(new AnimatorTransition { from = "MalePoleVaultLanding", to = "MalePoleVaultLoseLoop", boolName = "JumpPassed", boolValue = false });
            return c;
        }

        /// <summary>The pole knocking the bar down: its first event reads the bar, the others lower it in steps.</summary>
        static RuntimeAnimatorController PoleFall()
        {
            RuntimeAnimatorController c = new RuntimeAnimatorController { name = "Pole", defaultState = "PoleIdle" };
            c.states.Add(new AnimatorState { name = "PoleIdle" });
            AnimatorState fall = new AnimatorState { name = "PoleFall", length = 0.7f };
            fall.events.Add(new AnimationEvent { time = 0f, functionName = "BarFallFirst" });
            // With the event at time 0, this makes seven events in the 0.7 s fall: BarFallFirst at
            // 0, then BarFall at 0.1, 0.2 and so on up to 0.6.
            for (int i = 1; i <= 6; i++) fall.events.Add(new AnimationEvent { time = i * 0.1f, functionName = "BarFall" });
            c.states.Add(fall);
            return c;
        }

        /// <summary>
        /// The pole vault: the bar-height panel, the run-up with its jump area, player 1 and 2
        /// with their poles, the jump buttons and power bar, Space to jump, the pads, the camera
        /// target, the attempt card.
        /// </summary>
        static void BuildPoleVault()
        {
            Transform canvas = Obj("Canvas").transform;
            CompetitionControllerPoleVault competition = Obj("CompetitionController").AddComponent<CompetitionControllerPoleVault>();
            // The camera target is also flagged technical, further down.
            competition.isTechnical = true;
            // Unlike the races, the finish here is a fixed x = 6 and not a race length.
            Judge(competition, 6f);
            competition.groundLevel = Obj("GroundLevel").transform;
            competition.jumpHeightMarker = Obj("JumpHeightMarker");

            UIPoleVault ui = TechnicalHud<UIPoleVault>(canvas);
            competition.ui = ui;
            ui.PanelSetHeight = Obj("PanelSetHeight", ui.transform);
            Text("SetHeightText", ui.PanelSetHeight.transform, "SET THE BAR");
            ui.heightTextMesh = Text("HeightText", ui.PanelSetHeight.transform);
            Button("ButtonIncreaseHeight", ui.PanelSetHeight.transform, "+", null);
            // AddHold gets the same name and parent as the button created above. The button itself
            // is made with no click action; pressing and releasing it changes the height through
            // the UI's pointer handlers.
            AddHold("ButtonIncreaseHeight", ui.PanelSetHeight.transform, ui.IncreaseHeightPointerDown, ui.IncreaseHeightPointerUp);
            Button("ButtonDecreaseHeight", ui.PanelSetHeight.transform, "-", null);
            AddHold("ButtonDecreaseHeight", ui.PanelSetHeight.transform, ui.DecreaseHeightPointerDown, ui.DecreaseHeightPointerUp);
            Button("ButtonOk", ui.PanelSetHeight.transform, "OK", ui.OkButton);

            ui.BarHolder = Obj("BarHolder");
            ui.BarHolder.transform.position = new Vector3(7f, 0.3f, 0);
            // The bar sprite and the Pole animator are both children of BarHolder, so they move
            // with it.
            GameObject bar = Add<SpriteRenderer>("Bar", ui.BarHolder.transform).gameObject;
            ui.poleAnimator = Animator("Pole", ui.BarHolder.transform, PoleFall());
            // The PoleBarAnimator sits on the Pole animator's object and is given the bar's
            // GameObject.
            ui.poleAnimator.gameObject.AddComponent<PoleBarAnimator>().barObjectTransform = bar;
            // Only player 1's slider gets the handle, the green fill and the jump power image;
            // player 2's slider is created with no children.
            ui.JumpSliderP1 = Add<Slider>("JumpSlider", ui.transform);
            Image("JumpSliderHandle", ui.JumpSliderP1.transform);
            ui.JumpSliderFillGreenP1 = Image("JumpSliderFillGreen", ui.JumpSliderP1.transform);
            ui.speedJumpP1 = Image("JumpPower", ui.JumpSliderP1.transform);
            ui.JumpSliderP2 = Add<Slider>("JumpSliderP2", ui.transform);

            PlayerControllerPoleVault[] players = new PlayerControllerPoleVault[2];
            for (int i = 0; i < 2; i++)
            {
                // Vaulter runs twice for each player, so every player gets its own male and female
                // controller objects, four in all. The pace values keep their defaults.
                PlayerControllerPoleVault p = Athlete<PlayerControllerPoleVault, PoleVaultAnimator>("Player" + (i + 1), null, i == 1, competition.meta, Vaulter("VaulterMale"), Vaulter("VaulterFemale"));
                players[i] = p;
                // The pole carried in the run-up, second among the athlete's parts: the plant hides it.
                Add<SpriteRenderer>("RunPole", p.transform).transform.SetSiblingIndex(1);
                p.PoleJumpAnimationPosition = Obj("PoleJumpPosition" + (i + 1)).transform;
                // Both players' jump positions are set to the same world point, x = 6.6, just
                // before the bar at x = 7.
                p.PoleJumpAnimationPosition.position = new Vector3(6.6f, 0, 0);
                p.ShadowTransform = Add<SpriteRenderer>("Shadow", p.transform).transform;
                // In this technical event the controls go under PanelPlayer1 or PanelPlayer2 if
                // the HUD has them.
                Transform panel = Controls(ui, i);
                Pads(panel, p, competition, i == 0 ? "" : "P2");
                string jump = i == 0 ? "ButtonJump" : "ButtonJumpP2";
                GameObject button = Button(jump, panel, "JUMP", null).gameObject;
                // The hold handlers on the jump button call the player's JumpButtonPressed and
                // JumpButtonReleased.
                AddHold(jump, panel, p.JumpButtonPressed, p.JumpButtonReleased);
                if (i == 0) ui.JumpButtonP1 = button; else ui.JumpButtonP2 = button;
            }
            Set(competition, "p1", players[0].animator);
            Set(competition, "p2", players[1].animator);
            // The pole vault has no CPU athletes, so the ghosts array is empty.
            Set(competition, "ghosts", new Animator[0]);

            // The keyboard component is given both players' controllers.
            InputJavelinWebgl keys = Obj("KeyboardInput").AddComponent<InputJavelinWebgl>();
            Set(keys, "playerControllerP1", players[0]);
            Set(keys, "playerControllerP2", players[1]);

            CameraController cameraMan = Camera(competition);
            PoleVaultCameraTargetBehaviour target = Obj("CameraTarget").AddComponent<PoleVaultCameraTargetBehaviour>();
            // Besides the two players, the camera target also gets the bar holder's transform.
            target.setHeightTransform = ui.BarHolder.transform;
            Set(target, "target1", players[0].transform);
            Set(target, "target2", players[1].transform);
            Set(target, "cameraControler", cameraMan);
            Set(target, "isTechnical", true);
            cameraMan.cameraTarget = target.transform;
            // The UI keeps a reference to the camera target as well as to the camera.
            ui.cameraTarget = target;
            // The background is driven by both players' transforms.
            competition.bgController = Background<BackgroundController, BackgroundElementData>(players[0].transform, players[1].transform);
        }
    }
}
