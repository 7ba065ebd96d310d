// Stand-in for the analytics service: one Analytics object that lives across scenes, and the UI
// events listener that startup attaches to it. Nothing is sent anywhere.
using UnityEngine;

public class Analytics : MonoBehaviour
{
    static Analytics instance;

    public static Analytics Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("Analytics").AddComponent<Analytics>();
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }
}

public class AnalyticsUIEventsListener : MonoBehaviour
{
    void Awake()
    {
        Debug.Log("[Analytics] UI events listener attached");
    }
}
