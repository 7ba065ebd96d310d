using System;
using PulseEngine;
using UnityEngine;

/// <summary>
/// The player's lives and the unlimited-lives period, kept in PlayerPrefs.
/// </summary>
public class LivesSystem
{
    const string PLAYER_PREFS_KEY_LIVES = "Lives";
    const string PLAYER_PREFS_KEY_LIVES_TIME = "LivesTime";
    const string PLAYER_PREFS_KEY_INFINITE_LIVES_END = "InfiniteLivesEnd";
    const int DEFAULT_LIVES = 5;

    static LivesSystem instance;

    public static LivesSystem Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LivesSystem();
            }
            return instance;
        }
    }

    /// <summary>
    /// Raised with the lives when they are saved with notify set.
    /// </summary>
    public event Action<int> LivesChanged;

    public int Lives { get; set; }

    LivesSystem()
    {
        Lives = PlayerPrefs.GetInt(PLAYER_PREFS_KEY_LIVES, DEFAULT_LIVES);
    }

    /// <summary>
    /// Keeps the lives and the time they were counted from; the time is stored as a string.
    /// </summary>
    public void SaveLivesAndNotify(int lives, long livesTime, bool notify)
    {
        Lives = lives;
        PlayerPrefs.SetInt(PLAYER_PREFS_KEY_LIVES, lives);
        PlayerPrefs.SetString(PLAYER_PREFS_KEY_LIVES_TIME, livesTime.ToString());
        if (notify)
        {
            LivesChanged?.Invoke(Lives);
        }
    }

    /// <summary>
    /// Lengthens the unlimited-lives period by seconds, from now or from its current end,
    /// whichever is later, and keeps its end (Unix seconds).
    /// </summary>
    public void AddInfiniteLivesPeriod(int seconds, bool notify)
    {
        long end = Math.Max(Utils.TimeSeconds(), long.Parse(PlayerPrefs.GetString(PLAYER_PREFS_KEY_INFINITE_LIVES_END, "0"))) + seconds;
        PlayerPrefs.SetString(PLAYER_PREFS_KEY_INFINITE_LIVES_END, end.ToString());
        if (notify)
        {
            LivesChanged?.Invoke(Lives);
        }
    }
}
