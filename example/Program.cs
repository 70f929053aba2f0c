using System;
using UnityEngine;

// The host's part: loads the first scene through the stand-in engine, then plays it from typed
// commands, one a line, printing the game's state after each.
Scenes.Play();
Console.WriteLine(Commands.Status());
for (string line; !Application.hasQuit && (line = Console.ReadLine()) != null;)
	Console.WriteLine(Commands.Run(line) ? Commands.Status() : "can't read '" + line + "': nothing changed");
