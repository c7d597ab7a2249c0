/// <summary>
/// Enumerates seven control states numbered 0 to 6, with WaitingForFirstTouch as 0.
/// </summary>
[System.Serializable]
public enum ControlState {
	WaitingForFirstTouch = 0,
	WaitingForSecondTouch,
	MovingCharacter,
	WaitingForMovement,
	ZoomingCamera,
	RotatingCamera,
	WaitingForNoFingers,
}
