/// <summary>
/// A special tile that goes off when double tapped or swapped with a neighbour; the hooks let each
/// kind set up its effect first.
/// </summary>
public class TriggerTile : NormalTile
{
    protected NormalTile lastNeighborTile;

    public void HandleDoubleTap()
    {
        OnDobleTapHandled();
        Destroy();
    }

    /// <summary>
    /// The swap of this tile with its neighbour. A neighbouring trigger that handles the combo
    /// with this one, where this one does not, runs it instead.
    /// </summary>
    public void CombineWith(NormalTile neighbor)
    {
        TriggerTile neighborTrigger = neighbor as TriggerTile;
        if (neighborTrigger != null && neighborTrigger.HandlesComboWith(this) && !HandlesComboWith(neighborTrigger))
        {
            neighborTrigger.CombineWith(this);
            return;
        }

        lastNeighborTile = neighbor;
        if (neighbor is BombTile)
        {
            CombineWithBombTile();
        }
        else if (neighbor is DirectionalDestroyTile)
        {
            CombineWithDirectionalTile();
        }
        else
        {
            CombineWithNormalTile();
        }
        Destroy();
    }

    protected virtual void OnDobleTapHandled()
    {
    }

    protected virtual bool HandlesComboWith(TriggerTile triggerTile)
    {
        return false;
    }

    protected virtual void CombineWithNormalTile()
    {
    }

    protected virtual void CombineWithBombTile()
    {
    }

    protected virtual void CombineWithDirectionalTile()
    {
    }
}
