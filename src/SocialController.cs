/*
 * Connects the game to Google Play Games for sign-in, leaderboards and achievements, through one
 * instance that survives scene loads. Awake activates the platform and signs the player in, unless
 * a stored "CancelledLogin" flag records that an earlier attempt failed; each later sign-in path
 * clears that flag on success. A discipline passed to UpdateLeaderboard has its stored best turned
 * into a whole-number score for ReportScore. A discipline passed to UpdateAchievements has its
 * stored mastery level mapped to achievements, which UnlockAchievement reports. The Show methods
 * open the platform's own screens and sign the player in first when needed.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class SocialController : MonoBehaviour {

    /// <summary>
    /// Set by the first instance to run Awake and kept across scene loads. Later copies destroy
    /// themselves, so other code reaches the live controller through this field. It is null until
    /// that first Awake has run.
    /// </summary>
    public static SocialController Instance;

    /// <summary>
    /// Leaderboard identifiers, one per discipline. UpdateLeaderboard and
    /// ShowLeaderboard(Discipline) choose among them with matching switches, so a new discipline
    /// needs a case in both.
    /// </summary>
    private const string LEADERBOARD_ID_SPRINT = "CgkIyIKi-4scEAIQAQ";
    private const string LEADERBOARD_ID_WEIGHTLIFTING = "CgkIyIKi-4scEAIQAg";
    private const string LEADERBOARD_ID_JAVELIN = "CgkIyIKi-4scEAIQAw";
    private const string LEADERBOARD_ID_SWIMMING = "CgkIyIKi-4scEAIQBA";
    private const string LEADERBOARD_ID_HURDLES = "CgkIyIKi-4scEAIQBQ";
    private const string LEADERBOARD_ID_LONGJUMP = "CgkIyIKi-4scEAIQBg";

    /// <summary>
    /// Five achievement identifiers per discipline, numbered by the mastery level at which
    /// UpdateAchievements unlocks them.
    /// </summary>
    private const string ACHIEVEMENT_ID_DASH_1 = "CgkIyIKi-4scEAIQBw";
    private const string ACHIEVEMENT_ID_DASH_2 = "CgkIyIKi-4scEAIQCA";
    private const string ACHIEVEMENT_ID_DASH_3 = "CgkIyIKi-4scEAIQCQ";
    private const string ACHIEVEMENT_ID_DASH_4 = "CgkIyIKi-4scEAIQCg";
    private const string ACHIEVEMENT_ID_DASH_5 = "CgkIyIKi-4scEAIQCw";

    private const string ACHIEVEMENT_ID_WEIGHTLIFTING_1 = "CgkIyIKi-4scEAIQDA";
    private const string ACHIEVEMENT_ID_WEIGHTLIFTING_2 = "CgkIyIKi-4scEAIQDQ";
    private const string ACHIEVEMENT_ID_WEIGHTLIFTING_3 = "CgkIyIKi-4scEAIQDg";
    private const string ACHIEVEMENT_ID_WEIGHTLIFTING_4 = "CgkIyIKi-4scEAIQDw";
    private const string ACHIEVEMENT_ID_WEIGHTLIFTING_5 = "CgkIyIKi-4scEAIQEA";

    private const string ACHIEVEMENT_ID_SWIMMING_1 = "CgkIyIKi-4scEAIQEQ";
    private const string ACHIEVEMENT_ID_SWIMMING_2 = "CgkIyIKi-4scEAIQEg";
    private const string ACHIEVEMENT_ID_SWIMMING_3 = "CgkIyIKi-4scEAIQEw";
    private const string ACHIEVEMENT_ID_SWIMMING_4 = "CgkIyIKi-4scEAIQFA";
    private const string ACHIEVEMENT_ID_SWIMMING_5 = "CgkIyIKi-4scEAIQFQ";

    private const string ACHIEVEMENT_ID_JAVELIN_1 = "CgkIyIKi-4scEAIQFg";
    private const string ACHIEVEMENT_ID_JAVELIN_2 = "CgkIyIKi-4scEAIQFw";
    private const string ACHIEVEMENT_ID_JAVELIN_3 = "CgkIyIKi-4scEAIQGA";
    private const string ACHIEVEMENT_ID_JAVELIN_4 = "CgkIyIKi-4scEAIQGQ";
    private const string ACHIEVEMENT_ID_JAVELIN_5 = "CgkIyIKi-4scEAIQGg";

    private const string ACHIEVEMENT_ID_HURDLES_1 = "CgkIyIKi-4scEAIQGw";
    private const string ACHIEVEMENT_ID_HURDLES_2 = "CgkIyIKi-4scEAIQHA";
    private const string ACHIEVEMENT_ID_HURDLES_3 = "CgkIyIKi-4scEAIQHQ";
    private const string ACHIEVEMENT_ID_HURDLES_4 = "CgkIyIKi-4scEAIQHg";
    private const string ACHIEVEMENT_ID_HURDLES_5 = "CgkIyIKi-4scEAIQHw";

    private const string ACHIEVEMENT_ID_LONGJUMP_1 = "CgkIyIKi-4scEAIQIA";
    private const string ACHIEVEMENT_ID_LONGJUMP_2 = "CgkIyIKi-4scEAIQIQ";
    private const string ACHIEVEMENT_ID_LONGJUMP_3 = "CgkIyIKi-4scEAIQIg";
    private const string ACHIEVEMENT_ID_LONGJUMP_4 = "CgkIyIKi-4scEAIQIw";
    private const string ACHIEVEMENT_ID_LONGJUMP_5 = "CgkIyIKi-4scEAIQJA";

    /// <summary>
    /// Unlocked in UpdateAchievements once the discipline just played and Sprint, Weightlifting,
    /// Javelin, Hurdles, LongJump and Swimming are all at mastery level 5 or more.
    /// </summary>
    private const string ACHIEVEMENT_ID_SPORTSHERO = "CgkIyIKi-4scEAIQJQ";

    /// <summary>
    /// Leaderboards for the Rowing and MiddleDistanceRunning cases in the switches below.
    /// </summary>
    private const string LEADERBOARD_ID_ROWING = "CgkIyIKi-4scEAIQMQ";
    private const string LEADERBOARD_ID_800M = "CgkIyIKi-4scEAIQMg";

    private const string ACHIEVEMENT_ID_ROWING_1 = "CgkIyIKi-4scEAIQJw";
    private const string ACHIEVEMENT_ID_ROWING_2 = "CgkIyIKi-4scEAIQKA";
    private const string ACHIEVEMENT_ID_ROWING_3 = "CgkIyIKi-4scEAIQKQ";
    private const string ACHIEVEMENT_ID_ROWING_4 = "CgkIyIKi-4scEAIQKg";
    private const string ACHIEVEMENT_ID_ROWING_5 = "CgkIyIKi-4scEAIQKw";

    private const string ACHIEVEMENT_ID_800M_1 = "CgkIyIKi-4scEAIQLA";
    private const string ACHIEVEMENT_ID_800M_2 = "CgkIyIKi-4scEAIQLQ";
    private const string ACHIEVEMENT_ID_800M_3 = "CgkIyIKi-4scEAIQLg";
    private const string ACHIEVEMENT_ID_800M_4 = "CgkIyIKi-4scEAIQLw";
    private const string ACHIEVEMENT_ID_800M_5 = "CgkIyIKi-4scEAIQMA";

    /// <summary>
    /// Unlocked only after the first sports-hero check passes and all eight disciplines have
    /// reached Prefs.MAX_MASTERY_LEVEL.
    /// </summary>
    private const string ACHIEVEMENT_ID_SPORTSHERO2 = "CgkIyIKi-4scEAIQJg";

    
    /// <summary>
    /// Keeps a single controller alive across scenes. Any further copy destroys its whole
    /// GameObject and returns before touching the platform, so activation and automatic sign-in
    /// happen once per run.
    /// </summary>
    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();

        // Activate has already run, which makes Social route through Play Games; the
        // PlayGamesPlatform casts in the Show methods rely on that. Automatic sign-in runs only
        // when the player is not signed in and the last recorded attempt did not fail. Auth stores
        // a failure as CancelledLogin = true, so the player is not prompted on every launch until
        // a sign-in from another path succeeds.
        if (!Social.localUser.authenticated && !Prefs.GetBool("CancelledLogin"))
        {

            Auth();

        }
   
    }

    void InitGameCircle()
    {
    }

    /// <summary>
    /// Signs in on behalf of Awake and records the outcome in the CancelledLogin flag that Awake
    /// reads on the next launch. The result arrives in the callback, not when this method returns.
    /// </summary>
    private void Auth()
    {
        // This call needs to be made before we can proceed to other calls in the Social API
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Prefs.SetBool("CancelledLogin", false);
            }
            else
            {
                Debug.Log("You've failed to log in");
                ShowNativeAuthError();
                Prefs.SetBool("CancelledLogin", true);
            }
        });


    }

    /// <summary>
    /// Called on every failed sign-in path. The message goes through the UnityAndroidExtras
    /// singleton, so that object must exist when a failure comes back.
    /// </summary>
    private void ShowNativeAuthError()
    {
        UnityAndroidExtras.instance.makeToast("Failed to sign in. Please check your network connection and try again", 1);
    }

    /// <summary>
    /// Reads the stored best for the discipline and reports it as a whole number, scaled so that
    /// decimals survive. Sprint, Swimming, Hurdles, Rowing and MiddleDistanceRunning keep three
    /// places (12.3456 becomes 12346). Javelin and LongJump keep two (7.456 becomes 746), and
    /// Weightlifting is only rounded (182.6 becomes 183). Changing a factor changes the meaning of
    /// scores already on the board.
    /// </summary>
    public void UpdateLeaderboard(Discipline disc)
    {
        // Nothing is reported while signed out, and nothing is queued. Because the stored best is
        // read fresh each time, a best set while offline reaches the board the next time this runs
        // while signed in.
        if (Social.localUser.authenticated)
        {
            long score = 0;
            string leaderboardID = "";
            switch (disc)
            {
                case Discipline.Sprint:

                    leaderboardID = LEADERBOARD_ID_SPRINT;
                    score = Mathf.RoundToInt(Prefs.GetBest(disc) * 1000);

                    break;
                case Discipline.Weightlifting:

                    leaderboardID = LEADERBOARD_ID_WEIGHTLIFTING;
                    score = Mathf.RoundToInt(Prefs.GetBest(disc));

                    break;
                case Discipline.Javelin:

                    leaderboardID = LEADERBOARD_ID_JAVELIN;
                    score = Mathf.RoundToInt(Prefs.GetBest(disc) * 100);

                    break;
                case Discipline.Swimming:

                    leaderboardID = LEADERBOARD_ID_SWIMMING;
                    score = Mathf.RoundToInt(Prefs.GetBest(disc) * 1000);

                    break;
                case Discipline.Hurdles:

                    leaderboardID = LEADERBOARD_ID_HURDLES;
                    score = Mathf.RoundToInt(Prefs.GetBest(disc) * 1000);

                    break;
                case Discipline.LongJump:

                    leaderboardID = LEADERBOARD_ID_LONGJUMP;
                    score = Mathf.RoundToInt(Prefs.GetBest(disc) * 100);

                    break;
                case Discipline.Rowing:

                    leaderboardID = LEADERBOARD_ID_ROWING;
                    score = Mathf.RoundToInt(Prefs.GetBest(disc) * 1000);

                    break;
                case Discipline.MiddleDistanceRunning:

                    leaderboardID = LEADERBOARD_ID_800M;
                    score = Mathf.RoundToInt(Prefs.GetBest(disc) * 1000);

                    break;
                // Any other discipline has no leaderboard, so the method returns without reporting
                // or logging.
                default:
                    return;
            }

            Debug.Log("Reporting scores to leaderboard");

            ReportScore(score, leaderboardID);

        }
        else
        {
            Debug.Log("Cannot report score to leaderboard. User not authenticated");
        }
    }

    /// <summary>
    /// Unlocks every achievement at or below the discipline's stored mastery level, plus the two
    /// all-round ones when their conditions hold. It re-reports achievements that are already
    /// unlocked on each call. While signed out it does nothing and logs nothing.
    /// </summary>
    public void UpdateAchievements(Discipline disc)
    {
        if (Social.localUser.authenticated)
        {
            Debug.Log("user authenticated, checking achievements!");
            int masteryLevel = Prefs.GetMasteryLevel(disc);

            // First sports-hero check. Rowing and MiddleDistanceRunning are not part of this test,
            // so a player can earn SPORTSHERO without having played them.
            if (masteryLevel >= 5 && Prefs.GetMasteryLevel(Discipline.Sprint) >= 5 && Prefs.GetMasteryLevel(Discipline.Weightlifting) >= 5 &&
                Prefs.GetMasteryLevel(Discipline.Javelin) >= 5 && Prefs.GetMasteryLevel(Discipline.Hurdles) >= 5 &&
                Prefs.GetMasteryLevel(Discipline.LongJump) >= 5 && Prefs.GetMasteryLevel(Discipline.Swimming) >= 5)
            {
                UnlockAchievement(ACHIEVEMENT_ID_SPORTSHERO);

                // This check is nested, so it is only reached when the first check passes. It
                // needs all eight disciplines at Prefs.MAX_MASTERY_LEVEL.
                if (Prefs.GetMasteryLevel(Discipline.Sprint) >= Prefs.MAX_MASTERY_LEVEL && Prefs.GetMasteryLevel(Discipline.Weightlifting) >= Prefs.MAX_MASTERY_LEVEL &&
                Prefs.GetMasteryLevel(Discipline.Javelin) >= Prefs.MAX_MASTERY_LEVEL && Prefs.GetMasteryLevel(Discipline.Hurdles) >= Prefs.MAX_MASTERY_LEVEL &&
                Prefs.GetMasteryLevel(Discipline.LongJump) >= Prefs.MAX_MASTERY_LEVEL && Prefs.GetMasteryLevel(Discipline.Swimming) >= Prefs.MAX_MASTERY_LEVEL &&
                Prefs.GetMasteryLevel(Discipline.Rowing) >= Prefs.MAX_MASTERY_LEVEL && Prefs.GetMasteryLevel(Discipline.MiddleDistanceRunning) >= Prefs.MAX_MASTERY_LEVEL)
                {
                    UnlockAchievement(ACHIEVEMENT_ID_SPORTSHERO2);
                }
            }


            // Each case unlocks from the highest tier down, using independent ifs rather than
            // else-ifs. Level 3 in Sprint reports DASH_3, DASH_2 and DASH_1. A level above 5
            // behaves like 5, and level 0 or below reports none. A discipline without a case
            // unlocks nothing here.
            switch (disc)
            {
                case Discipline.Sprint:

                    if (masteryLevel >= 5)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_DASH_5);
                    }
                    if (masteryLevel >= 4)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_DASH_4);
                    }
                    if (masteryLevel >= 3)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_DASH_3);
                    }
                    if (masteryLevel >= 2)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_DASH_2);
                    }
                    if (masteryLevel >= 1)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_DASH_1);
                    }

                    break;
                case Discipline.Weightlifting:

                    if (masteryLevel >= 5)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_WEIGHTLIFTING_5);
                    }
                    if (masteryLevel >= 4)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_WEIGHTLIFTING_4);
                    }
                    if (masteryLevel >= 3)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_WEIGHTLIFTING_3);
                    }
                    if (masteryLevel >= 2)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_WEIGHTLIFTING_2);
                    }
                    if (masteryLevel >= 1)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_WEIGHTLIFTING_1);
                    }

                    break;
                case Discipline.Swimming:

                    if (masteryLevel >= 5)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_SWIMMING_5);
                    }
                    if (masteryLevel >= 4)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_SWIMMING_4);
                    }
                    if (masteryLevel >= 3)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_SWIMMING_3);
                    }
                    if (masteryLevel >= 2)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_SWIMMING_2);
                    }
                    if (masteryLevel >= 1)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_SWIMMING_1);
                    }

                    break;
                case Discipline.Javelin:

                    if (masteryLevel >= 5)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_JAVELIN_5);
                    }
                    if (masteryLevel >= 4)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_JAVELIN_4);
                    }
                    if (masteryLevel >= 3)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_JAVELIN_3);
                    }
                    if (masteryLevel >= 2)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_JAVELIN_2);
                    }
                    if (masteryLevel >= 1)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_JAVELIN_1);
                    }

                    break;
                case Discipline.Hurdles:

                    if (masteryLevel >= 5)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_HURDLES_5);
                    }
                    if (masteryLevel >= 4)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_HURDLES_4);
                    }
                    if (masteryLevel >= 3)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_HURDLES_3);
                    }
                    if (masteryLevel >= 2)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_HURDLES_2);
                    }
                    if (masteryLevel >= 1)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_HURDLES_1);
                    }

                    break;
                case Discipline.LongJump:

                    if (masteryLevel >= 5)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_LONGJUMP_5);
                    }
                    if (masteryLevel >= 4)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_LONGJUMP_4);
                    }
                    if (masteryLevel >= 3)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_LONGJUMP_3);
                    }
                    if (masteryLevel >= 2)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_LONGJUMP_2);
                    }
                    if (masteryLevel >= 1)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_LONGJUMP_1);
                    }

                    break;
                case Discipline.Rowing:

                    if (masteryLevel >= 5)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_ROWING_5);
                    }
                    if (masteryLevel >= 4)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_ROWING_4);
                    }
                    if (masteryLevel >= 3)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_ROWING_3);
                    }
                    if (masteryLevel >= 2)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_ROWING_2);
                    }
                    if (masteryLevel >= 1)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_ROWING_1);
                    }

                    break;
                case Discipline.MiddleDistanceRunning:

                    if (masteryLevel >= 5)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_800M_5);
                    }
                    if (masteryLevel >= 4)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_800M_4);
                    }
                    if (masteryLevel >= 3)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_800M_3);
                    }
                    if (masteryLevel >= 2)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_800M_2);
                    }
                    if (masteryLevel >= 1)
                    {
                        UnlockAchievement(ACHIEVEMENT_ID_800M_1);
                    }

                    break;
            }
        }


    }
    /// <summary>
    /// Reports progress 100 for the given identifier, which marks the achievement fully complete.
    /// The outcome only appears in the log, through the callback. An exception thrown by the call
    /// is logged as a warning instead of reaching the caller, so one failed unlock does not stop
    /// the remaining calls in UpdateAchievements.
    /// </summary>
    public void UnlockAchievement(string achievementID)
	{
		try
		{
            Social.ReportProgress(achievementID, 100, (bool result) =>
            {
                if (result)
                {
                    Debug.Log("Successfully reported achievement progress " + achievementID);
                }
                else
                {
                    Debug.Log("Failed to report achievement " + achievementID);
                }
            });
            
        }
		catch (Exception e)
		{
            Debug.LogWarning("ACHIEVEMENT REPORT ERROR: " + e.Message);
        }		

	}
    
	/// <summary>
	/// Sends an already scaled score to one leaderboard. Unlike UpdateLeaderboard, it does not
	/// check sign-in itself. Exceptions from the call become a warning, and the success flag is
	/// only logged, so a failed report is not retried.
	/// </summary>
	public void ReportScore( long score, string leaderboardID)
	{
        try
        {
            Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
            Social.ReportScore(score, leaderboardID, (bool success) =>
            {
                // The callback captures score, so the logged value is the one sent with this
                // report.
                Debug.Log(success ? "Reported score successfully" : "Failed to report score");
                Debug.Log("Reported Score: " + score);
            });
        }
        catch (Exception e)
        {
            Debug.LogWarning("LEADERBOARD REPORT ERROR: " + e.Message);
        }
        
	}

    /// <summary>
    /// Opens the screen listing all leaderboards, signing in first if needed. A successful sign-in
    /// here also clears CancelledLogin, so Awake tries automatic sign-in again on later launches. A
    /// failure shows the toast and leaves the flag unchanged.
    /// </summary>
    public void ShowLeaderboard()
    {
        if (Social.localUser.authenticated)
        {
            ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI();
        }
        else
        {
            Social.localUser.Authenticate((bool success) => {
                if(success) {
                    Prefs.SetBool("CancelledLogin",false);
                    ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI();
                }
                else
                {
                    ShowNativeAuthError();
                }
            });

        }
    }

    /// <summary>
    /// Opens one discipline's leaderboard. The identifier is chosen before any sign-in so the
    /// callback can capture it. A discipline with no leaderboard returns before the player is
    /// prompted to sign in.
    /// </summary>
    public void ShowLeaderboard(Discipline disc)
    {
        // Every case below overwrites this value, and the default case returns, so this starting
        // value is never shown.
        string leaderboardID = LEADERBOARD_ID_SPRINT;

        switch (disc)
        {
            case Discipline.Sprint:

                leaderboardID = LEADERBOARD_ID_SPRINT;

                break;
            case Discipline.Weightlifting:

                leaderboardID = LEADERBOARD_ID_WEIGHTLIFTING;

                break;
            case Discipline.Javelin:

                leaderboardID = LEADERBOARD_ID_JAVELIN;

                break;
            case Discipline.Swimming:

                leaderboardID = LEADERBOARD_ID_SWIMMING;

                break;
            case Discipline.Hurdles:

                leaderboardID = LEADERBOARD_ID_HURDLES;

                break;
            case Discipline.LongJump:

                leaderboardID = LEADERBOARD_ID_LONGJUMP;

                break;
            case Discipline.Rowing:

                leaderboardID = LEADERBOARD_ID_ROWING;

                break;
            case Discipline.MiddleDistanceRunning:

                leaderboardID = LEADERBOARD_ID_800M;

                break;
            default:
                return;
        }

        if (Social.localUser.authenticated)
        {
            ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboardID);
        }
        else
        {
            Social.localUser.Authenticate((bool success) => {
                if(success) {
                    Prefs.SetBool("CancelledLogin", false);
                    ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboardID);
                }
                else
                {
                    ShowNativeAuthError();
                }
            });
        }
    }

    /// <summary>
    /// Follows the same sign-in-then-show flow as ShowLeaderboard, for the achievements screen,
    /// including clearing CancelledLogin on success.
    /// </summary>
    public void ShowAchievements()
    {
        if (Social.localUser.authenticated)
        {
            ((PlayGamesPlatform)Social.Active).ShowAchievementsUI();
        }
        else
        {
            Social.localUser.Authenticate((bool success) => {
                if(success) {
                    Prefs.SetBool("CancelledLogin", false);
                    ((PlayGamesPlatform)Social.Active).ShowAchievementsUI();
                }
                else
                {
                    ShowNativeAuthError();
                }
            });
        }
    }

    /// <summary>
    /// Explicit sign-in. On success it clears CancelledLogin, so automatic sign-in in Awake resumes
    /// on later launches. A failure only logs and shows the toast, leaving the flag as it was,
    /// unlike Auth, which sets it.
    /// </summary>
    public void LogIn()
    {
        Social.localUser.Authenticate((bool success) => {
            if(success) {
                Debug.Log("You've logged in");
                Prefs.SetBool("CancelledLogin",false);
            } else {
                Debug.Log("You've failed to log in");
                ShowNativeAuthError();
            }
        });
    }

    /// <summary>
    /// Signs out through the platform instance and leaves CancelledLogin untouched. If that flag is
    /// false, Awake will try to sign the player in again on the next launch.
    /// </summary>
    public void LogOut()
    {
        PlayGamesPlatform.Instance.SignOut();
    }
}
