using System;

/// <summary>
/// A tile to destroy to win: its type is a tile prefab, and a normal tile's colour counts too.
/// </summary>
[Serializable]
public class DestroyTilesPair
{
    public Match3Tile type;
}

/// <summary>
/// The win condition of destroying the given tiles.
/// </summary>
[Serializable]
public class WinDestroyTiles
{
    public DestroyTilesPair[] destroyTiles;
}
