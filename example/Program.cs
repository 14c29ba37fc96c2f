using System;
using UnityEngine;

/// <summary>
/// The start: does what Unity's player would. Loads the level, then reads lines "KEY [N]", which
/// hold a key for N frames (1 if not given), or "wait N", which steps N frames; after each it
/// prints where the characters are, their rooms and which one is controlled.
/// </summary>
public static class Program
{
    static void Main()
    {
        Engine.Load(Level.Build);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int frames = 1;
            bool counted = words.Length == 1 || words.Length == 2 && int.TryParse(words[1], out frames) && frames >= 0;
            if (counted && words[0] == "wait")
                Engine.Step(frames);
            else if (counted && Enum.TryParse(words[0], out KeyCode key))
                Engine.Hold(key, frames);
            else
            {
                Console.WriteLine("Type a key (W A S D E Tab Return Escape) and frames to hold it, or wait and frames.");
                continue;
            }
            gjPlayer player = gjPlayer.instance;
            Console.WriteLine(State(player.Timmy) + " | " + State(player.Teddy) + " | control " + player.currChar?.name);
        }
    }

    static string State(gjCharacter c)
    {
        return c.name + " " + c.transform.position + " " + (c.myRoom == null ? "-" : c.myRoom.myType.ToString());
    }
}
