// The start: plays the engine's part. It loads the scene, runs frames, and takes a person's input
// as lines on standard input (see Person for the commands).
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scene.Build();
        Person person = new Person();
        person.Wait(0);
        Console.WriteLine("Commands: tap [NAME], drag NAME NAME, wait SECONDS, back, show. The menu is starting.");
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            person.Do(line);
        }
    }
}
