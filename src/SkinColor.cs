/// <summary>
/// The four normal skins from White to Latino, then the alien skin of the easter egg.
/// </summary>
public enum SkinColor
{
    White,
    Black,
    Asian,
    Latino,
    EasterEgg
}
