/*
 * Builds every asset the scenes need in memory, in one pass through Load, which has to run before
 * anything reads Disciplines, Countries, BodyMaterials, Behaviours or Bonuses, as those stay null
 * until then. Two tables drive it: DisciplineTable gives one DisciplineScriptable per row, and
 * Races gives each race's length and its seven CPU times, one per mastery level 0 to 6, which
 * Tiers turns into behaviour patterns. Art and animators are blank objects carrying only a name,
 * so code that looks assets up by name still finds them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Start
{
    /// <summary>
    /// The assets the scenes use, in their plainest working form and in one place: the nine
    /// disciplines, the countries (blank flags and kit materials), the skin materials, the CPU
    /// behaviour tiers of the five races, the bonus cards and the animator controllers that code
    /// waits on. Art is a blank placeholder named after what it stands for.
    /// </summary>
    public static class Assets
    {
        /// <summary>Scene units in a metre, as CompetitionControllerTrack.inGameMeter.</summary>
        public const float METER = 0.14222f;

        /// <summary>
        /// One row per discipline in unlock order, levels 1 to 9. worldRecord sets the CPU's
        /// technical results: ResultHolder draws 45-55% of it at mastery 0, so long jump's 8.95
        /// gives 4.03 to 4.92 m, plus 7% a level. format is a .NET numeric format: N2 shows two
        /// decimals, N0 whole kilograms.
        /// </summary>
        public static readonly (Discipline discipline, string name, string info, int unlockLevel, float worldRecord, string format, string suffix, bool technical, int scene)[] DisciplineTable =
        {
            (Discipline.Sprint, "100M SPRINT", "Tap the left and right pads in turn to run. Wait for the shot: a tap before it is a false start.", 1, 9.58f, "N2", "s", false, 2),
            (Discipline.Hurdles, "110M HURDLES", "Tap the pads in turn to run and press JUMP before each hurdle.", 2, 12.80f, "N2", "s", false, 3),
            (Discipline.Swimming, "50M SWIMMING", "Swipe across your panel to swim: the longer the swipe, the stronger the stroke.", 3, 20.91f, "N2", "s", false, 4),
            (Discipline.Javelin, "JAVELIN THROW", "Tap the pads in turn to run up, hold THROW to raise the angle and let go before the line.", 4, 98.48f, "N2", "m", true, 5),
            (Discipline.LongJump, "LONG JUMP", "Tap the pads in turn to run up, hold JUMP to raise the angle and let go before the board.", 5, 8.95f, "N2", "m", true, 6),
            (Discipline.Weightlifting, "WEIGHTLIFTING", "Choose the weight, tap the pads in turn to fill both bars, LIFT in time and hold.", 6, 263f, "N0", "kg", true, 7),
            (Discipline.PoleVault, "POLE VAULT", "Choose the bar height, tap the pads in turn to run up and press JUMP at the right moment.", 7, 6.18f, "N2", "m", true, 8),
            (Discipline.MiddleDistanceRunning, "800M RUN", "Tap the pads in turn to run two laps. Save some strength for the finish.", 8, 100.91f, "N2", "s", false, 9),
            (Discipline.Rowing, "ROWING", "Swipe across your panel to row once the lamps turn green.", 9, 79.00f, "N2", "s", false, 10),
        };

        /// <summary>Race lengths in metres and the CPU's time at each mastery tier 0-6.</summary>
        public static readonly Dictionary<Discipline, (float metres, float[] tierTimes)> Races = new Dictionary<Discipline, (float, float[])>
        {
            { Discipline.Sprint, (100f, new[] { 14.5f, 13.5f, 12.6f, 11.8f, 11.0f, 10.4f, 9.9f }) },
            { Discipline.Hurdles, (110f, new[] { 19.0f, 17.8f, 16.6f, 15.5f, 14.5f, 13.7f, 13.1f }) },
            { Discipline.Swimming, (50f, new[] { 36f, 33f, 30f, 27.5f, 25.5f, 23.5f, 21.8f }) },
            { Discipline.MiddleDistanceRunning, (800f, new[] { 150f, 140f, 131f, 123f, 116f, 110f, 105f }) },
            { Discipline.Rowing, (500f, new[] { 120f, 112f, 104f, 97f, 91f, 85f, 81f }) },
        };

        /// <summary>
        /// Set by Load and replaced by new objects on every call; null until Load has run.
        /// </summary>
        public static List<DisciplineScriptable> Disciplines;
        public static List<CountryScriptable> Countries;
        public static List<Material> BodyMaterials;
        public static BehavioursHolderData Behaviours;
        public static List<BonusData> Bonuses;

        /// <summary>
        /// Each helper makes a new, empty asset with only its name set; the name is all that tells
        /// it apart.
        /// </summary>
        public static Sprite Sprite(string name) => new Sprite { name = name };
        public static Material Material(string name) => new Material { name = name };
        public static RuntimeAnimatorController Blank(string name) => new RuntimeAnimatorController { name = name };

        /// <summary>A controller whose triggers each lead, from any state, to a state of that name.</summary>
        public static RuntimeAnimatorController Triggers(string name, string defaultState, params string[] triggers)
        {
            RuntimeAnimatorController c = new RuntimeAnimatorController { name = name, defaultState = defaultState };
            c.states.Add(new AnimatorState { name = defaultState });
            // Every trigger adds one state and one transition, both named after it; the transition
            // sets only its target and its trigger.
            foreach (string trigger in triggers)
            {
                c.states.Add(new AnimatorState { name = trigger });
                c.transitions.Add(new AnimatorTransition { to = trigger, trigger = trigger });
            }
            return c;
        }

        /// <summary>Makes every asset anew, for a fresh engine.</summary>
        public static void Load()
        {
            // Rows are mapped in table order, so Disciplines lists the disciplines by unlock
            // level.
            Disciplines = DisciplineTable.Select(d =>
            {
                DisciplineScriptable s = ScriptableObject.CreateInstance<DisciplineScriptable>();
                s.name = d.name;
                s.Discipline = d.discipline;
                s.DisciplineLogo = Sprite("Logo" + d.discipline);
                s.DisciplineName = d.name;
                s.DisciplineInfo = d.info;
                s.UnlockLevel = d.unlockLevel;
                s.WorldRecord = d.worldRecord;
                s.scoreFormat = d.format;
                s.scoreSufix = d.suffix;
                // True for javelin, long jump, weightlifting and pole vault, the events decided
                // over attempts.
                s.isTechnical = d.technical;
                // A build index; discipline scenes start at 2, after SceneIndexes.MAIN_MENU and
                // UI_SCENE.
                s.sceneNumber = d.scene;
                return s;
            }).ToList();

            // Range yields (int)Country.ZzzEasterEgg + 1 values, 0 through the egg itself, so the
            // easter egg country gets a flag and kit too even though GetNextCountry and
            // GetPrevCountry never step onto it.
            Countries = Enumerable.Range(0, (int)Country.ZzzEasterEgg + 1).Select(i =>
            {
                Country c = (Country)i;
                CountryScriptable s = ScriptableObject.CreateInstance<CountryScriptable>();
                s.name = c.ToString();
                s.Country = c;
                s.Flag = Sprite("Flag" + c);
                s.ShirtMaterial = Material("Shirt" + c);
                s.ShortsMaterial = Material("Shorts" + c);
                return s;
            }).ToList();

            // Five materials, White to EasterEgg, named "Body" plus the skin; position equals the
            // SkinColor value, so indexing by (int)SkinColor finds the right one.
            BodyMaterials = Enumerable.Range(0, (int)SkinColor.EasterEgg + 1).Select(i => Material("Body" + (SkinColor)i)).ToList();

            // The same generic Tiers call builds every race; the two lambdas attach a stage to a
            // pattern and give a stage its times and distances, because P and S are constrained
            // only by new() and the method can't reach their fields itself.
            Behaviours = ScriptableObject.CreateInstance<BehavioursHolderData>();
            Behaviours.Run100mTiers = Tiers<Run100mBehaviourPattern, Run100mBehaviourStage>(Discipline.Sprint, (p, s) => p.BehaviourStages.Add(s), (s, t, d) => { s.desiredTimes = t; s.distancesToCover = d; });
            Behaviours.Hurdles110mTiers = Tiers<Hurdles110mBehaviourPattern, Hurdles110mBehaviourStage>(Discipline.Hurdles, (p, s) => p.BehaviourStages.Add(s), (s, t, d) => { s.desiredTimes = t; s.distancesToCover = d; });
            Behaviours.Swimming50mTiers = Tiers<Swimming50mBehaviourPattern, Swimming50mBehaviourStage>(Discipline.Swimming, (p, s) => p.BehaviourStages.Add(s), (s, t, d) => { s.desiredTimes = t; s.distancesToCover = d; });
            Behaviours.RowingTiers = Tiers<RowingBehaviourPattern, RowingBehaviourStage>(Discipline.Rowing, (p, s) => p.BehaviourStages.Add(s), (s, t, d) => { s.desiredTimes = t; s.distancesToCover = d; });
            Behaviours.MiddleDistanceRunningTier = Tiers<MiddleDistanceRunningBehaviourPattern, MiddleDistanceRunningBehaviourStage>(Discipline.MiddleDistanceRunning, (p, s) => p.BehaviourStages.Add(s), (s, t, d) => { s.desiredTimes = t; s.distancesToCover = d; });

            // global::Bonus names the enum, since inside Assets the bare name Bonus means the
            // static method below. Pay rises by 5 per mastery level: Victory's 20 becomes 20, 25,
            // and so on up to 50 at mastery 6; {0} and {1} are format placeholders left for the
            // caller.
            Bonuses = new List<BonusData>
            {
                Bonus(global::Bonus.Completed, "+{0} EXP\nFOR COMPLETING {1}", 10),
                Bonus(global::Bonus.Victory, "+{0} EXP\nFOR WINNING {1}", 20),
                Bonus(global::Bonus.Podium, "+{0} EXP\nFOR A PODIUM PLACE IN {1}", 10),
                Bonus(global::Bonus.PersonalBest, "+{0} EXP\nFOR A NEW PERSONAL BEST IN {1}", 15),
                Bonus(global::Bonus.Mastery, "+{0} EXP\nFOR MASTERY IN {1}", 25),
            };
        }

        /// <summary>Pays more at each mastery level: base, base + 5, ...</summary>
        static BonusData Bonus(Bonus bonus, string text, int baseExperience) => new BonusData
        {
            bonus = bonus,
            text = text,
            masteryExperience = Enumerable.Range(0, Prefs.MAX_MASTERY_LEVEL + 1).Select(m => baseExperience + m * 5).ToArray()
        };

        /// <summary>
        /// Four patterns for each tier: the race in four legs (a start over the first tenth, then
        /// three even legs), each pattern a little faster or slower than the tier's time.
        /// </summary>
        static List<BehaviourTier<P>> Tiers<P, S>(Discipline race, System.Action<P, S> addStage, System.Action<S, List<float>, List<float>> fill)
            where P : new() where S : new()
        {
            (float metres, float[] tierTimes) = Races[race];
            // Race length in scene units: 100 m is 14.222 units, 800 m about 113.78.
            float length = metres * METER;
            // Four factors around 1 whose mean is exactly 1, so a tier's patterns average to its
            // listed time.
            float[] spread = { 0.97f, 0.99f, 1.01f, 1.03f };
            // One BehaviourTier per entry of tierTimes, seven for every race here, in mastery
            // order 0 to 6.
            return tierTimes.Select(time => new BehaviourTier<P>
            {
                BehaviourPatterns = spread.Select(f =>
                {
                    float total = time * f;
                    S stage = new S();
                    // Time shares 16% + 3×28% and distance shares 10% + 3×30% each sum to 1, so
                    // the legs add up to the total; the first leg runs at 0.625 of average pace
                    // and the rest at about 1.07. Sprint tier 0 at 0.97: total 14.065 s, legs 2.25
                    // s over 1.42 units, then 3.94 s over 4.27 units three times.
                    fill(stage, new List<float> { total * 0.16f, total * 0.28f, total * 0.28f, total * 0.28f },
                        new List<float> { length * 0.1f, length * 0.3f, length * 0.3f, length * 0.3f });
                    // Each pattern gets exactly one stage holding all four legs.
                    P pattern = new P();
                    addStage(pattern, stage);
                    return pattern;
                }).ToList()
            }).ToList();
        }

        /// <summary>Blank clips named after the sounds AudioController plays.</summary>
        public static List<AudioClip> Clips() => new[]
        {
            "MusicMainMenu", "CrowdLoop", "AngleChangeLoop", "HoldMale", "HoldFemale", "ToLiftMale", "ToLiftFemale",
            "ButtonClick", "RandomSwipe", "AlienEasterEgg", "Countdown", "Shot", "WhistleStart", "FalseStart", "Applause",
            "ApplauseStart", "Stamp", "Photo", "JumpMale", "JumpFemale", "LongJumpMale", "LongJumpFemale", "HurdlesFailMale",
            "HurdlesFailFemale", "JumpLanding", "HitOnFloor", "HitWater", "SwimSlide", "JavelinThrow", "JavelinFlyLoop",
            "ParrotSquawk", "AddWeight", "MinWeight", "TimeSignalOne", "TimeSignalTwo", "GameOverWin", "BonusExp", "BonusMedal", "ExpAdded"
        }.Select(n => new AudioClip { name = n }).ToList();
    }
}
