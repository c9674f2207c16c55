// The start: plays the engine's part. Reads a line at a time ("start", "quit", or "N [key ...]")
// and after each prints one line of what the screen shows.
using System;
using UnityEngine;

Game.Begin("menu");
Console.WriteLine(Game.Screen());
string line;
while (Engine.stop == null && (line = Console.ReadLine()) != null)
{
    Game.Play(line);
    Console.WriteLine(Game.Screen());
}
