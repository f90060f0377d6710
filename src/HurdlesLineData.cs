using UnityEngine;

/// <summary>
/// A hurdles lane: where the runner starts and the line whose children are its hurdles.
/// </summary>
public class HurdlesLineData
{
    public Vector3 CharacterStartPosition;
    public Transform HurdlesLine;
}
