using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The tests share the engine's statics, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the tests need of a host: a fresh data folder, frames, the log, and a board built as a
/// scene would build it.
/// </summary>
static class TestHost
{
    /// <summary>
    /// Settles what an earlier test left running, then gives this one its own data folder.
    /// </summary>
    public static void FreshData()
    {
        RunSeconds(2.0f);
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "match3-tests", Guid.NewGuid().ToString("N"));
        AkSoundEngine.postedEvents.Clear();
    }

    public static void RunSeconds(float seconds)
    {
        for (float time = 0.0f; time < seconds; time += 0.05f)
        {
            EngineHost.RunFrame(0.05f);
        }
    }

    public static string CaptureLog(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    /// <summary>
    /// An inactive object, as a prefab or a scene object before it loads; SetActive(true) wakes it.
    /// </summary>
    public static GameObject Inactive(string name)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    /// <summary>
    /// A tile prefab with its renderer wired, as the game's tile prefabs are.
    /// </summary>
    public static T TilePrefab<T, TRenderer>(TileColorType color = TileColorType.Red) where T : Match3Tile, new() where TRenderer : NormalTileRenderer, new()
    {
        GameObject prefab = Inactive(typeof(T).Name);
        T tile = prefab.AddComponent<T>();
        tile.TileColor = color;
        tile.tileRenderer = prefab.AddComponent<TRenderer>();
        tile.tileRenderer.tile = tile;
        return tile;
    }

    public static DirectionalDestroyTile DirectionalPrefab()
    {
        DirectionalDestroyTile tile = TilePrefab<DirectionalDestroyTile, DirectionalTileRenderer>();
        tile.DirectionalRenderer.destroyEffectRowPrefab = LineClearPrefab(BoardEffectType.SpecialDirectionalRow);
        tile.DirectionalRenderer.destroyEffectColumnPrefab = LineClearPrefab(BoardEffectType.SpecialDirectionalColumn);
        tile.DirectionalRenderer.destroyEffectCrossPrefab = Spawned.Prefab("Cross");
        tile.DirectionalRenderer.destroyEffectComboBombPrefab = Spawned.Prefab("ComboBomb");
        return tile;
    }

    static GameObject LineClearPrefab(BoardEffectType type)
    {
        GameObject prefab = Spawned.Prefab(type.ToString());
        prefab.AddComponent<BoardCollisionDestroyEffect>().effectType = type;
        return prefab;
    }

    /// <summary>
    /// The board's logic and renderer on one scene object, with its pieces built by one frame.
    /// </summary>
    public static Match3BoardGameLogic Board(int rows, int columns, params Match3Tile[] tilePrefabs)
    {
        GameObject board = Inactive("Board");
        Match3BoardGameLogic logic = board.AddComponent<Match3BoardGameLogic>();
        logic.numRows = rows;
        logic.numColumns = columns;
        logic.boardRenderer = board.AddComponent<Match3BoardRenderer>();
        logic.boardRenderer.tilePrefabs = tilePrefabs;
        board.SetActive(true);
        EngineHost.RunFrame(0.05f);
        return logic;
    }

    public static T Spawn<T>(int row, int col, TileColorType color = TileColorType.None) where T : Match3Tile
    {
        return (T)Match3BoardGameLogic.Instance.boardRenderer.SpawnSpecificTileAt(new BoardCoord(row, col), typeof(T), color);
    }

    public static Match3Tile TileAt(int row, int col)
    {
        return (Match3BoardGameLogic.Instance.boardData[row, col] as Match3BoardPiece).Tile;
    }
}

/// <summary>
/// Marks an effect prefab, and records each of its clones as it wakes.
/// </summary>
class Spawned : MonoBehaviour
{
    public static readonly List<Spawned> all = new List<Spawned>();

    public static GameObject Prefab(string name)
    {
        GameObject prefab = TestHost.Inactive(name);
        prefab.AddComponent<Spawned>();
        return prefab;
    }

    void Awake()
    {
        all.Add(this);
    }
}
