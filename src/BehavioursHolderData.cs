/*
 * Asset holding CPU behaviour data: for each of five races, a list of tiers, each tier a list of
 * patterns for that race.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The CPU athletes' behaviour patterns for the five races, one tier for each mastery level 0-6.
/// </summary>
[CreateAssetMenu(fileName = "BehavioursHolder", menuName = "BehavioursHolderData", order = 3)]
public class BehavioursHolderData : ScriptableObject
{
    /// <summary>
    /// Each race has its own pattern type, so each race gets its own tier list.
    /// </summary>
    public List<BehaviourTier<Run100mBehaviourPattern>> Run100mTiers = new List<BehaviourTier<Run100mBehaviourPattern>>();
    public List<BehaviourTier<Hurdles110mBehaviourPattern>> Hurdles110mTiers = new List<BehaviourTier<Hurdles110mBehaviourPattern>>();
    public List<BehaviourTier<Swimming50mBehaviourPattern>> Swimming50mTiers = new List<BehaviourTier<Swimming50mBehaviourPattern>>();
    public List<BehaviourTier<RowingBehaviourPattern>> RowingTiers = new List<BehaviourTier<RowingBehaviourPattern>>();
    public List<BehaviourTier<MiddleDistanceRunningBehaviourPattern>> MiddleDistanceRunningTier = new List<BehaviourTier<MiddleDistanceRunningBehaviourPattern>>();
}

/// <summary>
/// Wraps each tier's list in a serializable class because Unity's serializer does not store a list
/// of lists directly.
/// </summary>
[Serializable]
public class BehaviourTier<T>
{
    public List<T> BehaviourPatterns = new List<T>();
}
