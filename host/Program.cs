using System;
using StandIn;

namespace Host
{
	/// <summary>
	/// The start: `dotnet run --project host [-- --data DIR --seed N]`, then typed commands on
	/// standard input, one a line (see README.md).
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			string data = null;
			int? seed = null;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--data") data = args[i + 1];
				else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
			}
			using (HostSession session = new HostSession(data, seed))
			{
				// The save server stand-in runs beside the game when the setting points at this machine.
				SaveServer server = null;
				Uri save = new Uri(Settings.SaveServer);
				if (save.IsLoopback)
				{
					try
					{
						server = new SaveServer(save.Port);
						server.Start();
					}
					catch (Exception)
					{
						server = null;
					}
				}
				session.Boot();
				Console.WriteLine("scene: " + Player.ActiveScene);
				int logged = Player.Log.Count;
				string line;
				while (!session.Quit && (line = Console.ReadLine()) != null)
				{
					string output = session.Run(line);
					for (; logged < Player.Log.Count; logged++)
					{
						Console.WriteLine("log: " + Player.Log[logged]);
					}
					if (output.Length > 0)
					{
						Console.WriteLine(output);
					}
				}
				if (server != null)
				{
					server.Stop();
				}
			}
			return 0;
		}
	}
}
