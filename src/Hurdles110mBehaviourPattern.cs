using System;
using System.Collections.Generic;

/// <summary>
/// One way a CPU athlete can race: its stages, each a list of legs.
/// </summary>
[Serializable]
public class Hurdles110mBehaviourPattern
{
    public List<Hurdles110mBehaviourStage> BehaviourStages = new List<Hurdles110mBehaviourStage>();
}
