using System;
using UnityEngine;

// Starts the game in the MainMenu scene and plays it from commands on standard input.
Host.Start();
string line;
while (!Application.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
{
	Host.Run(line);
}
