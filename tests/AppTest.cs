// Runs the program as its host does: the example's scenes, the engine stand-in's frame loop and
// typed lines; what the app prints is captured. Engine state is static, so tests run one at a time.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class AppTest
{
    protected readonly StringWriter output = new StringWriter();
    static readonly string voice = MakeVoice();

    protected AppTest()
    {
        Console.SetOut(output);
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        UniAndroidPermission.granted.Clear();
        UniAndroidPermission.refuse = false;
        Environment.SetEnvironmentVariable("MICROPHONE_WAV", voice);
        Environment.SetEnvironmentVariable("SYSTEM_LANGUAGE", null);
    }

    protected void Run(params string[] lines)
    {
        var queue = new Queue<string>(lines);
        var typist = new Typist(() => queue.Count > 0 ? queue.Dequeue() : null);
        while (typist.Step() && Engine.Frame()) { }
    }

    protected void ToGame()
    {
        Engine.Boot(0);
        Run("wait 1.1", "click Canvas/Play", "wait 0.1");
    }

    protected void Record(float seconds = 1.5f)
    {
        Run("click Canvas/RecordMenu/record", "wait " + (0.6f + seconds), "click Canvas/RecordMenu/record", "wait 0.1");
    }

    protected static T Get<T>(string path) { return Engine.Find(path, true).GetComponent<T>(); }

    protected static bool Active(string path) { return Engine.Find(path, true).activeInHierarchy; }

    // A loud, noisy voice stand-in: 2 s at 44.1 kHz, 16-bit mono, then a half-second pause and a click.
    static string MakeVoice()
    {
        var random = new System.Random(1);
        var path = Path.GetTempFileName();
        using (var w = new BinaryWriter(File.Create(path)))
        {
            int n = 88200 + 22050 + 40;
            w.Write("RIFF".ToCharArray()); w.Write(36 + n * 2); w.Write("WAVEfmt ".ToCharArray());
            w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(44100); w.Write(88200); w.Write((short)2); w.Write((short)16);
            w.Write("data".ToCharArray()); w.Write(n * 2);
            for (int i = 0; i < n; i++)
                w.Write((short)(i >= 88200 && i < n - 40 ? 0 : 8000 * Math.Sin(i * 0.03) + random.Next(-6000, 6000)));
        }
        return path;
    }

    // Header fields and the left channel of a 16-bit WAV.
    protected static (int hz, int channels, int dataSize, int riffSize, float[] left) ReadWav(string path)
    {
        var b = File.ReadAllBytes(path);
        int channels = BitConverter.ToInt16(b, 22);
        var left = new float[(b.Length - 44) / 2 / channels];
        for (int i = 0; i < left.Length; i++) left[i] = BitConverter.ToInt16(b, 44 + i * 2 * channels) / 32767f;
        return (BitConverter.ToInt32(b, 24), channels, BitConverter.ToInt32(b, 40), BitConverter.ToInt32(b, 4), left);
    }
}
