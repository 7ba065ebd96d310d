/*
 * Holds the player's persistent progress and writes it as JSON through DataStore. Save first
 * writes a temporary file and then copies it over savegame.json, and while saveLock is held it
 * only logs a warning. Load fills this same instance from savegame.json. NewDay advances the day
 * counter and clears the open node IDs before saving.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json;
using PulseEngine;

[Serializable]
public class Savegame
{
    public int starsCount;
    public int coins;
    public int nextLevel = 1;	
    public int powerup1Amount;

    [Serializable]
    public class CustomizedItemInfo
    {
        public int selectedSkinIdx = -1;
        public bool[] purchasedSkins = new bool[3];
    }

    public Dictionary<string, CustomizedItemInfo> customizedItems = new Dictionary<string, CustomizedItemInfo>();
    public HashSet<string> unmaskedAreas = new HashSet<string>();

    //Day update info
    [JsonProperty]
    [SerializeField]
    private int currentDay = 0;
    
    /// <summary>
    /// JsonProperty makes currentDay and openNodesIDs part of the saved JSON, while their wrapping
    /// properties carry JsonIgnore so each value is written once.
    /// </summary>
    [JsonProperty]
    private long[] openNodesIDs = null;

    [HideInInspector]
    public bool initialRewardAdded;

    public void NewDay()
    {
        currentDay++;
        openNodesIDs = null;

        Save();
    }

    [JsonIgnore]
    public int CurrentDay
    {
        get
        {
            return currentDay;
        }       
    }

    [JsonIgnore]
    public long[] OpenNodesIDs
    {
        get
        {
            return openNodesIDs;
        }
        set
        {
            openNodesIDs = value;
        }
    }

    [JsonIgnore]
    public LockCounter saveLock;

    public void Save()
    {
        if (saveLock.IsUnlocked())
        {
            // The first unlocked save replaces coins with the "InitialCoins" tweak, 1000 by
            // default, and the flag keeps this from repeating.
            if(!initialRewardAdded)
            {
                initialRewardAdded = true;
                coins = TweaksSystem.Instance.TryGetIntValue("InitialCoins", 1000);
            }

            DataStore.Save<Savegame>(this, DataStore.persistentDataPath + "/savegameTmp.json");
            File.Copy(DataStore.persistentDataPath + "/savegameTmp.json", DataStore.persistentDataPath + "/savegame.json", true);
        }
        else
        {
            Debug.LogWarning("SAVE LOCK ENABLED, NOT SAVING!!!!");
        }
    }

    public void Load()
    {
        DataStore.Load<Savegame>(DataStore.persistentDataPath + "/savegame.json", this);
    }

    /// <summary>
    /// Only Powerup1 is stored; any other type reads as 0, and setting it does nothing.
    /// </summary>
    public int GetPowerupAmount(PowerupType type)
    {
        int amount = 0;
        if (type == PowerupType.Powerup1)
        {
            amount = this.powerup1Amount;
        }
        

        return amount;
    }

    public void SetPowerupAmount(PowerupType type, int amount)
    {
        if(type == PowerupType.Powerup1)
        {
            this.powerup1Amount = amount;
        }

    }
}
