/*
 * Carries one discipline's outcome in a single object: each character's results with country,
 * gender and skin colour, both players' positions, and whether mastery was reached.
 */
using System.Collections.Generic;
using UnityEngine;


public class GameOverData
{
    public Discipline Disc;
    public List<CharacterResultData> CharactersResultDataSet = new List<CharacterResultData>();
    public int Player1Position, Player2Position;
    public bool masteryReached;

    public GameOverData(Discipline Disc) { this.Disc = Disc; }
}

public struct CharacterResultData
{
    public List<float> Results;
    public int Country, Gender, SkinColor;

    public CharacterResultData(List<float> results, int country, int gender, int skinColor)
    {
        // The list reference is stored, not copied.
        Results = results;
        Country = country;
        Gender = gender;
        SkinColor = skinColor;
    }
}
