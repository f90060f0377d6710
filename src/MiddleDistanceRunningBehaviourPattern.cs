using System;
using System.Collections.Generic;

/// <summary>
/// One way a CPU athlete can race: its stages, each a list of legs.
/// </summary>
[Serializable]
public class MiddleDistanceRunningBehaviourPattern
{
    public List<MiddleDistanceRunningBehaviourStage> BehaviourStages = new List<MiddleDistanceRunningBehaviourStage>();
}
