/// <summary>
/// Set while a type of monster marches toward the office, shared by every bot of that type.
/// </summary>
public static class Activebot
{
    public static bool knight;
    public static bool ghost;
    public static bool bear;
    public static bool corpse;
}
