using System;
using System.Collections.Generic;

/// <summary>
/// One way a CPU athlete can race: its stages, each a list of legs.
/// </summary>
[Serializable]
public class RowingBehaviourPattern
{
    public List<RowingBehaviourStage> BehaviourStages = new List<RowingBehaviourStage>();
}
