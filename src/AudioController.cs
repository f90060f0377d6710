/*
 * Plays every sound through one singleton that survives scene loads. One-shot sounds share the sfx
 * source, while each loop has its own source so loops can run together and be stopped one at a
 * time. Clips are found by name in the clips list, and gender-specific names are built by
 * appending "Male" or "Female". Music and crowd volumes can be faded by coroutines that run on
 * unscaled time. The mute switch acts on the global listener volume rather than on single sources,
 * so it covers every source at once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's music and sounds; kept across scenes. The sound switch is stored in the
/// "AudioSound" pref and applied to the listener's volume.
/// </summary>
public class AudioController : MonoBehaviour
{
    public static AudioController Instance;

    public AudioSource music;
    public AudioSource sfx;
    public AudioSource crowdBegining;
    public AudioSource crowdLoop;
    public AudioSource javelinFlyLoop;
    public AudioSource angleChangeLoop;
    public AudioSource holdLoop;

    /// <summary>
    /// Clips looked up by name, e.g. "ButtonClick" or "JumpMale".
    /// </summary>
    public List<AudioClip> clips = new List<AudioClip>();

    private void Awake()
    {
        // A second copy, such as one in a reloaded scene, destroys itself and returns before
        // touching the volume, so the first instance stays the only one.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);

        // Sound is on until the player turns it off.
        if (!PlayerPrefs.HasKey("AudioSound"))
        {
            Prefs.SetBool("AudioSound", true);
        }
        // The stored switch sets the global listener volume on start, so the player's choice
        // survives a restart.
        AudioListener.volume = Prefs.GetBool("AudioSound") ? 1f : 0f;
    }

    private AudioClip Clip(string clipName)
    {
        // Returns the first clip whose asset name equals the given name, or null when none
        // matches.
        return clips.Find(c => c.name == clipName);
    }

    private void Play(string clipName, float pitch = 1f)
    {
        // Pitch is set on every call, so a raised countdown pitch does not carry over to the next
        // sound, which passes the default of 1.
        sfx.pitch = pitch;
        sfx.PlayOneShot(Clip(clipName));
    }

    private void PlayLoop(AudioSource source, string clipName)
    {
        // Volume is reset to 1, so a loop replayed on a source that was faded down starts at full
        // volume.
        source.clip = Clip(clipName);
        source.loop = true;
        source.volume = 1f;
        source.Play();
    }

    private static string ForGender(string clipName, Gender gender)
    {
        // For example, "Jump" with Female gives "JumpFemale".
        return clipName + (gender == Gender.Female ? "Female" : "Male");
    }

    #region Sound switch
    public void MuteSound()
    {
        // Only the global listener is silenced; the sources keep playing, so unmuting resumes them
        // where they are.
        AudioListener.volume = 0f;
        Prefs.SetBool("AudioSound", false);
    }

    public void UnmuteSound()
    {
        AudioListener.volume = 1f;
        Prefs.SetBool("AudioSound", true);
    }
    #endregion

    #region Music and volume fades
    public void PlayMusicMainMenu()
    {
        PlayLoop(music, "MusicMainMenu");
    }

    /// <summary>
    /// Moves the music volume to the target over the duration, in unscaled time.
    /// </summary>
    public void SetMusicVolumeSmooth(float targetVolume, float duration)
    {
        // The fade starts from the music's current volume, so a fade begun during another fade
        // continues from there.
        StartCoroutine(Fade(music, music.volume, targetVolume, duration));
    }

    /// <summary>
    /// Plays the source from one volume and fades it to another, e.g. the crowd at the start.
    /// </summary>
    public void PlaySoundWithSmoothMute(AudioSource source, float fromVolume, float toVolume, float duration)
    {
        source.volume = fromVolume;
        source.Play();
        StartCoroutine(Fade(source, fromVolume, toVolume, duration));
    }

    private System.Collections.IEnumerator Fade(AudioSource source, float fromVolume, float toVolume, float duration)
    {
        float t = 0f;
        // With a duration of 2 and 1 s passed, t/duration is 0.5 and the volume sits halfway.
        // Unscaled time keeps the fade going while the game is paused. A duration of 0 or less
        // skips the loop.
        while (t < duration)
        {
            t += Time.unscaledDeltaTime;
            source.volume = Mathf.Lerp(fromVolume, toVolume, t / duration);
            yield return null;
        }
        // The last step can overshoot the duration, and Lerp clamps the fraction, but this line
        // sets the exact target at the end.
        source.volume = toVolume;
    }
    #endregion

    #region Loops
    public void PlayCrowdLoop() { PlayLoop(crowdLoop, "CrowdLoop"); }
    public void PlayAngleChangeLoop() { PlayLoop(angleChangeLoop, "AngleChangeLoop"); }
    public void StopAngleChangeLoop() { angleChangeLoop.Stop(); }
    public void PlayHold(bool isMale) { PlayLoop(holdLoop, isMale ? "HoldMale" : "HoldFemale"); }
    /// <summary>
    /// The hold loop stops before the lift sound plays, so the two do not overlap.
    /// </summary>
    public void PlayToLift(bool isMale) { holdLoop.Stop(); Play(isMale ? "ToLiftMale" : "ToLiftFemale"); }
    #endregion

    #region Sounds
    public void PlayButtonClick() { Play("ButtonClick"); }
    public void PlayRandomSwipe() { Play("RandomSwipe"); }
    public void PlayAlienEasterEgg() { Play("AlienEasterEgg"); }
    /// <summary>
    /// Each countdown beep can be pitched higher than the last.
    /// </summary>
    public void PlayCountdown(float pitch) { Play("Countdown", pitch); }
    public void PlayShot() { Play("Shot"); }
    public void PlayWhistleStart() { Play("WhistleStart"); }
    public void PlayFalseStartSound() { Play("FalseStart"); }
    public void PlayApplause() { Play("Applause"); }
    public void PlayApplauseStart() { Play("ApplauseStart"); }
    public void PlayStamp() { Play("Stamp"); }
    public void PlayPhoto() { Play("Photo"); }
    public void PlayJump(Gender gender) { Play(ForGender("Jump", gender)); }
    public void PlayLongJump(Gender gender) { Play(ForGender("LongJump", gender)); }
    public void PlayHurdlesFail(Gender gender) { Play(ForGender("HurdlesFail", gender)); }
    public void PlayJumpLanding() { Play("JumpLanding"); }
    public void PlayHitOnFloor() { Play("HitOnFloor"); }
    public void PlayHitWater() { Play("HitWater"); }
    public void PlaySwimSlide() { Play("SwimSlide"); }
    /// <summary>
    /// The throw is a one-shot on sfx, while the flight sound loops on its own source until it is
    /// stopped.
    /// </summary>
    public void PlayJavelinThrow() { Play("JavelinThrow"); PlayLoop(javelinFlyLoop, "JavelinFlyLoop"); }
    public void PlayParrotSquawk() { Play("ParrotSquawk"); }
    public void PlayAddWeight() { Play("AddWeight"); }
    public void PlayMinWeight() { Play("MinWeight"); }
    public void PlayTimeSignalOne() { Play("TimeSignalOne"); }
    public void PlayTimeSignalTwo() { Play("TimeSignalTwo"); }
    public void PlayGameOverWin() { Play("GameOverWin"); }
    public void PlayBonusExp() { Play("BonusExp"); }
    public void PlayBonusMedal() { Play("BonusMedal"); }
    public void PlayExpAdded() { Play("ExpAdded"); }
    #endregion
}
