// Stand-in for the Wwise sound engine's Unity integration (AkSoundEngine, AkBankManager), called
// from the global namespace as the game does. It plays nothing: it keeps the loaded banks and the
// posted events and prints each bank load and each post.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AKRESULT
{
    AK_Success,
    AK_Fail
}

public static class AkSoundEngine
{
    public static readonly List<string> postedEvents = new List<string>();

    public static bool isSuspended { get; private set; }

    public static uint PostEvent(string eventName, GameObject gameObject)
    {
        postedEvents.Add(eventName);
        Debug.Log("[Wwise] PostEvent " + eventName + " on " + gameObject.name);
        return (uint)postedEvents.Count;
    }

    public static void Suspend()
    {
        isSuspended = true;
    }

    public static void WakeupFromSuspend()
    {
        isSuspended = false;
    }
}

public static class AkBankManager
{
    public delegate void BankCallback(uint in_bankID, IntPtr in_InMemoryBankPtr, AKRESULT in_eLoadResult, uint in_memPoolId, object in_Cookie);

    /// <summary>
    /// Loaded banks by name, with the id each was given.
    /// </summary>
    public static readonly Dictionary<string, uint> loadedBanks = new Dictionary<string, uint>();

    public static void LoadBank(string name, bool decodeBank, bool saveDecodedBank)
    {
        Load(name);
    }

    /// <summary>
    /// Loads at once and calls back before returning.
    /// </summary>
    public static void LoadBankAsync(string name, BankCallback callback)
    {
        uint bankID = Load(name);
        callback(bankID, IntPtr.Zero, bankID == 0 ? AKRESULT.AK_Fail : AKRESULT.AK_Success, 0, null);
    }

    public static void UnloadBank(string name)
    {
        loadedBanks.Remove(name);
    }

    /// <summary>
    /// A bank's id, or 0 when the bank has no name and so cannot be loaded.
    /// </summary>
    static uint Load(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            Debug.Log("[Wwise] LoadBank failed: no bank name");
            return 0;
        }
        if (!loadedBanks.ContainsKey(name))
        {
            loadedBanks[name] = (uint)loadedBanks.Count + 1;
        }
        Debug.Log("[Wwise] LoadBank " + name);
        return loadedBanks[name];
    }
}
