/*
 * Checks engine-side jobs through the test host: the startup work, DPI-based drag thresholds and
 * pool availability. Objects are built inactive and woken with SetActive, and EngineHost.RunFrame
 * then advances the engine, so the asserts can tell work done on wake from work that waits for a
 * frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class EngineJobsTests
{
    [Fact]
    public void StartupLoadsTweaksInitialisesSoundAndAttachesAnalyticsOnTheNextFrame()
    {
        TestHost.FreshData();
        string log = TestHost.CaptureLog(EngineHost.RunInitializeOnLoadMethods);

        Assert.Contains("[SystemInitializer] System initialization", log);
        Assert.Equal(1000, TweaksSystem.Instance.TryGetIntValue("InitialCoins", 0));
        WWiseSoundManager sound = Assert.IsType<WWiseSoundManager>(SoundManager.Instance);
        Assert.True(sound.bankInfo.ContainsKey("Board"));
        Assert.Equal(new[] { "EffectsOn", "MusicOn", "MusicInit" }, AkSoundEngine.postedEvents);
        // The listener is absent right after startup and present after one frame, which shows that
        // attaching it is deferred to the next frame.
        Assert.Null(Analytics.Instance.gameObject.GetComponent<AnalyticsUIEventsListener>());

        EngineHost.RunFrame(0.02f);
        Assert.NotNull(Analytics.Instance.gameObject.GetComponent<AnalyticsUIEventsListener>());
    }

    [Fact]
    public void DragCorrectorScalesThresholdsFromA160DpiBaselineAndNeverLowersThem()
    {
        GameObject highDpi = TestHost.Inactive("EventSystem");
        EventSystem eventSystem = highDpi.AddComponent<EventSystem>();
        DragRecognizer recognizer = highDpi.AddComponent<DragRecognizer>();
        recognizer.MoveTolerance = 5;
        highDpi.AddComponent<DragCorrector>();
        GameObject lowDpi = TestHost.Inactive("EventSystem");
        EventSystem lowEventSystem = lowDpi.AddComponent<EventSystem>();
        lowDpi.AddComponent<DragCorrector>();
        // This object has neither an EventSystem nor a DragRecognizer, so the corrector also runs
        // where both are missing.
        GameObject bare = TestHost.Inactive("Bare");
        bare.AddComponent<DragCorrector>();

        // At 320 dpi the factor is 320/160 = 2, so the asserts expect recognizer tolerance 5 to
        // become 10 and the event system threshold to be 20.
        Screen.dpi = 320.0f;
        highDpi.SetActive(true);
        bare.SetActive(true);
        EngineHost.RunFrame(0.02f);
        // At 120 dpi the factor is 0.75, which would shrink the threshold; the assert of 10 checks
        // that it is kept instead.
        Screen.dpi = 120.0f;
        lowDpi.SetActive(true);
        EngineHost.RunFrame(0.02f);

        Assert.Equal(20, eventSystem.pixelDragThreshold);
        Assert.Equal(10, recognizer.MoveTolerance);
        Assert.Equal(10, lowEventSystem.pixelDragThreshold);
    }

    [Fact]
    public void PoolableIsAvailableWhileItsObjectIsInactive()
    {
        Poolable poolable = new GameObject("Pooled").AddComponent<Poolable>();
        Assert.False(poolable.IsAvailable());
        poolable.gameObject.SetActive(false);
        Assert.True(poolable.IsAvailable());
    }
}
