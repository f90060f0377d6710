using System;
using System.Collections.Generic;

/// <summary>
/// One way a CPU athlete can race: its stages, each a list of legs.
/// </summary>
[Serializable]
public class Run100mBehaviourPattern
{
    public List<Run100mBehaviourStage> BehaviourStages = new List<Run100mBehaviourStage>();
}
