/// <summary>
/// Tuning categories. The value is the category's digit in the installed-parts string and the
/// index of its cell in the garage categories panel.
/// </summary>
public enum CarPartCategories
{
	BumperFront,
	BumperRear,
	SideSkirts,
	Spoiler,
	Hood,
	Exhaust,
	Headlights,
	WindowTint,
	Suspension
}
