/// <summary>
/// Touch-control states with implicit numbers, so reordering entries changes their values.
/// </summary>
public enum ControlState {
	WaitingForFirstTouch,
	WaitingForSecondTouch,
	MovingCharacter,
	WaitingForMovement,
	ZoomingCamera,
	RotatingCamera,
	WaitingForNoFingers
}
