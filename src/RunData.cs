using System;
using System.Collections.Generic;

/// <summary>
/// The recorded run saved by CompetitionController in recordedRun.dat.
/// </summary>
[Serializable]
public class RunData
{
    public float bestTime;
    public float reaction;
    public List<float> runRecord = new List<float>();
}
