/*
 * Parameterless property attribute with no data; it only tags a field.
 */
using UnityEngine;

public class UniqueIdentifierAttribute : PropertyAttribute
{
    public UniqueIdentifierAttribute()
    {

    }
}
