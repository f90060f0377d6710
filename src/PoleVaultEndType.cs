/// <summary>
/// How a pole vault attempt ended; Normal, at 0, is the default.
/// </summary>
public enum PoleVaultEndType
{
    Normal = 0,
    Fail,
    JumpWim,
    JumpLoose
}
