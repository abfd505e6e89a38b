// Starts the game at its first level and plays the commands read from standard input (or a file).
using System;
using System.IO;
using UnityEngine;

var platform = RuntimePlatform.Android;
string file = null;
for (int i = 0; i < args.Length; i++)
{
    if (args[i] == "--platform") platform = Enum.Parse<RuntimePlatform>(args[++i]);
    else file = args[i];
}
var player = new Player(platform) { Echo = Console.WriteLine };
player.Start();
var input = file == null ? Console.In : new StreamReader(file);
string line;
while (!player.Quit && (line = input.ReadLine()) != null)
    player.Run(line);
