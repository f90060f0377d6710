/// <summary>
/// How a long jump attempt ended: normally, failed, or past the line.
/// </summary>
public enum LongJumpEndType
{
    Normal = 0,
    RunFail,
    JumpFail,
    CrossedLine
}
