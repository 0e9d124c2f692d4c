// The host: does the engine's part of loading scenes, reading the input devices and showing the screen.
using System;
using UnityEngine;

Host.Load(args.Length > 0 ? int.Parse(args[0]) : 0);
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    Host.Command(line);
}
