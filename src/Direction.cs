/// <summary>
/// Way to the next checkpoint of a route, or the way a DoMoveX panel slides.
/// </summary>
public enum Direction
{
    Left,
    Right,
    Up,
    Down
}
