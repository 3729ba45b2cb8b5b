/// <summary>
/// The car a mission point asks for; Taxi and Police need that car bought.
/// </summary>
public enum CarTypeEnum
{
    Any,
    Simple,
    Taxi,
    Police
}
