/*
 * Builds rewards from a text spec, grants them to the save data or the lives system, and formats
 * them for display and analytics. TryParseRewards is the usual entry point: it creates Reward
 * objects and can award them at once, while the static Award and GetAnalyticsInfo walk an existing
 * array. Each reward's Type is fixed in the constructor from its Name and decides which analytics
 * bucket the reward lands in. Award adds the granted amount and then persists it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;        

public class Reward
{
    /// <summary>
    /// Type is derived only from the name: Coins and Stars count as SoftCoin, and every other name
    /// counts as Consumable.
    /// </summary>
    public Reward(RewardNames _name, int _amount)
    {
        Name = _name;
        Amount = _amount;
        switch (Name)
        {
            case RewardNames.Coins:
            case RewardNames.Stars:
                Type = RewardTypes.SoftCoin;
                break;
            default:
                Type = RewardTypes.Consumable;
                break;
        }
    }

    /// <summary>
    ///  Parses a list of rewards in the format "amount x rewardName | amount x rewardName |...". Awards them only when _award is set.
    /// </summary>
    /// <returns>The rewards.</returns>
    /// <param name="rewards">Rewards.</param>
    public static Reward[] TryParseRewards(string rewards, bool _award = false)
    {
        // For "3 x Coins | 2 x Lives" the loop yields Coins 3 and Lives 2, in that order; null,
        // empty or "none" input returns an empty array.
        List<Reward> outRewards = new List<Reward>();

        if (!string.IsNullOrEmpty(rewards) && rewards.Trim() != "none")
        {
            var rewardItems = rewards.Split('|');
            var rewardNames = System.Enum.GetNames(typeof(RewardNames));

            for (int i = 0; i < rewardItems.Length; ++i)
            {
                // The limit of two parts splits only at the first 'x', so "2 x ExtraMoves" keeps
                // its name whole; a piece with no 'x' is skipped.
                var rewardAmountAndName = rewardItems[i].Split(new char[] { 'x' }, 2);
                if (rewardAmountAndName.Length < 2)
                {
                    continue;
                }
                var name = rewardAmountAndName[1].Trim();
                // The name must match an enum member exactly, case included, and unknown names are
                // dropped silently.
                if (rewardNames.Contains(name))
                {
                    RewardNames parsedReward = (RewardNames)System.Enum.Parse(typeof(RewardNames), name);
                    int parsedAmount = 1;
                    // Amounts that are not integers, or are zero or negative, drop the item, so "0
                    // x Coins" yields nothing.
                    if (int.TryParse(rewardAmountAndName[0].Trim(), out parsedAmount) && parsedAmount > 0)
                    {
                        Reward reward = new Reward(parsedReward, parsedAmount);
                        outRewards.Add(reward);
                        if(_award)
                        {
                            reward.Award();
                        }
                    }
                }
            }
        }
        return outRewards.ToArray();
    }

    /// <summary>
    /// Awards all the given rewards.
    /// </summary>
    /// <param name="_rewardItems">Reward items.</param>
    public static void Award(Reward[] _rewardItems)
    {
        for (int i = 0; i < _rewardItems.Length; ++i)
        {
            _rewardItems[i].Award();
        }
    }

    /// <summary>
    /// Sorts each reward's own analytics dictionary into virtualCurrencies (SoftCoin) or items (all
    /// others) under "rewardProducts". That key is always present, but each list key appears only
    /// when it has at least one entry, so an empty array gives an empty rewardProducts.
    /// </summary>
    public static Dictionary<string, object> GetAnalyticsInfo(Reward[] _rewardItems)
    {
        Dictionary<string, object> retVal = new Dictionary<string, object>();

        List<Dictionary<string,object>> items = new List<Dictionary<string, object>>();
        List<Dictionary<string,object>> virtualCurrencies = new List<Dictionary<string, object>>();

        for (int i = 0; i < _rewardItems.Length; ++i)
        {
            Reward reward = _rewardItems[i];
            var rewardInfo = reward.GetAnalyticsInfo();
            if(reward.Type == RewardTypes.SoftCoin)
            {
                virtualCurrencies.Add(rewardInfo);
            }
            else
            {
                items.Add(rewardInfo);
            }
        }

        Dictionary<string,object> rewardProducts = new Dictionary<string, object>();
        retVal["rewardProducts"] = rewardProducts;

        if (items.Count > 0)
        {
            rewardProducts["items"] = items.ToArray();
        }

        if (virtualCurrencies.Count > 0)
        {
            rewardProducts["virtualCurrencies"] = virtualCurrencies.ToArray();
        }
            

        return retVal;
    }

    /// <summary>
    /// Returns the reward information to generate FB Analytics events.
    /// </summary>
    /// <returns>The analytics info.</returns>
    public Dictionary<string, object> GetAnalyticsInfo()
    {
        Dictionary<string, object> retVal = new Dictionary<string, object>();

        // The wrapper key and field prefixes follow Type, so Stars is reported as a
        // virtualCurrency and Lives as an item.
        if(Type == RewardTypes.SoftCoin)
        {
            retVal["virtualCurrency"] = new Dictionary<string,object>()
            {
                {"virtualCurrencyAmount", Amount},
                {"virtualCurrencyName",Name.ToString()},
                {"virtualCurrencyType", Type.ToString()},
            };
        }
        else
        {
            retVal["item"] = new Dictionary<string,object>()
            {
                {"itemAmount", Amount},
                {"itemName",Name.ToString()},
                {"itemType", Type.ToString()},
            };
        }

        return retVal;
    }

    /// <summary>
    /// Other names return the plain number. For UnlimitedLives, Amount is read as seconds: 5400
    /// gives 90 minutes and then "1h30m", 3600 gives "1h", and anything under 60 gives an empty
    /// string.
    /// </summary>
    public string ReadableAmount()
    {
        string amount = Amount.ToString();

        if (Name == RewardNames.UnlimitedLives)
        {
            int hours = 0;
            int minutes = Amount / 60;
            if (minutes >= 60)
            {
                hours = minutes / 60;
                minutes = minutes % 60;
            }
		

            string hoursStr = string.Format ("{0}h", hours);
            string minutesStr = string.Format ("{0}m", minutes);

            amount = string.Empty;

            if (hours > 0)
            {
                amount += hoursStr;
            }

            if (minutes > 0)
            {
                amount += minutesStr;
            }                
        }
        return amount;
    }

    public void Award()
    {
        // Each branch adds Amount to the current value and persists it straight away; Stars and
        // ExtraMoves match no case and are not granted here.
        Savegame save = ToscanaBlackboard.Instance.savegame;
        LivesSystem lives = LivesSystem.Instance;

        switch (Name)
        {
	
            case RewardNames.Coins:
                save.coins += Amount;
                save.Save();
                break;
            case RewardNames.HammerPowerUp:
                save.SetPowerupAmount(PowerupType.Powerup1, save.GetPowerupAmount(PowerupType.Powerup1) + Amount);
                save.Save();
                break;
            case RewardNames.Lives:
                lives.Lives += Amount;
                // The lives timestamp is passed back from PlayerPrefs "LivesTime", or the current
                // time in seconds when none is stored, before PlayerPrefs is flushed.
                lives.SaveLivesAndNotify(lives.Lives, long.Parse(PlayerPrefs.GetString("LivesTime", PulseEngine.Utils.TimeSeconds().ToString())), true);
                PlayerPrefs.Save();
                break;
            case RewardNames.UnlimitedLives:
                lives.AddInfiniteLivesPeriod(Amount, false);
                lives.SaveLivesAndNotify(lives.Lives, long.Parse(PlayerPrefs.GetString("LivesTime", PulseEngine.Utils.TimeSeconds().ToString())), true);
                PlayerPrefs.Save();
                break;
        }
    }

    public RewardNames Name { get; private set; }

    public RewardTypes   Type { get; private set; }

    public int Amount { get; private set; }

    public enum RewardNames
    {
        Lives,
        Coins,
        Stars,
        HammerPowerUp,
        ExtraMoves,
        UnlimitedLives
    }

    public enum RewardTypes
    {
        SoftCoin,
        Consumable
    }
}
