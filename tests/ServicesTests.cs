/*
 * Checks the game services: tweak loading, reward parsing, awarding and analytics, the reward UI
 * item, savegame persistence and text styles. Tests that change shared state, such as the tweak
 * sheet on disk or the shared TweaksSystem dictionaries, restore it before they end so that later
 * tests see the shipped values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using PulseEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServicesTests
{
    [Fact]
    public void TweaksLoaderFindsColumnsByHeaderAndFillsEachTypeItKnows()
    {
        // This is the shipped sheet that LoadTweaks reads, and the test overwrites it in place, so
        // the finally block must write it back.
        string sheet = Path.Combine(AppContext.BaseDirectory, "Resources", "Data", "Match3 - Toscana - tweaks parameters  - Data.txt");
        string shipped = File.ReadAllText(sheet);
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            // CRLF endings, a trailing newline and a device locale with a decimal comma.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            // Value is the third column, so the loader has to find columns by header. Under de-DE
            // "1.5" must still parse as 1.5.
            File.WriteAllText(sheet, "Name\tNotes\tValue\tType\r\nMaxLives\tcap\t6\tint\r\nSpeed\t\t1.5\tfloat\r\nTitle\t\tHello\tstring\r\nDebug\t\t1\tbool\r\n");
            TweaksLoader.LoadTweaks();

            // Whole-dictionary equality means MaxLives is the only int entry, so neither the bool
            // row nor the trailing line break adds one.
            Assert.Equal(new Dictionary<string, int> { { "MaxLives", 6 } }, TweaksSystem.Instance.intValues);
            Assert.Equal(new Dictionary<string, float> { { "Speed", 1.5f } }, TweaksSystem.Instance.floatValues);
            Assert.Equal(new Dictionary<string, string> { { "Title", "Hello" } }, TweaksSystem.Instance.stringValues);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
            File.WriteAllText(sheet, shipped);
            // Reloading refills the shared TweaksSystem from the restored sheet.
            TweaksLoader.LoadTweaks();
        }
    }

    [Fact]
    public void TryParseRewardsKeepsOnlyWellFormedPositiveKnownItems()
    {
        // Traced: "100 x Coins" and "2 x Lives" are kept. "Coins" has no amount, "Gems" is
        // unknown, "many" is not a number, 0 is not positive, and lowercase "coins" does not
        // match, so each of those is dropped.
        Reward[] rewards = Reward.TryParseRewards("100 x Coins | 2 x Lives | Coins | 3 x Gems | many x Stars | 0 x Stars | 5 x coins");

        Assert.Equal(new[] { "Coins 100 SoftCoin", "Lives 2 Consumable" }, rewards.Select(r => r.Name + " " + r.Amount + " " + r.Type));
        // Input with no usable entry yields an empty array, not null.
        Assert.Empty(Reward.TryParseRewards(" none "));
    }

    [Fact]
    public void AwardedRewardsReachTheSavegameAndTheLivesSystem()
    {
        TestHost.FreshData();
        Savegame save = ToscanaBlackboard.Instance.savegame;
        save.initialRewardAdded = true;
        int coins = save.coins;
        int hammers = save.GetPowerupAmount(PowerupType.Powerup1);
        LivesSystem lives = LivesSystem.Instance;
        int livesBefore = lives.Lives;
        int notified = 0;
        // Counts LivesChanged raises. The asserts expect three raises even though lives rise by
        // only two.
        Action<int> onLivesChanged = _ => notified++;
        lives.LivesChanged += onLivesChanged;
        long now = Utils.TimeSeconds();

        // Passing true makes parsing also award the rewards. The hammer assert shows that
        // HammerPowerUp lands on PowerupType.Powerup1.
        Reward.TryParseRewards("50 x Coins | 2 x HammerPowerUp | 1 x Lives | 5400 x UnlimitedLives | 3 x Stars", true);
        Reward.Award(new[] { new Reward(Reward.RewardNames.Lives, 1) });
        lives.LivesChanged -= onLivesChanged;

        // A fresh Savegame loaded from disk proves that the awards were written out, not only held
        // in memory.
        Savegame saved = new Savegame();
        saved.Load();
        Assert.Equal(coins + 50, saved.coins);
        Assert.Equal(hammers + 2, saved.GetPowerupAmount(PowerupType.Powerup1));
        Assert.Equal(livesBefore + 2, lives.Lives);
        Assert.Equal(livesBefore + 2, PlayerPrefs.GetInt("Lives"));
        Assert.Equal(3, notified);
        long end = long.Parse(PlayerPrefs.GetString("InfiniteLivesEnd"));
        // The end lies between the start time plus 5400 and the current time plus 5400, because
        // the award happened somewhere in that window.
        Assert.InRange(end, now + 5400, Utils.TimeSeconds() + 5400);

        // A period still running is lengthened from its end, not from now.
        lives.AddInfiniteLivesPeriod(600, false);
        Assert.Equal(end + 600, long.Parse(PlayerPrefs.GetString("InfiniteLivesEnd")));
    }

    [Fact]
    public void AnalyticsInfoSplitsCurrenciesFromItemsAndUnlimitedLivesReadAsHours()
    {
        // Coins and Stars are expected under virtualCurrencies and Lives as the single item, with
        // amount 2.
        Reward[] rewards = { new Reward(Reward.RewardNames.Coins, 100), new Reward(Reward.RewardNames.Stars, 3), new Reward(Reward.RewardNames.Lives, 2) };

        var products = (Dictionary<string, object>)Reward.GetAnalyticsInfo(rewards)["rewardProducts"];

        var currencies = (Dictionary<string, object>[])products["virtualCurrencies"];
        Assert.Equal(new object[] { "Coins", "Stars" }, currencies.Select(c => ((Dictionary<string, object>)c["virtualCurrency"])["virtualCurrencyName"]));
        var items = (Dictionary<string, object>[])products["items"];
        Assert.Equal(2, ((Dictionary<string, object>)Assert.Single(items)["item"])["itemAmount"]);
        // With no rewards, rewardProducts is an empty dictionary rather than one holding empty
        // arrays.
        Assert.Empty((Dictionary<string, object>)Reward.GetAnalyticsInfo(new Reward[0])["rewardProducts"]);
        // 5400 s is 1 h 30 min, giving "1h30m". For 3600 the zero minutes are dropped, giving
        // "1h". Ordinary rewards show the plain count.
        Assert.Equal("1h30m", new Reward(Reward.RewardNames.UnlimitedLives, 5400).ReadableAmount());
        Assert.Equal("1h", new Reward(Reward.RewardNames.UnlimitedLives, 3600).ReadableAmount());
        Assert.Equal("2", new Reward(Reward.RewardNames.Lives, 2).ReadableAmount());
    }

    [Fact]
    public void RewardItemShowsTheRewardAndIsRemovedWhenNotWired()
    {
        GameObject wired = TestHost.Inactive("RewardItem");
        RewardItem item = wired.AddComponent<RewardItem>();
        item.rewardItemIcon = wired.AddComponent<Image>();
        item.rewardItemAmount = wired.AddComponent<Text>();
        Sprite clock = new Sprite();
        item.allIcons = new[]
        {
            new RewardItem.RewardsIcons { rewardType = Reward.RewardNames.Lives, icon = new Sprite() },
            new RewardItem.RewardsIcons { rewardType = Reward.RewardNames.UnlimitedLives, icon = clock }
        };
        wired.SetActive(true);
        // This item has no icon or text wired. After the frame it is destroyed, so Unity's
        // overloaded == reports it as null.
        RewardItem unwired = new GameObject("RewardItem").AddComponent<RewardItem>();
        EngineHost.RunFrame(0.02f);

        item.SetRewardInfo(new Reward(Reward.RewardNames.UnlimitedLives, 5400));

        // The sprite is picked by matching the reward's name against rewardType in allIcons.
        Assert.Same(clock, item.rewardItemIcon.sprite);
        Assert.Equal("1h30m", item.rewardItemAmount.text);
        Assert.True(item != null);
        Assert.True(unwired == null);
    }

    [Fact]
    public void SavegameRoundTripsAndHonoursItsLockTheInitialCoinsTweakAndNewDay()
    {
        TestHost.FreshData();
        string file = Path.Combine(Application.persistentDataPath, "savegame.json");
        // The tweak is set before the first Load so that its coin value can be seen after saving.
        TweaksSystem.Instance.intValues["InitialCoins"] = 1234;
        Savegame save = new Savegame();
        save.Load();
        // The folder is fresh and holds no save file, so the game starts at level 1.
        Assert.Equal(1, save.nextLevel);

        save.saveLock.Lock();
        string log = TestHost.CaptureLog(save.Save);
        Assert.Contains("SAVE LOCK ENABLED", log);
        // While locked, Save only logs and writes no file.
        Assert.False(File.Exists(file));
        save.saveLock.Unlock(false);

        save.OpenNodesIDs = new long[] { 4, 5 };
        save.SetPowerupAmount(PowerupType.Powerup1, 3);
        // This type is set to 9 but reads back as 0 after the round trip, while Powerup1 keeps its
        // value.
        save.SetPowerupAmount((PowerupType)1, 9);
        save.Save();
        // By the first Save the InitialCoins tweak has been applied, and initialRewardAdded is
        // reloaded as true.
        Assert.Equal(1234, save.coins);
        save.coins = 1;
        save.Save();

        Savegame loaded = new Savegame();
        loaded.Load();
        Assert.Equal(1, loaded.coins);
        Assert.True(loaded.initialRewardAdded);
        Assert.Equal(new long[] { 4, 5 }, loaded.OpenNodesIDs);
        Assert.Equal(3, loaded.GetPowerupAmount(PowerupType.Powerup1));
        Assert.Equal(0, loaded.GetPowerupAmount((PowerupType)1));

        // NewDay persists its changes: a reload shows CurrentDay 1 and OpenNodesIDs cleared to
        // null.
        loaded.NewDay();
        Savegame nextDay = new Savegame();
        nextDay.Load();
        Assert.Equal(1, nextDay.CurrentDay);
        Assert.Null(nextDay.OpenNodesIDs);
        // Undoes the edit to InitialCoins in the shared tweak dictionary.
        TweaksLoader.LoadTweaks();
    }

    /// <summary>
    /// The TextStyle is added while the object is inactive, so it is in place before activation
    /// applies the style.
    /// </summary>
    static Text Styled(string styleName)
    {
        GameObject label = TestHost.Inactive("Label");
        Text text = label.AddComponent<Text>();
        label.AddComponent<TextStyle>().styleName = styleName;
        label.SetActive(true);
        return text;
    }

    [Fact]
    public void TextStyleAppliesTheNamedStyleAndItsShadow()
    {
        Text title = Styled("Title");
        Assert.Equal("TitleFont", title.font.name);
        Assert.Equal(0.8f, title.color.g);
        Shadow shadow = title.GetComponent<Shadow>();
        Assert.Equal(0.5f, shadow.effectColor.a);
        Assert.Equal(-2.0f, shadow.effectDistance.y);

        Text body = Styled("Body");
        Assert.Equal("BodyFont", body.font.name);
        Assert.Null(body.GetComponent<Shadow>());

        // An unknown style name leaves the font unset and adds no Shadow.
        Text unknown = Styled("Missing");
        Assert.Null(unknown.font);
        Assert.Null(unknown.GetComponent<Shadow>());
    }
}
