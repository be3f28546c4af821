// The start: plays the game from commands typed on standard input until Quit.
using UnityEngine;

Game.Start();
// Ends at the end of input or after a command that quit.
for (string line; !Application.hasQuit && (line = Console.ReadLine()) != null;) Game.Run(line);
