/*
 * Merges game progress between local preferences (Prefs) and a cloud key-value store (JCloudData),
 * keeping the better of the two values for each item. Save helpers read both stores and write a
 * local value upward only when it beats the cloud one, and load helpers copy a cloud value down
 * only when it beats the local one. Keys are a prefix ("PB_", "MASTERY_", "Discipline_") joined to
 * a Discipline value, plus the plain keys "Level" and "AdsRemoved". FirstSave seeds placeholder
 * personal bests, and the public SaveProgress and LoadProgress only write a log message.
 */
using UnityEngine;

public static class ICloudController
{
    /// <summary>
    /// Seeds cloud personal bests with 999 when the cloud sprint best reads 0, so that in
    /// SaveBestResults any real time, such as 12.3, is below 999 and replaces it.
    /// </summary>
    public static void FirstSave()
    {
        // Only the sprint key is tested; if it already holds a nonzero value, the hurdles and
        // swimming keys are left as they are, even if they read 0.
        if (JCloudData.GetFloat("PB_" + Discipline.Sprint) == 0)
        {
            JCloudData.SetFloat("PB_" + Discipline.Sprint, 999.0f);
            JCloudData.SetFloat("PB_" + Discipline.Hurdles, 999.0f);
            JCloudData.SetFloat("PB_" + Discipline.Swimming, 999.0f);
        }
    }

    /// <summary>
    /// Writes only a log message; no value is read or written in either store.
    /// </summary>
    public static void SaveProgress()
    {
        Debug.Log("iCloud not supported on this platform");
    }

    /// <summary>
    /// Writes only a log message, leaving Prefs unchanged.
    /// </summary>
    public static void LoadProgress()
    {
        Debug.Log("iCloud not supported on this platform");

    }

    /// <summary>
    /// Keeps the higher level in the cloud: local 5 over cloud 3 writes 5, while local 2 under
    /// cloud 4, or equal values, write nothing.
    /// </summary>
    private static void SaveLevel()
    {
        int localData = Prefs.GetInt("Level");
        int cloudData = JCloudData.GetInt("Level");
        if (localData > cloudData)
        {
            JCloudData.SetInt("Level", localData);
        }
    }

    /// <summary>
    /// Only a true local flag is pushed, as 1; a false flag writes nothing, so the cloud key is
    /// never set back to 0 from here.
    /// </summary>
    private static void SaveRemoveAds()
    {
        int cloudData = 0;
        if (Prefs.GetBool("AdsRemoved"))
        {
            cloudData = 1;
            JCloudData.SetInt("AdsRemoved", cloudData);
        }
    }

    /// <summary>
    /// For each of six disciplines an unlocked state writes 1 to its "Discipline_" key; locked ones
    /// write nothing, so an unlock already in the cloud stays there.
    /// </summary>
    private static void SaveUnlockedDisciplines()
    {
        int cloudData1 = 0;
        if (Prefs.IsDisciplineUnlocked(Discipline.Sprint))
        {
            cloudData1 = 1;
            JCloudData.SetInt("Discipline_" + Discipline.Sprint, cloudData1);
        }
        int cloudData2 = 0;
        if (Prefs.IsDisciplineUnlocked(Discipline.Hurdles))
        {
            cloudData2 = 1;
            JCloudData.SetInt("Discipline_" + Discipline.Hurdles, cloudData2);
        }
        int cloudData3 = 0;
        if (Prefs.IsDisciplineUnlocked(Discipline.Swimming))
        {
            cloudData3 = 1;
            JCloudData.SetInt("Discipline_" + Discipline.Swimming, cloudData3);
        }
        int cloudData4 = 0;
        if (Prefs.IsDisciplineUnlocked(Discipline.Javelin))
        {
            cloudData4 = 1;
            JCloudData.SetInt("Discipline_" + Discipline.Javelin, cloudData4);
        }
        int cloudData5 = 0;
        if (Prefs.IsDisciplineUnlocked(Discipline.LongJump))
        {
            cloudData5 = 1;
            JCloudData.SetInt("Discipline_" + Discipline.LongJump, cloudData5);
        }
        int cloudData6 = 0;
        if (Prefs.IsDisciplineUnlocked(Discipline.Weightlifting))
        {
            cloudData6 = 1;
            JCloudData.SetInt("Discipline_" + Discipline.Weightlifting, cloudData6);
        }
    }

