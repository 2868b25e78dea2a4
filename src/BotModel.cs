/// <summary>
/// The models a camera can show when a monster scares the player on it.
/// </summary>
public enum BotModel
{
    Hare,
    Foxy,
    Bear,
    Chiken
}
