// The host's part of a start, as the Unity engine does it: calls each [RuntimeInitializeOnLoadMethod]
// method, then runs about one second of frames.
using UnityEngine;

public static class Program
{
    const int FRAMES_PER_SECOND = 60;

    public static void Main()
    {
        EngineHost.RunInitializeOnLoadMethods();
        for (int i = 0; i < FRAMES_PER_SECOND; i++)
        {
            EngineHost.RunFrame(1.0f / FRAMES_PER_SECOND);
        }
    }
}
