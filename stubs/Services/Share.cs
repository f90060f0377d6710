// Stand-in for the native share sheet plug-in (Share): prints what would be shared.
using System;

public class Share
{
    public static Share instance { get; } = new Share();

    public void ShareScore(string score, object discipline) =>
        Console.WriteLine("Share: I scored " + score + " in " + discipline + "!");
}
