using System;
using System.Collections.Generic;

/// <summary>
/// One way a CPU athlete can race: its stages, each a list of legs.
/// </summary>
[Serializable]
public class Swimming50mBehaviourPattern
{
    public List<Swimming50mBehaviourStage> BehaviourStages = new List<Swimming50mBehaviourStage>();
}
