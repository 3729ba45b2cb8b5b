/// <summary>
/// Free ride, or a mission running after its briefing was applied.
/// </summary>
public enum Gamestate
{
	FreeRide,
	Mission
}
