// Stands in for the FingerGestures input library: the drag gesture that its drag recognizer hands
// to FingerEvent. The start fills it in from a typed drag.
using UnityEngine;

public class DragGesture {
	public Vector2 Position;
	public Vector2 DeltaMove;
}
