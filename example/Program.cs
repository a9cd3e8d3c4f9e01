using System;
using System.IO;

/// <summary>
/// The start: plays the engine's part. Saves go to ./save; commands are read from standard input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Start(Path.Combine(Environment.CurrentDirectory, "save"));
        for (string line; (line = Console.ReadLine()) != null;)
        {
            string answer = Host.Command(line);
            if (!string.IsNullOrEmpty(answer)) Console.WriteLine(answer.TrimEnd());
        }
    }
}
