/// <summary>
/// The bomb trigger tile.
/// </summary>
public class BombTile : TriggerTile
{
}
