// The player program: the host's part that Unity's player plays on a phone. It builds the startup
// scene, runs frames of 1/60 s, and reads typed commands from standard input:
//   tap NAME | tap X Y | drag X1 Y1 X2 Y2 | key NAME | wait SECONDS | look | quit
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.RegisterAll();
		Console.WriteLine("player: starting at scene \"" + Scenes.Startup + "\"");
		Host.LoadScene(Scenes.Startup);
		Host.Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			if (line == "quit") break;
			try { Command(line); }
			catch (Exception e) { Console.WriteLine("[exception] " + e); }
		}
		return 0;
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Command(string line)
	{
		string[] p = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (p[0])
		{
			case "wait": Host.Run(F(p[1])); break;
			case "look": Console.Write(Device.Look()); break;
			case "tap":
				if (p.Length == 3 && float.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
					Device.Tap(x, F(p[2]));
				else if (!Device.Tap(line.Substring(4).Trim())) Console.WriteLine("no active object named " + line.Substring(4).Trim() + " with a collider");
				break;
			case "drag": Device.Drag(F(p[1]), F(p[2]), F(p[3]), F(p[4])); break;
			case "key": Input.QueueKey(p[1]); Host.Frame(); break;
			default: Console.WriteLine("commands: tap NAME | tap X Y | drag X1 Y1 X2 Y2 | key NAME | wait SECONDS | look | quit"); break;
		}
	}
}
