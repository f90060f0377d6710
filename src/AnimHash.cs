using UnityEngine;

/// <summary>
/// Animator parameter ids, hashed once.
/// </summary>
public static class AnimHash
{
    public static readonly int ParamSpeed = Animator.StringToHash("Speed");
}
