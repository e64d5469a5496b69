using System;
using UnityEngine;

// Loads _LiveSceneTSS, or the scene named on the command line, then runs one command a line.
static class Program
{
    static void Main(string[] args)
    {
        Engine.Logged += Console.WriteLine;
        Host.Start(args.Length > 0 ? args[0] : "_LiveSceneTSS");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string output = Host.Run(line);
            if (output.Length > 0) Console.WriteLine(output);
        }
    }
}
