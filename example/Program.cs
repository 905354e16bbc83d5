// The start: plays the engine's part for the game. It loads the first scene, runs the frame loop,
// and takes the player's taps and keys as typed commands, one a line; after each it prints what
// the screen shows.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	const string HELP = "commands: tap NAME | item N | back | focus off | focus on | wait S | send OBJECT METHOD [VALUE] | show | quit";

	static void Main()
	{
		Host.Start();
		Host.Wait(2.5f);
		Console.Write(Host.Screen());
		Console.WriteLine(HELP);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			bool done = true;
			switch (words[0]) {
				case "tap": done = words.Length == 2 && Host.Tap(words[1]); break;
				case "item": done = words.Length == 2 && int.TryParse(words[1], out int slot) && Host.Item(slot); break;
				case "back": Host.Back(); break;
				case "focus": Host.Focus(words.Length == 2 && words[1] == "on"); break;
				case "wait":
					float seconds = 0;
					done = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
					if (done) Host.Wait(seconds);
					break;
				case "send": done = words.Length >= 3 && Host.Send(words[1], words[2], words.Length == 4 ? words[3] : null); break;
				case "show": break;
				case "quit": return;
				default: Console.WriteLine(HELP); continue;
			}
			if (!done) Console.WriteLine("nothing to do: " + line);
			Console.Write(Host.Screen());
		}
	}
}
