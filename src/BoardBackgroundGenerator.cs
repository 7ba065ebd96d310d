using UnityEngine;

/// <summary>
/// The board's background, which marks the cells of objective tiles.
/// </summary>
public class BoardBackgroundGenerator : MonoBehaviour
{
    public GameObject objectiveHighlightPrefab;

    /// <summary>
    /// Lights the objective mark under the tile.
    /// </summary>
    public void TurnOnObjective(Match3Tile tile)
    {
        Instantiate(objectiveHighlightPrefab, tile.BoardPiece.transform.position, Quaternion.identity);
    }
}
