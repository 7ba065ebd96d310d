using UnityEngine;

/// <summary>
/// A tile on the board. Destroy() runs its destroy effect, when it uses one, and then takes it off
/// its piece and destroys its object.
/// </summary>
public class Match3Tile : MonoBehaviour
{
    [field: SerializeField]
    public TileColorType TileColor { get; set; }

    [field: SerializeField]
    public bool IsDestructible { get; set; } = true;

    public bool IsDestroying { get; private set; }

    public bool IsMatched { get; set; }

    /// <summary>
    /// Stays set after the tile is destroyed, so effects can still find where it stood.
    /// </summary>
    public AbstractBoardPiece BoardPiece { get; set; }

    public bool useDestroyEffect = true;

    public NormalTileRenderer tileRenderer;

    public Vector3 WorldPosition
    {
        get
        {
            return transform.position;
        }
    }

    public virtual void InitAfterAttachedToBoard(bool isBoardSetup = false)
    {
    }

    public void LaunchSoundEvent(string soundEventId)
    {
        SoundManager.Instance.PlaySound(soundEventId);
    }

    public void Destroy()
    {
        if (IsDestroying || !IsDestructible)
        {
            return;
        }
        IsDestroying = true;
        OnDestroyReceived(useDestroyEffect);

        if (useDestroyEffect)
        {
            this.DoAfterSeconds(tileRenderer.destroyEffectInitialDelay, () => tileRenderer.DoDestroy(RemoveFromBoard));
        }
        else
        {
            RemoveFromBoard();
        }
    }

    protected virtual void OnDestroyReceived(bool useEffect)
    {
    }

    void RemoveFromBoard()
    {
        (BoardPiece as Match3BoardPiece).Tile = null;
        Destroy(gameObject);
    }
}
