/// <summary>
/// Texts shown in a race: the end messages and the word that starts the timer.
/// </summary>
public static class Strings
{
    public static string playerWin = "You  Win!";
    public static string playerLose = "Time  is  out";
    public static string go = "GO!";
}
