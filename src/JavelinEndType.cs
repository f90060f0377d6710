/// <summary>
/// How a javelin attempt ended: normally, or failing in a phase.
/// </summary>
public enum JavelinEndType
{
    Normal = 0,
    RunFail,
    PrepareThrowFail,
    ThrowFail
}
