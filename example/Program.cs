// Example start: plays the engine's part (scenes, frames, input) and reads the host's commands from stdin.
using System;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            Host.Start();
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                if (Console.IsInputRedirected && line.Trim().Length > 0)
                    Console.WriteLine("> " + line.Trim());
                if (!Host.Execute(line))
                    break;
            }
        }
    }
}
