/*
 * Holds pool settings for a component and treats an inactive GameObject as free for reuse.
 */
using UnityEngine;

public class Poolable : MonoBehaviour 
{
    #region Poolable Values
    public enum ACTION_WHEN_EMPTY { RETURN_NULL, RETURN_OLDEST, CREATE_NEW };
    public int poolSize;
    public ACTION_WHEN_EMPTY actionWhenEmpty = ACTION_WHEN_EMPTY.CREATE_NEW;
    #endregion

    public virtual bool IsAvailable()
    {
        return !gameObject.activeSelf;
    }
}
