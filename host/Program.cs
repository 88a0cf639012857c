// The start: `dotnet run --project host [-- SCENE]` boots the build list's scene 0 (or SCENE, a
// name or build index), then runs the input commands read from standard input, one a line, until
// quit or the end of the input (which quits as well, so the saved prefs are written).
using System;
using System.IO;
using UnityEngine;

namespace GameHost
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Engine.Reset(Path.Combine(Environment.CurrentDirectory, "host-data"));
			BuildList.Register();
			Engine.Output = Console.WriteLine;
			try
			{
				Engine.Boot(args.Length > 0 ? args[0] : null);
			}
			catch (ArgumentException e)
			{
				Console.WriteLine(e.Message + ". Scenes: " + string.Join(", ", Engine.SceneNames));
				return 1;
			}
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (!HostCommands.Run(line))
				{
					return 0;
				}
			}
			Engine.Quit();
			return 0;
		}
	}
}
