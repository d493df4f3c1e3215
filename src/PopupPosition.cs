/// <summary>
/// Three bottom screen anchors numbered 0 to 2; the trailing comma adds no member.
/// </summary>
public enum PopupPosition {
	BOTTOM_LEFT,
	BOTTOM_CENTER,
	BOTTOM_RIGHT,
}
