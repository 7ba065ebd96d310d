/*
 * Marker property attribute with no data; it only tags a field.
 */
using UnityEngine;

public class ListSoundEventsAttribute : PropertyAttribute
{
    #region Constructors

    public ListSoundEventsAttribute()
    {

    }

    #endregion
}
