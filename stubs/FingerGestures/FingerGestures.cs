// Stand-in for the FingerGestures input library: its global pinch events. The host plays the
// recognizer: Pinch raises OnPinchBegin with the start positions, then OnPinchEnd with the end ones.
using UnityEngine;

public static class FingerGestures
{
	public delegate void PinchEventHandler(Vector2 fingerPos1, Vector2 fingerPos2);

	public static event PinchEventHandler OnPinchBegin;
	public static event PinchEventHandler OnPinchEnd;

	static FingerGestures() { Host.OnReset += () => { OnPinchBegin = null; OnPinchEnd = null; }; }

	// Host side: a two-finger pinch from (begin1, begin2) to (end1, end2).
	public static void Pinch(Vector2 begin1, Vector2 begin2, Vector2 end1, Vector2 end2)
	{
		OnPinchBegin?.Invoke(begin1, begin2);
		OnPinchEnd?.Invoke(end1, end2);
	}
}
