// Stand-in for the downloaded game logic: the launcher calls StartGame once it has loaded it.
public static class CodeDynamicCommon
{
    public static void StartGame()
    {
        System.Console.WriteLine("Game: StartGame, the game started");
    }
}
