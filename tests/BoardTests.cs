using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests
{
    static int Posted(string eventName)
    {
        return AkSoundEngine.postedEvents.Count(e => e == eventName);
    }

    static string TilesLeft(Match3BoardGameLogic logic)
    {
        return string.Join(" ", from row in Enumerable.Range(0, logic.boardData.NumRows)
                                from col in Enumerable.Range(0, logic.boardData.NumColumns)
                                where TestHost.TileAt(row, col) != null
                                select row + "," + col);
    }

    static Match3BoardGameLogic FullBoard(Match3Tile[] prefabs, params (int row, int col)[] directionals)
    {
        Match3BoardGameLogic logic = TestHost.Board(3, 3, prefabs);
        for (int row = 0; row < 3; row++)
        {
            for (int col = 0; col < 3; col++)
            {
                if (directionals.Contains((row, col)))
                {
                    TestHost.Spawn<DirectionalDestroyTile>(row, col);
                }
                else
                {
                    TestHost.Spawn<NormalTile>(row, col);
                }
            }
        }
        return logic;
    }

    [Fact]
    public void DirectionalTileSoundsWhenAttachedAndFiresALineWhenDestroyedOrDoubleTapped()
    {
        TestHost.FreshData();
        TestHost.Board(1, 2, TestHost.DirectionalPrefab());
        DirectionalDestroyTile destroyed = TestHost.Spawn<DirectionalDestroyTile>(0, 0);
        DirectionalDestroyTile tapped = TestHost.Spawn<DirectionalDestroyTile>(0, 1);
        Assert.Equal(2, Posted("TileCreationDirectional"));

        destroyed.Destroy();
        tapped.HandleDoubleTap();

        Assert.Equal(2, Posted("TileActivationDirectional"));
        DirectionalTileRenderer renderer = destroyed.DirectionalRenderer;
        Assert.Contains(renderer.DestroyEffectPrefabToSpawn, new[] { renderer.destroyEffectRowPrefab, renderer.destroyEffectColumnPrefab });
        Assert.Same(tapped.DirectionalRenderer.destroyEffectRowPrefab, tapped.DirectionalRenderer.DestroyEffectPrefabToSpawn);
        TestHost.RunSeconds(1.0f);
        Assert.True(destroyed == null && tapped == null);
    }

    [Fact]
    public void ALineClearSparesClaimedAndIndestructibleTilesAndADirectionalItHitsCrossesIt()
    {
        TestHost.FreshData();
        Match3Tile[] prefabs = { TestHost.TilePrefab<NormalTile, NormalTileRenderer>(), TestHost.DirectionalPrefab() };
        Match3BoardGameLogic logic = FullBoard(prefabs, (2, 1));
        TestHost.TileAt(0, 1).IsDestructible = false;
        ((NormalTile)TestHost.TileAt(1, 1)).Claim(this);
        GameObject columnClear = ((DirectionalDestroyTile)prefabs[1]).DirectionalRenderer.destroyEffectColumnPrefab;

        UnityEngine.Object.Instantiate(columnClear, new Vector3(1.0f, 0.0f, -0.3f), Quaternion.identity);
        TestHost.RunSeconds(2.0f);
        Assert.Equal("0,0 0,1 0,2 1,0 1,1 1,2", TilesLeft(logic));

        logic = FullBoard(prefabs, (1, 2));
        GameObject rowClear = ((DirectionalDestroyTile)prefabs[1]).DirectionalRenderer.destroyEffectRowPrefab;
        UnityEngine.Object.Instantiate(rowClear, new Vector3(0.0f, -1.0f, -0.3f), Quaternion.identity);
        TestHost.RunSeconds(2.0f);
        Assert.Equal("0,0 0,1 2,0 2,1", TilesLeft(logic));
    }

    [Fact]
    public void SwappedDirectionalTilePicksItsLineOrComboByTheNeighbour()
    {
        TestHost.FreshData();
        TestHost.Board(3, 4, TestHost.TilePrefab<NormalTile, NormalTileRenderer>(), TestHost.DirectionalPrefab(), TestHost.TilePrefab<BombTile, NormalTileRenderer>());
        DirectionalDestroyTile sameColumn = TestHost.Spawn<DirectionalDestroyTile>(0, 0);
        DirectionalDestroyTile sameRow = TestHost.Spawn<DirectionalDestroyTile>(0, 1);
        DirectionalDestroyTile withBomb = TestHost.Spawn<DirectionalDestroyTile>(1, 1);
        DirectionalDestroyTile bombSwappedIn = TestHost.Spawn<DirectionalDestroyTile>(2, 2);
        DirectionalDestroyTile crossed = TestHost.Spawn<DirectionalDestroyTile>(0, 3);
        DirectionalDestroyTile other = TestHost.Spawn<DirectionalDestroyTile>(1, 3);
        BombTile bomb = TestHost.Spawn<BombTile>(2, 1);
        BombTile swappingBomb = TestHost.Spawn<BombTile>(1, 2);

        sameColumn.CombineWith(TestHost.Spawn<NormalTile>(1, 0));
        sameRow.CombineWith(TestHost.Spawn<NormalTile>(0, 2));
        withBomb.CombineWith(bomb);
        swappingBomb.CombineWith(bombSwappedIn);
        crossed.CombineWith(other);

        DirectionalTileRenderer renderer = sameColumn.DirectionalRenderer;
        Assert.Same(renderer.destroyEffectColumnPrefab, sameColumn.DirectionalRenderer.DestroyEffectPrefabToSpawn);
        Assert.Same(renderer.destroyEffectRowPrefab, sameRow.DirectionalRenderer.DestroyEffectPrefabToSpawn);
        Assert.Same(renderer.destroyEffectComboBombPrefab, withBomb.DirectionalRenderer.DestroyEffectPrefabToSpawn);
        Assert.Same(renderer.destroyEffectComboBombPrefab, bombSwappedIn.DirectionalRenderer.DestroyEffectPrefabToSpawn);
        Assert.Same(renderer.destroyEffectCrossPrefab, crossed.DirectionalRenderer.DestroyEffectPrefabToSpawn);
        // The partner goes at once, without its own effect.
        Assert.False(bomb.useDestroyEffect || swappingBomb.useDestroyEffect || other.useDestroyEffect);
        Assert.True(TestHost.TileAt(2, 1) == null && TestHost.TileAt(1, 2) == null && TestHost.TileAt(1, 3) == null);
        Assert.True(sameColumn.IsDestroying && sameRow.IsDestroying && withBomb.IsDestroying && bombSwappedIn.IsDestroying && crossed.IsDestroying);
    }

    [Fact]
    public void DirectionalRendererSpawnsTheChosenEffectBeforeTheTileAndFinishesHalfASecondLater()
    {
        TestHost.FreshData();
        TestHost.Board(1, 2, TestHost.DirectionalPrefab());
        DirectionalTileRenderer renderer = TestHost.Spawn<DirectionalDestroyTile>(0, 1).DirectionalRenderer;
        renderer.DestroyEffectPrefabToSpawn = Spawned.Prefab("Marker");
        Spawned.all.Clear();
        int finished = 0;

        renderer.DoDestroy(() => finished++);
        Assert.Equal(new Vector3(1.0f, 0.0f, -0.3f), Assert.Single(Spawned.all).transform.position);
        TestHost.RunSeconds(0.3f);
        Assert.Equal(0, finished);
        TestHost.RunSeconds(0.3f);
        Assert.Equal(1, finished);

        renderer.DestroyEffectPrefabToSpawn = null;
        renderer.DoDestroy(() => finished++);
        TestHost.RunSeconds(0.6f);
        Assert.Single(Spawned.all);
        Assert.Equal(2, finished);
    }

    static DestroyEffectColorBombWithNormalOrTriggerTile ColorBomb(TileColorType color, Type triggerType)
    {
        GameObject effectObject = TestHost.Inactive("ColorBomb");
        DestroyEffectColorBombWithNormalOrTriggerTile effect = effectObject.AddComponent<DestroyEffectColorBombWithNormalOrTriggerTile>();
        effect.trailEffect = TestHost.Inactive("Trail");
        effect.trailEffect.AddComponent<TrailRenderer>();
        effect.tileHit = Spawned.Prefab("TileHit");
        effect.effectColor = color;
        effect.triggerType = triggerType;
        effectObject.SetActive(true);
        return effect;
    }

    [Fact]
    public void ColorBombWithANormalTileDestroysItsColoursFreeNormalTilesWhileTheBoardIsUnstable()
    {
        TestHost.FreshData();
        Match3BoardGameLogic logic = TestHost.Board(2, 3, TestHost.TilePrefab<NormalTile, NormalTileRenderer>(), TestHost.TilePrefab<BombTile, NormalTileRenderer>());
        NormalTile target = TestHost.Spawn<NormalTile>(0, 0, TileColorType.Red);
        TestHost.Spawn<NormalTile>(0, 1, TileColorType.Red).Claim(this);
        TestHost.Spawn<NormalTile>(0, 2, TileColorType.Red).IsDestructible = false;
        TestHost.Spawn<BombTile>(1, 0, TileColorType.Red);
        TestHost.Spawn<NormalTile>(1, 1, TileColorType.Blue);
        NormalTile destroying = TestHost.Spawn<NormalTile>(1, 2, TileColorType.Red);
        destroying.useDestroyEffect = false;
        destroying.Destroy();

        DestroyEffectColorBombWithNormalOrTriggerTile effect = ColorBomb(TileColorType.Red, typeof(NormalTile));
        EngineHost.RunFrame(0.05f);
        Assert.False(logic.IsBoardStable);
        TestHost.RunSeconds(3.0f);

        Assert.True(target.IsMatched);
        Assert.False(destroying.IsMatched);
        Assert.Equal("0,1 0,2 1,0 1,1", TilesLeft(logic));
        Assert.True(logic.IsBoardStable);
        Assert.Equal(0, logic.unstableLock);
        Assert.Equal(1, Posted("TileMatchStop"));
        Assert.True(effect == null);
    }

    [Fact]
    public void ColorBombWithATriggerTurnsItsColourIntoThatTriggerWhichGoesOff()
    {
        TestHost.FreshData();
        Match3BoardGameLogic logic = TestHost.Board(3, 3, TestHost.TilePrefab<NormalTile, NormalTileRenderer>(), TestHost.DirectionalPrefab());
        TestHost.Spawn<NormalTile>(0, 0, TileColorType.Red);
        TestHost.Spawn<NormalTile>(2, 2, TileColorType.Red);
        TestHost.Spawn<NormalTile>(1, 1, TileColorType.Blue);

        ColorBomb(TileColorType.Red, typeof(DirectionalDestroyTile));
        TestHost.RunSeconds(4.0f);

        Assert.Equal(2, Posted("TileCreationDirectional"));
        Assert.Equal(2, Posted("TileActivationDirectional"));
        Assert.Null(TestHost.TileAt(0, 0));
        Assert.True(logic.IsBoardStable);
    }

    [Fact]
    public void ColorBombWithoutAColourPicksOneTheWinConditionDoesNotAskFor()
    {
        TestHost.FreshData();
        Match3BoardGameLogic logic = TestHost.Board(1, 2, TestHost.TilePrefab<NormalTile, NormalTileRenderer>());
        TileColorType[] asked = { TileColorType.Red, TileColorType.Green, TileColorType.Blue, TileColorType.Yellow };
        logic.winConditions = new WinDestroyTiles
        {
            destroyTiles = asked.Select(color => new DestroyTilesPair { type = TestHost.TilePrefab<NormalTile, NormalTileRenderer>(color) }).ToArray()
        };
        TestHost.Spawn<NormalTile>(0, 0, TileColorType.Purple);
        TestHost.Spawn<NormalTile>(0, 1, TileColorType.Red);

        ColorBomb(TileColorType.None, typeof(NormalTile));
        TestHost.RunSeconds(3.0f);

        Assert.Equal("0,1", TilesLeft(logic));
    }

    [Fact]
    public void ObjectiveComboTurnsObjectivesIntoTheTriggerAndSpawnsTheCollisionAtTheFirst()
    {
        TestHost.FreshData();
        Match3BoardGameLogic logic = TestHost.Board(2, 3, TestHost.TilePrefab<NormalTile, NormalTileRenderer>(), TestHost.DirectionalPrefab());
        logic.winConditions = new WinDestroyTiles
        {
            destroyTiles = new[] { new DestroyTilesPair { type = TestHost.TilePrefab<NormalTile, NormalTileRenderer>(TileColorType.Red) } }
        };
        TestHost.Spawn<NormalTile>(0, 0, TileColorType.Blue);
        TestHost.Spawn<NormalTile>(0, 1, TileColorType.Red);
        TestHost.Spawn<NormalTile>(1, 2, TileColorType.Red);
        GameObject effectObject = TestHost.Inactive("ObjectiveCombo");
        DestroyEffectCombineWithBombOrDirectionalTile effect = effectObject.AddComponent<DestroyEffectCombineWithBombOrDirectionalTile>();
        effect.triggerType = typeof(DirectionalDestroyTile);
        effect.collisionEffect = Spawned.Prefab("Collision");
        Spawned.all.Clear();

        effectObject.SetActive(true);
        TestHost.RunSeconds(2.0f);

        Assert.Equal(2, Posted("TileCreationDirectional"));
        Assert.Equal(2, Posted("TileActivationDirectional"));
        Assert.Equal(1, Posted("TileActivationObjetiveDestroyerFinish"));
        Spawned collision = Assert.Single(Spawned.all, spawned => spawned.name.StartsWith("Collision"));
        Assert.Equal(new Vector3(1.0f, 0.0f, -0.3f), collision.transform.position);
        Assert.True(effect == null);
    }

    [Fact]
    public void ObsoleteColorBombComboOnlyLogsItsError()
    {
        DestroyEffectCombineWithColorBomb effect = new GameObject("Obsolete").AddComponent<DestroyEffectCombineWithColorBomb>();

        string log = TestHost.CaptureLog(() => TestHost.RunSeconds(1.5f));

        Assert.Contains("Error:  - OBSOLETE CLASS - ", log);
        Assert.True(effect != null);
    }

    [Fact]
    public void TilesIgnoreRepeatedOrRefusedDestroysAndStayClaimedWhileAnyClaimerHolds()
    {
        TestHost.FreshData();
        Match3BoardGameLogic logic = TestHost.Board(1, 2, TestHost.TilePrefab<NormalTile, NormalTileRenderer>(), TestHost.DirectionalPrefab());
        NormalTile stone = TestHost.Spawn<NormalTile>(0, 0);
        stone.IsDestructible = false;
        DirectionalDestroyTile tile = TestHost.Spawn<DirectionalDestroyTile>(0, 1);
        object other = new object();

        stone.Destroy();
        tile.Claim(this);
        tile.Claim(other);
        tile.Release(this);
        Assert.True(tile.IsClaimed());
        tile.Release(other);
        Assert.False(tile.IsClaimed());
        tile.Destroy();
        tile.Destroy();

        Assert.False(stone.IsDestroying);
        Assert.Equal(1, Posted("TileActivationDirectional"));
        logic.IsBoardStable = false;
        logic.unstableLock = 1;
        logic.TryCheckStableBoard();
        Assert.False(logic.IsBoardStable);
        logic.unstableLock = 0;
        logic.TryCheckStableBoard();
        Assert.True(logic.IsBoardStable);
    }
}