    /// <summary>
    /// Same max-merge as SaveLevel, done separately for each of six disciplines under "MASTERY_"
    /// keys; each cloud value only ever rises here.
    /// </summary>
    private static void SaveMasteryLevels()
    {
        int localData1 = Prefs.GetMasteryLevel(Discipline.Sprint);
        int cloudData1 = JCloudData.GetInt("MASTERY_" + Discipline.Sprint);
        if (localData1 > cloudData1)
        {
            JCloudData.SetInt("MASTERY_" + Discipline.Sprint, localData1);
        }
        int localData2 = Prefs.GetMasteryLevel(Discipline.Hurdles);
        int cloudData2 = JCloudData.GetInt("MASTERY_" + Discipline.Hurdles);
        if (localData2 > cloudData2)
        {
            JCloudData.SetInt("MASTERY_" + Discipline.Hurdles, localData2);
        }
        int localData3 = Prefs.GetMasteryLevel(Discipline.Swimming);
        int cloudData3 = JCloudData.GetInt("MASTERY_" + Discipline.Swimming);
        if (localData3 > cloudData3)
        {
            JCloudData.SetInt("MASTERY_" + Discipline.Swimming, localData3);
        }
        int localData4 = Prefs.GetMasteryLevel(Discipline.Javelin);
        int cloudData4 = JCloudData.GetInt("MASTERY_" + Discipline.Javelin);
        if (localData4 > cloudData4)
        {
            JCloudData.SetInt("MASTERY_" + Discipline.Javelin, localData4);
        }
        int localData5 = Prefs.GetMasteryLevel(Discipline.LongJump);
        int cloudData5 = JCloudData.GetInt("MASTERY_" + Discipline.LongJump);
        if (localData5 > cloudData5)
        {
            JCloudData.SetInt("MASTERY_" + Discipline.LongJump, localData5);
        }
        int localData6 = Prefs.GetMasteryLevel(Discipline.Weightlifting);
        int cloudData6 = JCloudData.GetInt("MASTERY_" + Discipline.Weightlifting);
        if (localData6 > cloudData6)
        {
            JCloudData.SetInt("MASTERY_" + Discipline.Weightlifting, localData6);
        }
    }

    /// <summary>
    /// Sprint, hurdles and swimming are treated as lower-is-better: local 11.8 against cloud 12.4
    /// writes 11.8, and local 12.9 leaves 12.4 in place.
    /// </summary>
    private static void SaveBestResults()
    {
        float localData1 = Prefs.GetBest(Discipline.Sprint);
        float cloudData1 = JCloudData.GetFloat("PB_" + Discipline.Sprint);
        if (localData1 < cloudData1)
        {
            JCloudData.SetFloat("PB_" + Discipline.Sprint, localData1);
        }
        float localData2 = Prefs.GetBest(Discipline.Hurdles);
        float cloudData2 = JCloudData.GetFloat("PB_" + Discipline.Hurdles);
        if (localData2 < cloudData2)
        {
            JCloudData.SetFloat("PB_" + Discipline.Hurdles, localData2);
        }
        float localData3 = Prefs.GetBest(Discipline.Swimming);
        float cloudData3 = JCloudData.GetFloat("PB_" + Discipline.Swimming);
        if (localData3 < cloudData3)
        {
            JCloudData.SetFloat("PB_" + Discipline.Swimming, localData3);
        }
        // From here long jump, javelin and weightlifting flip to higher-is-better: local 6.2
        // against cloud 5.9 writes 6.2.
        float localData5 = Prefs.GetBest(Discipline.LongJump);
        float cloudData5 = JCloudData.GetFloat("PB_" + Discipline.LongJump);
        if (localData5 > cloudData5)
        {
            JCloudData.SetFloat("PB_" + Discipline.LongJump, localData5);
        }
        float localData4 = Prefs.GetBest(Discipline.Javelin);
        float cloudData4 = JCloudData.GetFloat("PB_" + Discipline.Javelin);
        if (localData4 > cloudData4)
        {
            JCloudData.SetFloat("PB_" + Discipline.Javelin, localData4);
        }
        float localData6 = Prefs.GetBest(Discipline.Weightlifting);
        float cloudData6 = JCloudData.GetFloat("PB_" + Discipline.Weightlifting);
        if (localData6 > cloudData6)
        {
            JCloudData.SetFloat("PB_" + Discipline.Weightlifting, localData6);
        }
    }

