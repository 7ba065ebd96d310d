/// <summary>
/// Counts the locks held on something; it is unlocked while none is held. A struct, so a field of
/// this type works without being created.
/// </summary>
public struct LockCounter
{
    int count;

    public void Lock()
    {
        count++;
    }

    /// <summary>
    /// Takes one lock off, or every lock when unlockAll is set.
    /// </summary>
    public void Unlock(bool unlockAll)
    {
        count = unlockAll ? 0 : count - 1;
    }

    public bool IsUnlocked()
    {
        return count <= 0;
    }
}
