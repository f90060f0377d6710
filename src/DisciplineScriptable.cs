/*
 * Editor-created asset holding one discipline's display and scoring settings.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Discipline", menuName = "DisciplineScriptable", order = 1)]
public class DisciplineScriptable : ScriptableObject
{
    public Discipline Discipline;
    public Sprite DisciplineLogo;
    public string DisciplineName;
    public string DisciplineInfo;
    public int UnlockLevel;
    public float WorldRecord;
    /// <summary>
    /// A .NET numeric format string; "N3" shows three decimal places with group separators.
    /// </summary>
    public string scoreFormat = "N3";
    public string scoreSufix;
    public bool isTechnical;
    public int sceneNumber;
}
