using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Start
{
    public static partial class Scenes
    {
        /// <summary>The UI's animations: each phase's intro, after which the phase plays.</summary>
        static RuntimeAnimatorController WeightliftingUi()
        {
            RuntimeAnimatorController c = new RuntimeAnimatorController { name = "WeightliftingUI", defaultState = "SetWeight" };
            c.states.Add(new AnimatorState { name = "SetWeight" });
            c.states.Add(new AnimatorState { name = "LoseSlider", length = 1f });
            foreach ((string intro, float length) in new[] { ("PowerPanel", 0.5f), ("Lift", 0.5f), ("Hold", 0.5f) })
            {
                c.states.Add(new AnimatorState { name = intro, length = length, next = intro + "Play" });
                c.states.Add(new AnimatorState { name = intro + "Play", loop = true });
            }
            return c;
        }

        /// <summary>A button whose phases add their own EventTrigger entries, with its label as child 0.</summary>
        static Button TriggerButton(string name, Transform parent, string label)
        {
            Button button = Button(name, parent, null, null);
            button.gameObject.AddComponent<EventTrigger>();
            Text(name + "Label", button.transform, label);
            return button;
        }

        /// <summary>A power bar: the slider with its fill, handle, fail and hold marks (children 2 and 3).</summary>
        static Slider PowerSlider(string name, Transform parent, float max)
        {
            Slider slider = Add<Slider>(name, parent);
            slider.maxValue = max;
            foreach (string part in new[] { "Fill", "Handle", "FailMark", "HoldMark" }) Image(name + part, slider.transform);
            return slider;
        }

        /// <summary>
        /// Weightlifting: the set-weight panel (+, -, last attempt, start), the power bars, the lift
        /// button, the lights of the hold, the score boards, player 1 and 2 with the fart, the bar
        /// and its plates, the pads, the attempt results.
        /// </summary>
        static void BuildWeightlifting()
        {
            Transform canvas = Obj("Canvas").transform;
            CompetitionControllerWeightlifting competition = Obj("CompetitionController").AddComponent<CompetitionControllerWeightlifting>();
            competition.ToLiftPhaseDuration = 10f;
            competition.LiftPhaseDuration = 1.5f;
            competition.HoldPhaseDuration = 3f;
            competition.FirstPhaseThreshHold = 95f;
            competition.PowerPerTapConst = 15f;
            competition.GravityPowerIncreaseFactorConst = 0.05f;
            competition.BasicGravityPower = 8f;
            competition.GravityPowerIncreaseFactor = 0.1f;
            competition.Phase2GravityPowerIncreaseMultiplier = 2f;

            UIControllerWeightlifting ui = Obj("UIControllerWeightlifting", canvas).AddComponent<UIControllerWeightlifting>();
            competition.uiController = ui;
            ui.competitionController = competition;
            ui.animatorUI = Animator("UIAnimator", ui.transform, WeightliftingUi());
            Transform t = ui.transform;

            UIResultsController results = Obj("AttemptResults", t).AddComponent<UIResultsController>();
            ResultsTable(results, "AttemptRow");
            Set(ui, "uiResultsController", results);

            ui.SetWeightPanel = Obj("SetWeightPanel", t);
            ui.IncreaseWeightButton = TriggerButton("ButtonIncreaseWeight", ui.SetWeightPanel.transform, "+");
            ui.DecreaseWeightButton = TriggerButton("ButtonDecreaseWeight", ui.SetWeightPanel.transform, "-");
            ui.LastAttemptButton = TriggerButton("ButtonLastAttempt", ui.SetWeightPanel.transform, "");
            ui.StartWeightliftingButton = TriggerButton("ButtonStart", ui.SetWeightPanel.transform, "START");
            ui.ResetButton = Button("ButtonReset", t, null, null);

            ui.PlayPanel = Obj("PlayPanel", t, false);
            ui.LeftPowerSliderController = PowerSlider("LeftPower", ui.PlayPanel.transform, 100f);
            ui.RightPowerSliderController = PowerSlider("RightPower", ui.PlayPanel.transform, 100f);
            ui.VerticalPowerSliderController = PowerSlider("ToLiftTime", Obj("ToLiftTimer", t, false).transform, competition.ToLiftPhaseDuration);
            ui.VerticalLiftSliderController = PowerSlider("LiftTime", Obj("LiftTimer", t, false).transform, 1f);
            ui.VerticalBalanceSliderController = PowerSlider("HoldTime", Obj("HoldTimer", t, false).transform, competition.HoldPhaseDuration);
            ui.LiftButton = TriggerButton("ButtonLift", t, "LIFT");
            ui.LiftButton.gameObject.SetActive(false);
            ui.OnePlayerPanel = Obj("OnePlayerPanel", t);
            ui.TwoPlayerPanel = Obj("TwoPlayerPanel", t);
            ui.CountdownText = Add<Text>("CountdownText", t);
            ui.ResultText = Add<Text>("ResultText", t);
            ui.TapForNextAttempt = Button("ButtonTapForNextAttempt", t, "TAP FOR NEXT ATTEMPT", competition.NextAttemptTap).gameObject;
            ui.TapForNextAttempt.SetActive(false);
            ui.FlagUI = Image("FlagUI", t).gameObject;
            ui.FlagUI.AddComponent<Animator>();
            Button("ButtonPause", t, "II", competition.ButtonPause);

            // The arena: boards, lights, the flag and the bar.
            Transform arena = Obj("Arena").transform;
            ui.ScoreBoardAttempt = Add<TextMeshPro>("ScoreBoardAttempt", arena);
            ui.ScoreBoardWeight = Add<TextMeshPro>("ScoreBoardWeight", arena);
            ui.CurrentPlayerText = Add<TextMeshPro>("CurrentPlayerText", arena);
            ui.CountText = Add<TextMeshPro>("CountText", arena);
            ui.GetReadyText = Add<TextMeshPro>("GetReadyText", arena);
            ui.GetReadyText.text = "GET READY!";
            ui.CountText.gameObject.SetActive(false);
            ui.GetReadyText.gameObject.SetActive(false);
            ui.Lights = Obj("Lights", arena);
            for (int i = 1; i <= 3; i++) Add<SpriteRenderer>("Light" + i, ui.Lights.transform);
            ui.LightBase = Assets.Sprite("LightBase");
            ui.LightOk = Assets.Sprite("LightOk");
            ui.LightFail = Assets.Sprite("LightFail");
            ui.FlagPlayer = Add<SpriteRenderer>("FlagPlayer", arena).gameObject;
            ui.cameraUI = Add<Camera>("CameraUI", arena);

            ui.Plates = Obj("Plates", arena);
            WeightController weights = ui.Plates.AddComponent<WeightController>();
            ui.weightController = weights;
            GameObject Bar(string name)
            {
                GameObject side = Obj(name, ui.Plates.transform);
                for (int i = 1; i <= 12; i++) Add<SpriteRenderer>("Plate" + i, side.transform);
                return side;
            }
            weights.weightLeft = Bar("WeightLeft");
            weights.weightRight = Bar("WeightRight");
            weights.weightLeft2 = Bar("WeightLeft2");
            weights.weightRight2 = Bar("WeightRight2");
            weights.weightSpriteRed = Assets.Sprite("PlateRed");
            weights.weightSpriteBlue = Assets.Sprite("PlateBlue");
            weights.weightSpriteGreen = Assets.Sprite("PlateGreen");
            weights.weightPrefab = Prefab("Plate", typeof(SpriteRenderer));

            WeightliftingSetWeightPopup popup = Obj("SetWeightPopup", t, false).AddComponent<WeightliftingSetWeightPopup>();
            popup.IncreaseWeight = Button("PopupIncreaseWeight", popup.transform, "+", () => popup.ChangeWeight(5));
            popup.DecreaseWeight = Button("PopupDecreaseWeight", popup.transform, "-", () => popup.ChangeWeight(-5));
            popup.CurrentWeightText = Add<Text>("PopupWeightText", popup.transform);
            Button("PopupStart", popup.transform, "START", popup.StartCompetition);
            ui.SetWeightPopup = popup.gameObject;
            ui.setWeightPopup = popup.gameObject;

            // The pads, one detector for both.
            InputDetectorWeightlift detector = Obj("InputDetector", canvas).AddComponent<InputDetectorWeightlift>();
            ui.inputDetectorWeightLift = detector;
            InputButtonEnable enable = detector.gameObject.AddComponent<InputButtonEnable>();
            ui.inputButtonEnable = enable;
            foreach (bool left in new[] { true, false })
            {
                string side = left ? "Left" : "Right";
                Image graphic = Image("Pad" + side + "Graphic", detector.transform);
                SlideGraphicWeightliftController pad = Obj("Pad" + side, graphic.transform).AddComponent<SlideGraphicWeightliftController>();
                pad.competitonControllerWeightlift = competition;
                Set(pad, "inputDetector", detector);
                Set(pad, "isLeftButton", left);
                if (left) enable.LeftButton = graphic.gameObject; else enable.RightButton = graphic.gameObject;
            }

            PlayerControllerWeightlifting[] players = new PlayerControllerWeightlifting[2];
            for (int i = 0; i < 2; i++)
            {
                RuntimeAnimatorController lifter = Assets.Triggers("Lifter", "Neutral");
                PlayerControllerWeightlifting p = Athlete<PlayerControllerWeightlifting, MonoBehaviour>("Player" + (i + 1), arena, i == 1, null, lifter, Assets.Blank("LifterFemale"));
                players[i] = p;
                p.playerAnimator = p.animator;
                p.MaleAnimator = p.animator;
                p.FemaleAnimator = p.animator;
                p.fart = Obj("Fart", p.transform, false);
                p.fart.AddComponent<FartEasterEgg>();
                p.fart.AddComponent<Animator>().runtimeAnimatorController = Assets.Triggers("Fart", "Idle", "Fart");
            }
            competition.weightliftingPlayerController = players[0];
            competition.weightliftingPlayerController2 = players[1];
            competition.Player1 = players[0].gameObject;
            competition.Player2 = players[1].gameObject;

            FixUI fix = Obj("FixUI", arena).AddComponent<FixUI>();
            fix.board01 = ui.ScoreBoardAttempt.gameObject;
            fix.board02 = ui.ScoreBoardWeight.gameObject;
            fix.chalk = Obj("Chalk", arena);
            fix.plates = ui.Plates;
            fix.minusButton = (RectTransform)ui.DecreaseWeightButton.transform;
            fix.plusButton = (RectTransform)ui.IncreaseWeightButton.transform;
            fix.GUICamera = ui.cameraUI;

            Add<Camera>("MainCamera").tag = "MainCamera";
            // The competition wakes last, once the UI and the players it sets up are awake.
            competition.transform.SetAsLastSibling();
        }
    }
}
