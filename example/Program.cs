// The start: `dotnet run --project example [-- --platform Android]`, then one line of input at a time.
using System;
using UnityEngine;

var platform = args.Length == 2 && args[0] == "--platform" ? Enum.Parse<RuntimePlatform>(args[1]) : RuntimePlatform.LinuxPlayer;
var session = new Session(platform);
Console.WriteLine(session.Picture());
string line;
while (!EngineHost.Quit && (line = Console.ReadLine()) != null)
{
    if (line.Trim().Length == 0)
        continue;
    Console.WriteLine("> " + line.Trim());
    Console.WriteLine(session.Type(line.Trim()));
}
