/*
 * Drives the WWise sound manager, built from the SoundManager prefab in Resources, and checks the
 * events it posts to AkSoundEngine, its persisted toggles, its bank bookkeeping and its handling
 * of pause. Each test starts with FreshData, so the event list is empty and no toggles are stored
 * from an earlier run.
 */
using UnityEngine;
using Xunit;

public class SoundTests
{
    static WWiseSoundManager NewManager(string defaultSoundBank = null)
    {
        GameObject prefab = Resources.Load<GameObject>("SoundManager");
        if (defaultSoundBank != null)
        {
            // The bank is set on the loaded prefab before Instantiate, so the clone carries it
            // into Init.
            prefab.GetComponent<WWiseSoundManager>().defaultSoundBank = defaultSoundBank;
        }
        return Object.Instantiate(prefab).GetComponent<WWiseSoundManager>();
    }

    [Fact]
    public void TogglesPostTheirEventAndPersistSoANewManagerRestoresThem()
    {
        TestHost.FreshData();
        WWiseSoundManager manager = NewManager();
        manager.Init();
        manager.EnableSFX(false);
        manager.EnableMusic(false);
        manager.PlaySound(SoundEvents.TILE_MATCH);
        manager.PlayMusic(SoundEvents.MUSIC_SCENE_MAP);
        // Init posts EffectsOn, MusicOn and MusicInit. Each toggle then posts its Off event, and
        // each play call posts its own event name.
        Assert.Equal(new[] { "EffectsOn", "MusicOn", "MusicInit", "EffectsOff", "MusicOff", "TileMatch", "MusicSceneMap" }, AkSoundEngine.postedEvents);

        AkSoundEngine.postedEvents.Clear();
        WWiseSoundManager restored = NewManager();
        restored.Init();
        Assert.False(restored.sfxEnabled);
        Assert.False(restored.musicEnabled);
        // The new manager reads the stored toggles and posts their Off events before MusicInit.
        Assert.Equal(new[] { "EffectsOff", "MusicOff", "MusicInit" }, AkSoundEngine.postedEvents);
    }

    [Fact]
    public void ADefaultBankThatFailsToLoadLogsTheErrorAndLeavesInitUndone()
    {
        TestHost.FreshData();
        // An empty bank name fails to load with AK_Fail, and Init stops before posting any event.
        WWiseSoundManager manager = NewManager(string.Empty);

        string log = TestHost.CaptureLog(manager.Init);

        Assert.Contains("Error: [WWiseSoundManager] Error loading bank: 0 -- AK_Fail", log);
        Assert.Empty(AkSoundEngine.postedEvents);
    }

    [Fact]
    public void BanksAreKeptUnderTheirMappedNameAndUnloadedOnDestroy()
    {
        TestHost.FreshData();
        WWiseSoundManager manager = NewManager(SoundEvents.BANK_MAP);
        manager.Init();
        Assert.True(manager.bankInfo.ContainsKey("Map"));

        // Banks are tracked under the part of the path after the last slash, so "Banks/Extra" is
        // kept as "Extra".
        manager.LoadBankAsync("Banks/Extra");
        Assert.True(manager.bankInfo.ContainsKey("Extra"));
        manager.UnloadBank("Banks/Extra");
        Assert.False(manager.bankInfo.ContainsKey("Extra"));
        Assert.False(AkBankManager.loadedBanks.ContainsKey("Extra"));

        manager.LoadBank("Banks/Other");
        Assert.True(AkBankManager.loadedBanks.ContainsKey("Other"));
        manager.UnloadBank("Banks/Other");
        Assert.False(AkBankManager.loadedBanks.ContainsKey("Other"));

        // Destroy takes effect at the end of a frame, so a frame must run before the default bank
        // is found unloaded.
        Object.Destroy(manager.gameObject);
        EngineHost.RunFrame(0.02f);
        Assert.False(AkBankManager.loadedBanks.ContainsKey("Map"));
        Assert.False(manager.bankInfo.ContainsKey("Map"));
    }

    [Fact]
    public void PauseSuspendsTheSoundEngineAndResumeWakesIt()
    {
        TestHost.FreshData();
        // The manager is never initialised, yet pause and resume still suspend and wake the sound
        // engine.
        NewManager();

        EngineHost.ApplicationPause(true);
        Assert.True(AkSoundEngine.isSuspended);
        EngineHost.ApplicationPause(false);
        Assert.False(AkSoundEngine.isSuspended);
    }
}
