/// <summary>
/// Names seven placements: none, four corners, and top and bottom centre.
/// </summary>
public enum Alignment {
	None,
	LeftTop,
	RightTop,
	LeftBot,
	RightBot,
	MiddleTop,
	MiddleBot
}
