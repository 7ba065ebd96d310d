using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The game's shared state, one object that lives across scenes. Its savegame is read from disk
/// when it is made.
/// </summary>
public class ToscanaBlackboard : MonoBehaviour
{
    static ToscanaBlackboard instance;

    public static ToscanaBlackboard Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("ToscanaBlackboard").AddComponent<ToscanaBlackboard>();
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    public Savegame savegame = new Savegame();

    void Awake()
    {
        savegame.Load();
    }

    public void DoOnNextFrame(Action action)
    {
        StartCoroutine(NextFrame(action));
    }

    IEnumerator NextFrame(Action action)
    {
        yield return null;
        action.SafeInvoke();
    }
}
