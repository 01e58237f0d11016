// The host's start: registers the scenes, boots scene 0 and runs the frame loop, one typed line
// from stdin at a time, until the end of input or Application.Quit.
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = System.Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        string next;
        var typist = new Typist(() => lines.TryTake(out next) ? next : lines.IsCompleted ? null : "");
        Engine.Boot(0);
        while (typist.Step() && Engine.Frame()) { }
    }
}
