// The start: plays the engine's part for the game's scripts (written under the start issue).
public static class Program
{
	public static void Main()
	{
	}
}
