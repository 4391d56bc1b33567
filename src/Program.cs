/// <summary>
/// Starts the game window. Launch options: --debug (FeatureFlags.Debug), --demo (the demo
/// variant), --save-dir DIR (keep the saves in DIR).
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		ReadLaunchOptions(args);
		using MG game = new MG();
		game.Run();
	}

	public static void ReadLaunchOptions(string[] args)
	{
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
			case "--debug":
				FeatureFlags.Debug = true;
				break;
			case "--demo":
				FeatureFlags.Demo = DemoMode.Standard;
				break;
			case "--save-dir":
				FeatureFlags.OverrideSaveLocation = args[++i];
				break;
			}
		}
	}
}
