using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class TweaksLoader
{
    #region Methods

    /// <summary>
    /// Reads the tab-separated tweaks sheet. The first line is a header, and columns are found by
    /// the names Type, Name and Value. Rows with another type are skipped. A duplicate name keeps
    /// the last value.
    /// </summary>
    public static void LoadTweaks()
    {
        TweaksSystem.Instance.Reset();

        var tweaksFile = Resources.Load<TextAsset>("Data/Match3 - Toscana - tweaks parameters  - Data");
        // LF or CRLF line endings; empty lines, such as a trailing one, are dropped.
        var lines = tweaksFile.text.Split(new[] { "\r\n", "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        var headerElements = new List<string>(lines[0].Split('\t'));
        var idxTypeColumn = headerElements.IndexOf("Type");
        var idxNameColumn = headerElements.IndexOf("Name");
        var idxValueColumn = headerElements.IndexOf("Value");

        for(int i=1; i<lines.Length; i++)
        {
            var lineElements = lines[i].Split('\t');
            var valueType = lineElements[idxTypeColumn];
            var tweakName = lineElements[idxNameColumn];
            var tweakValue = lineElements[idxValueColumn];
            if(valueType == "int")
            {
                // The sheet writes numbers in the invariant culture, whatever the device's; bad text
                // throws and stops the load.
                TweaksSystem.Instance.intValues[tweakName] = int.Parse(tweakValue, CultureInfo.InvariantCulture);
            }
            else if(valueType == "float")
            {
                TweaksSystem.Instance.floatValues[tweakName] = float.Parse(tweakValue, CultureInfo.InvariantCulture);
            }
            else if(valueType == "string")
            {
                TweaksSystem.Instance.stringValues[tweakName] = tweakValue;
            }
        }
    }

    #endregion
}
