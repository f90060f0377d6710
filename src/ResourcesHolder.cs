using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's shared data: the disciplines, the countries with their flags and kit, and the skin
/// materials; kept across scenes.
/// </summary>
public class ResourcesHolder : MonoBehaviour
{
    public static ResourcesHolder Instance;

    public List<DisciplineScriptable> disciplines = new List<DisciplineScriptable>();
    /// <summary>
    /// One entry for every Country value, the easter egg's included.
    /// </summary>
    public List<CountryScriptable> countries = new List<CountryScriptable>();
    /// <summary>
    /// Indexed by SkinColor.
    /// </summary>
    public List<Material> bodyMaterials = new List<Material>();

    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public DisciplineScriptable GetDisciplineData(Discipline discipline)
    {
        return disciplines.Find(d => d.Discipline == discipline);
    }

    /// <summary>
    /// The discipline unlocked at the given level; past the last unlock, the last one unlocked.
    /// </summary>
    public DisciplineScriptable GetDisciplineForLevel(int level)
    {
        DisciplineScriptable found = null;
        foreach (DisciplineScriptable d in disciplines)
        {
            if (d.UnlockLevel <= level && (found == null || d.UnlockLevel > found.UnlockLevel))
            {
                found = d;
            }
        }
        return found;
    }

    public CountryScriptable GetCountryScriptable(Country country)
    {
        return countries.Find(c => c.Country == country);
    }

    public Sprite GetFlagForCountry(Country country)
    {
        return GetCountryScriptable(country).Flag;
    }

    public Material GetBodyMaterial(SkinColor color)
    {
        return bodyMaterials[(int)color];
    }

    /// <summary>
    /// Steps through the normal countries and wraps at both ends; the easter egg is never reached.
    /// </summary>
    public Country GetNextCountry(Country country)
    {
        return (Country)(((int)country + 1) % (int)Country.ZzzEasterEgg);
    }

    public Country GetPrevCountry(Country country)
    {
        return (Country)(((int)country - 1 + (int)Country.ZzzEasterEgg) % (int)Country.ZzzEasterEgg);
    }
}
