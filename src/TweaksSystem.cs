/*
 * Holds tuning values in three name-keyed tables, one per value type, on one shared instance made
 * on first use. Reset empties all three, and TryGetIntValue reads only the int table, falling back
 * to the caller's default.
 */
using System.Collections.Generic;

/// <summary>
/// Tuning values by tweak name, as TweaksLoader reads them from the tweaks sheet.
/// </summary>
public class TweaksSystem
{
    static TweaksSystem instance;

    public static TweaksSystem Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TweaksSystem();
            }
            return instance;
        }
    }

    public Dictionary<string, int> intValues = new Dictionary<string, int>();
    public Dictionary<string, float> floatValues = new Dictionary<string, float>();
    public Dictionary<string, string> stringValues = new Dictionary<string, string>();

    public void Reset()
    {
        intValues.Clear();
        floatValues.Clear();
        stringValues.Clear();
    }

    public int TryGetIntValue(string name, int defaultValue)
    {
        int value;
        // A name kept only as a float or string still gives the default.
        return intValues.TryGetValue(name, out value) ? value : defaultValue;
    }
}
