/// <summary>
/// Picks whether a line-clear effect hits its row or column.
/// </summary>
public enum BoardEffectType
{
    SpecialDirectionalRow,
    SpecialDirectionalColumn
}
