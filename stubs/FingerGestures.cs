// Stand-in for the FingerGestures input library: the drag recognizer's move tolerance, which
// DragCorrector scales. No gestures are recognized here.
using UnityEngine;

public class DragRecognizer : MonoBehaviour
{
    /// <summary>
    /// Pixels a finger may move before the gesture counts as a drag.
    /// </summary>
    public int MoveTolerance;
}
