/// <summary>
/// Set while a type of monster is frozen by the active camera, shared by every bot of that type.
/// </summary>
public static class bbool
{
    public static bool knight;
    public static bool ghost;
    public static bool bear;
    public static bool corpse;
}
