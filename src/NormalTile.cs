using System.Collections.Generic;

/// <summary>
/// A tile that can be claimed by effects, and locked against the player's moves and gravity.
/// </summary>
public class NormalTile : Match3Tile
{
    public LockCounter userMovableLock;
    public LockCounter gravityLock;

    readonly List<object> claimers = new List<object>();

    public void Claim(object claimer)
    {
        claimers.Add(claimer);
        OnClaimed(claimer);
    }

    public void Release(object claimer)
    {
        claimers.Remove(claimer);
    }

    public bool IsClaimed()
    {
        return claimers.Count > 0;
    }

    protected virtual void OnClaimed(object claimer)
    {
    }
}