    /// <summary>
    /// Pulls the cloud level down only when it is higher, so local progress never drops: cloud 7
    /// over local 4 sets Level to 7.
    /// </summary>
    private static void LoadLevel()
    {
        int localData = Prefs.GetInt("Level");
        int cloudData = JCloudData.GetInt("Level");
        if (cloudData > localData)
        {
            Prefs.SetInt("Level", cloudData);
            // Runs only after the new Level is stored and adds an amount of 0;
            // ExperienceController.Instance must be set here, or the call throws a
            // NullReferenceException.
            ExperienceController.Instance.AddExperience(0);
        }
    }

    /// <summary>
    /// Only an exact cloud value of 1 turns the local flag on; 0 or any other value leaves the
    /// local flag as it is.
    /// </summary>
    private static void LoadRemoveAds()
    {
        int cloudData = JCloudData.GetInt("AdsRemoved");
        if (cloudData == 1)
        {
            Prefs.SetBool("AdsRemoved", true);
        }
    }

    /// <summary>
    /// Unlocks each discipline whose cloud key is exactly 1; nothing here locks a discipline again,
    /// so the merge only adds unlocks.
    /// </summary>
    private static void LoadUnlockedDisciplines()
    {
        int cloudData1 = JCloudData.GetInt("Discipline_" + Discipline.Sprint);
        if (cloudData1 == 1)
        {
            Prefs.UnlockDiscipline(Discipline.Sprint);
        }
        int cloudData2 = JCloudData.GetInt("Discipline_" + Discipline.Hurdles);
        if (cloudData2 == 1)
        {
            Prefs.UnlockDiscipline(Discipline.Hurdles);
        }
        int cloudData3 = JCloudData.GetInt("Discipline_" + Discipline.Swimming);
        if (cloudData3 == 1)
        {
            Prefs.UnlockDiscipline(Discipline.Swimming);
        }
        int cloudData5 = JCloudData.GetInt("Discipline_" + Discipline.LongJump);
        if (cloudData5 == 1)
        {
            Prefs.UnlockDiscipline(Discipline.LongJump);
        }
        int cloudData4 = JCloudData.GetInt("Discipline_" + Discipline.Javelin);
        if (cloudData4 == 1)
        {
            Prefs.UnlockDiscipline(Discipline.Javelin);
        }
        int cloudData6 = JCloudData.GetInt("Discipline_" + Discipline.Weightlifting);
        if (cloudData6 == 1)
        {
            Prefs.UnlockDiscipline(Discipline.Weightlifting);
        }
    }

