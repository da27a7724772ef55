namespace BrameVel
{
#if WINDOWS
	static class Program
	{
		static void Main(string[] args)
		{
		    using (Game1 game = new Game1())
		    {
                game.Components.Add(new KeyboardGamePad(game));
                game.Run();
		    }
		}
	}
#endif
}
