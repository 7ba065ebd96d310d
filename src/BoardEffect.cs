using UnityEngine;

/// <summary>
/// An effect on the board, whose object ends lifeTime seconds after it starts; a negative
/// lifeTime leaves that to the effect.
/// </summary>
public class BoardEffect : MonoBehaviour
{
    public float lifeTime = 1.0f;

    /// <summary>
    /// The board's background generator, or null.
    /// </summary>
    public BoardBackgroundGenerator bgGenerator;

    protected virtual void Start()
    {
        if (lifeTime >= 0.0f)
        {
            Destroy(gameObject, lifeTime);
        }
    }
}