    /// <summary>
    /// Per-discipline mirror of SaveMasteryLevels: cloud 3 over local 1 sets local mastery to 3,
    /// and equal or lower cloud values are ignored.
    /// </summary>
    private static void LoadMasteryLevels()
    {
        int localData1 = Prefs.GetMasteryLevel(Discipline.Sprint);
        int cloudData1 = JCloudData.GetInt("MASTERY_" + Discipline.Sprint);
        if (cloudData1 > localData1)
        {
            Prefs.SetMasteryLevel(Discipline.Sprint, cloudData1);
        }
        int localData2 = Prefs.GetMasteryLevel(Discipline.Hurdles);
        int cloudData2 = JCloudData.GetInt("MASTERY_" + Discipline.Hurdles);
        if (cloudData2 > localData2)
        {
            Prefs.SetMasteryLevel(Discipline.Hurdles, cloudData2);
        }
        int localData3 = Prefs.GetMasteryLevel(Discipline.Swimming);
        int cloudData3 = JCloudData.GetInt("MASTERY_" + Discipline.Swimming);
        if (cloudData3 > localData3)
        {
            Prefs.SetMasteryLevel(Discipline.Swimming, cloudData3);
        }
        int localData5 = Prefs.GetMasteryLevel(Discipline.LongJump);
        int cloudData5 = JCloudData.GetInt("MASTERY_" + Discipline.LongJump);
        if (cloudData5 > localData5)
        {
            Prefs.SetMasteryLevel(Discipline.LongJump, cloudData5);
        }
        int localData4 = Prefs.GetMasteryLevel(Discipline.Javelin);
        int cloudData4 = JCloudData.GetInt("MASTERY_" + Discipline.Javelin);
        if (cloudData4 > localData4)
        {
            Prefs.SetMasteryLevel(Discipline.Javelin, cloudData4);
        }
        int localData6 = Prefs.GetMasteryLevel(Discipline.Weightlifting);
        int cloudData6 = JCloudData.GetInt("MASTERY_" + Discipline.Weightlifting);
        if (cloudData6 > localData6)
        {
            Prefs.SetMasteryLevel(Discipline.Weightlifting, cloudData6);
        }
    }

    /// <summary>
    /// Every discipline here is compared with greater-than, so a cloud value replaces the local
    /// best only when it is larger: cloud 6.5 against local 6.1 for long jump sets 6.5.
    /// </summary>
    private static void LoadBestResults()
    {
        float localData1 = Prefs.GetBest(Discipline.Sprint);
        float cloudData1 = JCloudData.GetFloat("PB_" + Discipline.Sprint);
        if (cloudData1 > localData1)
        {
            Prefs.SetBest(Discipline.Sprint, cloudData1);
        }
        float localData2 = Prefs.GetBest(Discipline.Hurdles);
        float cloudData2 = JCloudData.GetFloat("PB_" + Discipline.Hurdles);
        if (cloudData2 > localData2)
        {
            Prefs.SetBest(Discipline.Hurdles, cloudData2);
        }
        float localData3 = Prefs.GetBest(Discipline.Swimming);
        float cloudData3 = JCloudData.GetFloat("PB_" + Discipline.Swimming);
        if (cloudData3 > localData3)
        {
            Prefs.SetBest(Discipline.Swimming, cloudData3);
        }
        float localData5 = Prefs.GetBest(Discipline.LongJump);
        float cloudData5 = JCloudData.GetFloat("PB_" + Discipline.LongJump);
        if (cloudData5 > localData5)
        {
            Prefs.SetBest(Discipline.LongJump, cloudData5);
        }
        float localData4 = Prefs.GetBest(Discipline.Javelin);
        float cloudData4 = JCloudData.GetFloat("PB_" + Discipline.Javelin);
        if (cloudData4 > localData4)
        {
            Prefs.SetBest(Discipline.Javelin, cloudData4);
        }
        float localData6 = Prefs.GetBest(Discipline.Weightlifting);
        float cloudData6 = JCloudData.GetFloat("PB_" + Discipline.Weightlifting);
        if (cloudData6 > localData6)
        {
            Prefs.SetBest(Discipline.Weightlifting, cloudData6);
        }
    }
}
