/// <summary>
/// Holds a Firebase setup entry point whose body is empty.
/// </summary>
public class iOSFirebaseInitializer
{
    public static void InitFirebase()
    {
    }
}
