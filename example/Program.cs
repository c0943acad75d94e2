// The example's start: builds the scene, opens the main menu and takes typed commands on
// standard input, one a line, printing what the screen shows.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        bool admin = false;
        string server = "http://127.0.0.1:8080/", data = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--admin")
                admin = true;
            else if (args[i] == "--server")
                server = args[++i];
            else if (args[i] == "--data")
                data = args[++i];
        }
        Scene.Build(admin, server, data);
        Host.Wait(Host.Frame);
        Console.WriteLine(Host.Show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
                continue;
            var reply = Host.Do(line);
            if (reply.Length > 0)
                Console.WriteLine(reply);
            // A person's pace: half a second passes after a click or a typed text.
            if (line.StartsWith("click") || line.StartsWith("type"))
                Host.Wait(0.5f);
        }
    }
}
