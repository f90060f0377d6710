using System;
using System.Collections.Generic;

/// <summary>
/// Legs of a race: each leg covers its distance in its time; the times add up to the result.
/// </summary>
[Serializable]
public class Hurdles110mBehaviourStage
{
    public List<float> desiredTimes = new List<float>();
    public List<float> distancesToCover = new List<float>();
}
