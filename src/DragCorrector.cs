using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// add to EventSystem or one of drag recognizers
/// this script adjusts drag to screen resolution
/// also you can add it to some GUI prefab
/// </summary>
public class DragCorrector : MonoBehaviour
{
	#region Methods

	/// <summary>
	/// Scales thresholds from a 160 dpi baseline and never lowers them. For example, 10 px at 320
	/// dpi becomes 20 px, while at 120 dpi it stays 10. If dpi reads 0, the value is kept.
	/// </summary>
	void Start()
	{
		var eventSystem = GetComponent<EventSystem>();
		if (eventSystem != null)
		{
			eventSystem.pixelDragThreshold =
					Mathf.Max(eventSystem.pixelDragThreshold,
					                 (int)(eventSystem.pixelDragThreshold*Screen.dpi/160f));
		}

		var dragRecog = GetComponent<DragRecognizer>();
		if (dragRecog != null)
		{
			dragRecog.MoveTolerance = Mathf.Max(dragRecog.MoveTolerance, 
			                                    (int)(dragRecog.MoveTolerance*Screen.dpi/160f));
		}
	}

	#endregion
}
