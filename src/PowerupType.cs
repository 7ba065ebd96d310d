/// <summary>
/// The powerups a savegame stores; Powerup1 is the hammer.
/// </summary>
public enum PowerupType
{
    Powerup1
}
