// The start: builds the kitchen, then runs the player's commands from standard input, one a line.
using System;

Kitchen.Build();
string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
    {
        continue;
    }
    Console.WriteLine("> " + line);
    string shown = Kitchen.Run(line);
    if (shown.Length > 0)
    {
        Console.WriteLine(shown);
    }
}
