/*
 * Maps every scene index to the method that builds it and builds the main menu scene, along with
 * the shared UI factories that the other scene builders call. BuildMainMenu first creates the
 * objects that persist across scenes, skipping this step when they already exist. It then builds
 * the canvas, the mode panel, the player-selection panel at x 1280, the discipline-selection panel
 * at x 2560, the options popup, the quit popup, the level bar, the purchase loader and the two
 * menu athletes. Several popups and sub-panels start inactive and are meant to be switched on
 * later by their UI components.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Start
{
    public static partial class Scenes
    {
        static partial void RegisterGame()
        {
            // The menu and UI scenes use fixed SceneIndexes constants. Each discipline's index is
            // looked up in the discipline table through Scene.
            Register(SceneIndexes.MAIN_MENU, "MainMenu", BuildMainMenu);
            Register(SceneIndexes.UI_SCENE, "UI", BuildUiScene);
            Register(Scene(Discipline.Sprint), "Sprint", BuildSprint);
            Register(Scene(Discipline.Hurdles), "Hurdles", BuildHurdles);
            Register(Scene(Discipline.Swimming), "Swimming", BuildSwimming);
            Register(Scene(Discipline.Rowing), "Rowing", BuildRowing);
            Register(Scene(Discipline.Javelin), "Javelin", BuildJavelin);
            Register(Scene(Discipline.LongJump), "LongJump", BuildLongJump);
            Register(Scene(Discipline.PoleVault), "PoleVault", BuildPoleVault);
            Register(Scene(Discipline.Weightlifting), "Weightlifting", BuildWeightlifting);
            Register(Scene(Discipline.MiddleDistanceRunning), "MiddleDistanceRunning", BuildMiddleDistance);
        }

        /// <summary>
        /// Returns the scene index of the first table row for this discipline. Enumerable.First
        /// throws InvalidOperationException if the table has no row for it.
        /// </summary>
        static int Scene(Discipline discipline) => Assets.DisciplineTable.First(d => d.discipline == discipline).scene;

        /// <summary>
        /// A button named after the method it serves, with its label, the click sound and its
        /// onClick wired as the scene's persistent listener would be.
        /// </summary>
        internal static Button Button(string name, Transform parent, string label, UnityAction onClick, bool active = true)
        {
            // The object is created active or inactive according to the active argument. Its Image
            // is the button's target graphic, and callers such as BuildOptions read it back with
            // GetComponent<Image>.
            GameObject go = Obj(name, parent, active);
            Button button = go.AddComponent<Button>();
            button.targetGraphic = go.AddComponent<Image>();
            // A null label adds no text component.
            if (label != null) go.AddComponent<TextMeshProUGUI>().text = label;
            go.AddComponent<ButtonClickSound>();
            // A null onClick adds no listener. The hold buttons rely on this and get their input
            // through AddHold instead.
            if (onClick != null) button.onClick.AddListener(onClick);
            return button;
        }

        internal static Image Image(string name, Transform parent, bool active = true) => Add<Image>(name, parent, active);

        internal static Animator Animator(string name, Transform parent, RuntimeAnimatorController controller = null)
        {
            // The controller may be null, which leaves the Animator without one.
            Animator a = Add<Animator>(name, parent);
            a.runtimeAnimatorController = controller;
            return a;
        }

        /// <summary>The objects kept across scenes, made the first time the menu loads.</summary>
        static void BuildShared()
        {
            // The check on AudioController.Instance is the only guard that keeps a second load of
            // the menu from creating all of these objects again.
            if (AudioController.Instance != null) return;

            AudioController audio = Add<AudioController>("AudioController");
            // A local helper that makes each named AudioSource as a child of the audio controller.
            AudioSource Source(string n) => Add<AudioSource>(n, audio.transform);
            audio.music = Source("Music");
            audio.sfx = Source("Sfx");
            audio.crowdBegining = Source("CrowdBegining");
            audio.crowdLoop = Source("CrowdLoop");
            audio.javelinFlyLoop = Source("JavelinFlyLoop");
            audio.angleChangeLoop = Source("AngleChangeLoop");
            audio.holdLoop = Source("HoldLoop");
            audio.clips = Assets.Clips();

            ResourcesHolder resources = Add<ResourcesHolder>("ResourcesHolder");
            // The holder takes the discipline, country and body-material tables from Assets as
            // they are.
            resources.disciplines = Assets.Disciplines;
            resources.countries = Assets.Countries;
            resources.bodyMaterials = Assets.BodyMaterials;

            Add<ResultHolder>("ResultHolder").BehavioursHolder = Assets.Behaviours;
            Add<ExperienceController>("ExperienceController");

            EasterEggsController eggs = Add<EasterEggsController>("EasterEggsController");
            eggs.NakedMan = Prefab("NakedMan");
            eggs.Parrot = Prefab("Parrot");
            eggs.Shark = Prefab("Shark");
            eggs.Jaguar = Prefab("Jaguar");
            // The easter-egg components are children of the controller, while the four creature
            // prefabs above are separate asset objects.
            eggs.NakedManEasterEgg = Add<NakedManEasterEgg>("NakedManEasterEgg", eggs.transform);
            eggs.ParrotEasterEgg = Add<ParrotEasterEgg>("ParrotEasterEgg", eggs.transform);
            eggs.SharkEasterEgg = Add<SharkEasterEgg>("SharkEasterEgg", eggs.transform);
            eggs.JaguarEasterEgg = Add<JaguarEasterEgg>("JaguarEasterEgg", eggs.transform);
            eggs.LongJumpFailEasterEgg = Add<LongJumpFailEasterEgg>("LongJumpFailEasterEgg", eggs.transform);

            Add<IAPController>("IAPController");
            Add<SocialController>("SocialController");
            Add<AdsController>("AdsController");
        }

        /// <summary>A prefab: an asset object that only its clones bring into a scene.</summary>
        internal static GameObject Prefab(string name, params Type[] components)
        {
            // The GameObject constructor adds each of the listed component types. The object is
            // then handed to Engine.MakeAsset.
            GameObject go = new GameObject(name, components);
            Engine.MakeAsset(go);
            return go;
        }

        static void BuildMainMenu()
        {
            // The shared objects come first, before any menu UI is built.
            BuildShared();

            Transform canvas = Obj("Canvas").transform;
            UIMainMenu menu = Obj("MainMenu", canvas).AddComponent<UIMainMenu>();
            menu.panels = (RectTransform)Obj("Panels", canvas).transform;

            // Tap to start, then the mode.
            UIPanelSelectMode mode = Obj("PanelSelectMode", menu.panels).AddComponent<UIPanelSelectMode>();
            // The mode panel's Animator starts without a controller and only gets the trigger
            // controller built below.
            mode.anim = mode.gameObject.AddComponent<Animator>();
            Button("TapToStart", mode.transform, "TAP TO START", mode.ButtonTapToStart);
            Button("Button1Player", mode.transform, "1 PLAYER", mode.Button1Player);
            Button("Button2Player", mode.transform, "2 PLAYERS", mode.Button2Player);
            Button("ButtonShowOptions", mode.transform, "OPTIONS", menu.ButtonShowOptions);
            // Before Show only TAP TO START is on screen; Show puts the mode buttons in its place.
            RuntimeAnimatorController modes = Assets.Triggers("PanelSelectMode", "WaitForTap", "Show");
            foreach (string button in new[] { "TapToStart", "Button1Player", "Button2Player", "ButtonShowOptions" })
            {
                // For each of the four buttons, WaitForTap's active map is true only for
                // TapToStart, and Show's map is true for the other three.
                modes.State("WaitForTap").active[button] = button == "TapToStart";
                modes.State("Show").active[button] = button != "TapToStart";
            }
            mode.anim.runtimeAnimatorController = modes;

            BuildSelectPlayer(menu);
            BuildSelectDiscipline(menu, canvas);
            BuildOptions(menu, canvas);

            // The third argument makes the quit popup start inactive.
            menu.quitPopUp = Obj("QuitPopUp", canvas, false).AddComponent<UIQuitPopUp>();
            Text("QuitText", menu.quitPopUp.transform, "DO YOU REALLY WANT TO QUIT?");
            Button("ButtonQuit", menu.quitPopUp.transform, "QUIT", menu.quitPopUp.ButtonQuit);
            Button("ButtonQuitBack", menu.quitPopUp.transform, "BACK", menu.quitPopUp.ButtonBack);

            UILevelBar bar = Obj("LevelBar", canvas).AddComponent<UILevelBar>();
            bar.gameObject.AddComponent<Animator>();
            bar.barFill = Image("LevelBarFill", bar.transform);
            bar.levelText = Text("LevelText", bar.transform);
            bar.experienceText = Text("ExperienceText", bar.transform);

            // The purchase loader is a Canvas of its own, created outside the main canvas.
            Canvas loader = Add<Canvas>("IAPLoader");
            loader.gameObject.AddComponent<IAPLoaderController>();
            Text("IAPLoaderText", loader.transform, "PLEASE WAIT...");

            // The menu athletes.
            GameObject players = Obj("MenuPlayers");
            // A one-element array holding only the parent object of both menu athletes.
            menu.playersMenu = new[] { players };
            for (int i = 0; i < 2; i++)
            {
                PlayerMainMenu p = Obj(i == 0 ? "MenuPlayer1" : "MenuPlayer2", players.transform).AddComponent<PlayerMainMenu>();
                // Index 1 is the second player's athlete.
                p.isPlayer2 = i == 1;
                p.bodyRenderer = Image("Body", p.transform);
                p.shirtRenderer = Image("Shirt", p.transform);
                p.shortsRenderer = Image("Shorts", p.transform);
                p.animMale = Assets.Blank("MaleMenu");
                p.animFemale = Assets.Blank("FemaleMenu");
                // The athlete's Animator starts without a controller.
                p.animator = Animator("Animator", p.transform);
            }
        }

        static void BuildSelectPlayer(UIMainMenu menu)
        {
            UIPanelSelectPlayer panel = Obj("PanelSelectPlayer", menu.panels).AddComponent<UIPanelSelectPlayer>();
            menu.panelSelectPlayer = panel;
            // Offset 1280 to the right of the mode panel, with the discipline panel a further 1280
            // beyond it at 2560.
            panel.transform.localPosition = new Vector3(1280, 0, 0);
            panel.lockersLeft = (RectTransform)Obj("LockersLeft", panel.transform).transform;
            panel.lockersRight = (RectTransform)Obj("LockersRight", panel.transform).transform;

            // One set of choices for one player; two sets, P1 and P2, for two players.
            void Choices(Transform parent, string suffix, bool isPlayer2)
            {
                Button("ButtonCountryPrev" + suffix, parent, "<", () => panel.ButtonCountryPrev(isPlayer2));
                Button("ButtonCountryNext" + suffix, parent, ">", () => panel.ButtonCountryNext(isPlayer2));
                Button("ButtonSkinPrev" + suffix, parent, "<", () => panel.ButtonSkinPrev(isPlayer2));
                Button("ButtonSkinNext" + suffix, parent, ">", () => panel.ButtonSkinNext(isPlayer2));
                Button("ButtonGenderPrev" + suffix, parent, "<", () => panel.ButtonGenderPrev(isPlayer2));
                Button("ButtonGenderNext" + suffix, parent, ">", () => panel.ButtonGenderNext(isPlayer2));
                Button("ButtonRandomize" + suffix, parent, "RANDOM", () => panel.ButtonRandomize(isPlayer2));
            }

            panel.singlePlayer = Obj("SinglePlayer", panel.transform);
            panel.flagImage = Image("Flag", panel.singlePlayer.transform);
            panel.maleFemale = Text("MaleFemale", panel.singlePlayer.transform);
            Choices(panel.singlePlayer.transform, "", false);

            // The two-player choices start inactive, and the single-player set starts active.
            panel.doublePlayer = Obj("DoublePlayer", panel.transform, false);
            panel.flagImageP1 = Image("FlagP1", panel.doublePlayer.transform);
            panel.flagImageP2 = Image("FlagP2", panel.doublePlayer.transform);
            panel.maleFemaleP1 = Text("MaleFemaleP1", panel.doublePlayer.transform);
            panel.maleFemaleP2 = Text("MaleFemaleP2", panel.doublePlayer.transform);
            Choices(panel.doublePlayer.transform, "P1", false);
            Choices(panel.doublePlayer.transform, "P2", true);

            Button("ButtonBackPlayer", panel.transform, "BACK", panel.ButtonBack);
            Button("ButtonConfirm", panel.transform, "OK", panel.ButtonConfirm);
        }

        static void BuildSelectDiscipline(UIMainMenu menu, Transform canvas)
        {
            UIPanelSelectDiscipline panel = Obj("PanelSelectDiscipline", menu.panels).AddComponent<UIPanelSelectDiscipline>();
            menu.panelSelectDiscipline = panel;
            panel.transform.localPosition = new Vector3(2560, 0, 0);
            Transform t = panel.transform;

            panel.disciplineLogo = Image("DisciplineLogo", t);
            panel.disciplineName = Text("DisciplineName", t);
            panel.bestText = Text("BestText", t);
            Button("ButtonPrevDiscipline", t, "<", panel.ButtonPrevDiscipline);
            Button("ButtonNextDiscipline", t, ">", panel.ButtonNextDiscipline);
            Button("ButtonBackDiscipline", t, "BACK", panel.ButtonBack);

            panel.unlockedInfo = Obj("UnlockedInfo", t);
            panel.unlockedInfoText = Text("UnlockedInfoText", panel.unlockedInfo.transform);
            // Six mastery medals, MasteryMedal1 to MasteryMedal6, all under the unlocked info.
            panel.masteryMedals = Enumerable.Range(1, 6).Select(i => Image("MasteryMedal" + i, panel.unlockedInfo.transform)).ToArray();
            panel.overlayMaterial = Assets.Material("MedalOverlayGray");
            panel.lockedInfo = Obj("LockedInfo", t);
            panel.lockedInfoText = Text("LockedInfoText", panel.lockedInfo.transform);

            panel.buttonUnlocked = Obj("ButtonsUnlocked", t);
            // The play button sits under ButtonsUnlocked, so it is shown and hidden together with
            // that group.
            panel.playButton = Button("ButtonPlay", panel.buttonUnlocked.transform, "PLAY", panel.ButtonPlaySelectedDiscipline);
            panel.buttonInfo = Button("ButtonInfo", t, "?", panel.ButtonInfo).gameObject;
            panel.buttonLocked = Button("ButtonUnlockDiscipline", t, "UNLOCK", panel.ButtonUnlockDiscipline).gameObject;
            panel.buttonUnlockAll = Button("ButtonUnlockAll", t, "UNLOCK ALL", panel.ButtonUnlockAll).gameObject;

            // The unlock-all popup, which the menu's back key closes too.
            panel.unlockAllPopUp = Obj("UnlockAllPopUp", canvas, false);
            // The same popup object is also given to the menu, which closes it when the back key
            // is pressed.
            menu.unlockAllPopUp = panel.unlockAllPopUp;
            Text("UnlockAllText", panel.unlockAllPopUp.transform, "UNLOCK ALL DISCIPLINES NOW!");
            panel.unlockAllPriceText = Text("UnlockAllPriceText", panel.unlockAllPopUp.transform);
            Button("ButtonBuyUnlockAll", panel.unlockAllPopUp.transform, "BUY", panel.ButtonBuyUnlockAll);
            Button("ButtonCloseUnlockAll", panel.unlockAllPopUp.transform, "X", panel.ButtonCloseUnlockAll);

            // Created inactive under the canvas, like the unlock-all popup.
            panel.unlockDisciplinePopUp = Obj("UnlockDisciplinePopUp", canvas, false);
            Transform u = panel.unlockDisciplinePopUp.transform;
            panel.unlockDisciplineText = Text("UnlockDisciplineText", u);
            panel.unlockDisciplinePriceIcon = Image("UnlockDisciplinePriceIcon", u);
            panel.unlockDisciplinePriceIcon2 = Image("UnlockDisciplinePriceIcon2", u);
            panel.unlockDisciplinePriceText = Text("UnlockDisciplinePriceText", u);
            Button("ButtonBuySelectedDiscipline", u, "BUY", panel.ButtonBuySelectedDiscipline);
            Button("ButtonCloseUnlockDiscipline", u, "X", panel.ButtonCloseUnlockDiscipline);

            // The tutorial starts inactive. The tutorial and the discipline panel each hold a
            // reference to the other.
            UITutorial tutorial = Obj("Tutorial", canvas, false).AddComponent<UITutorial>();
            panel.uiTutorial = tutorial;
            tutorial.uiSelectDiscipline = panel;
            tutorial.titleText = Text("TutorialTitle", tutorial.transform);
            tutorial.infoText = Text("TutorialInfo", tutorial.transform);
            // Each tutorial page is an inactive child. The nine lines below make one page for each
            // registered discipline.
            GameObject Tut(string n) => Obj(n, tutorial.transform, false);
            tutorial.tutSprint = Tut("TutSprint");
            tutorial.tutWeightlifting = Tut("TutWeightlifting");
            tutorial.tutJavelin = Tut("TutJavelin");
            tutorial.tutSwimming = Tut("TutSwimming");
            tutorial.tutHurdles = Tut("TutHurdles");
            tutorial.tutLongJump = Tut("TutLongJump");
            tutorial.tutMiddleDistanceRunning = Tut("TutMiddleDistanceRunning");
            tutorial.tutRowing = Tut("TutRowing");
            tutorial.tutPoleVault = Tut("TutPoleVault");
            tutorial.bgRect = (RectTransform)Obj("TutorialBackground", tutorial.transform).transform;
            tutorial.posPlay = new Vector2(0, 60);
            tutorial.posClose = new Vector2(0, 0);
            tutorial.play = Button("ButtonTutorialPlay", tutorial.transform, "PLAY", tutorial.ButtonPlay).gameObject;
            Button("ButtonTutorialClose", tutorial.transform, "X", tutorial.ButtonClose);
        }

        static void BuildOptions(UIMainMenu menu, Transform canvas)
        {
            UIOptionsPopUp options = Obj("OptionsPopUp", canvas, false).AddComponent<UIOptionsPopUp>();
            menu.optionsPopUp = options;
            Transform t = options.transform;

            // Button puts its Image on the same object, so GetComponent returns that target
            // graphic, whose sprite then switches between the on and off sprites.
            options.soundImage = Button("ButtonSoundToggle", t, "SOUND", options.ButtonSoundToggle).GetComponent<Image>();
            options.soundOnSprite = Assets.Sprite("SoundOn");
            options.soundOffSprite = Assets.Sprite("SoundOff");
            GameObject notifications = Obj("NotificationsOption", t);
            options.notifImage = Button("ButtonNotifications", notifications.transform, "NOTIFICATIONS", options.ButtonNotifications).GetComponent<Image>();
            options.notifOnSprite = Assets.Sprite("NotifOn");
            options.notifOffSprite = Assets.Sprite("NotifOff");

            options.achievementsOption = Button("ButtonAchievements", t, "ACHIEVEMENTS", options.ButtonAchievements).gameObject;
            // The icon is a child Image of the achievements button and holds one sprite for each
            // of the two platforms.
            PlatformDependantIcon icon = Image("AchievementsIcon", options.achievementsOption.transform).gameObject.AddComponent<PlatformDependantIcon>();
            icon.iconGoogle = Assets.Sprite("AchievementsGoogle");
            icon.iconIOS = Assets.Sprite("AchievementsIOS");
            Button("ButtonLeaderboards", t, "LEADERBOARDS", options.ButtonLeaderboards);
            options.iCloudLoadOption = Button("ButtonICloudLoad", t, "LOAD FROM ICLOUD", options.ButtonICloudLoad).gameObject;
            options.privacyOption = Button("ButtonPrivacy", t, "PRIVACY POLICY", options.ButtonPrivacy).gameObject;
            options.removeAdsOption = Button("ButtonShowRemoveAds", t, "REMOVE ADS", options.ButtonShowRemoveAds).gameObject;
            options.rateOption = Button("ButtonRate", t, "RATE US", options.ButtonRate).gameObject;
            Button("ButtonRestorePurchases", t, "RESTORE PURCHASES", options.ButtonRestorePurchases);
            Button("ButtonMoreGames", t, "MORE GAMES", options.ButtonMoreGames);
            Button("ButtonLike", t, "LIKE US", options.ButtonLike);
            Button("ButtonCloseOptions", t, "X", menu.ButtonCloseOptions);

            // The remove-ads popup is a child of the options popup and starts inactive.
            options.removeAdsPopUp = Obj("RemoveAdsPopUp", t, false);
            Text("RemoveAdsText", options.removeAdsPopUp.transform, "REMOVE ALL ADS FOREVER!");
            options.removeAdsPriceText = Text("RemoveAdsPriceText", options.removeAdsPopUp.transform);
            Button("ButtonBuyRemoveAds", options.removeAdsPopUp.transform, "BUY", options.ButtonBuyRemoveAds);
            Button("ButtonCloseRemoveAds", options.removeAdsPopUp.transform, "X", options.ButtonCloseRemoveAds);
        }
    }
}
