using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Streams the played take into a 16-bit PCM WAV; the header is written once the length is known.
/// </summary>
public static class SaveWavEffect
{
    const int HEADER_SIZE = 44;
    static FileStream fileStream;
    static string filePath;

    /// <summary>
    /// Closes a file still open, without its header.
    /// </summary>
    public static void Reset()
    {
        if (fileStream != null)
        {
            fileStream.Close();
            fileStream = null;
        }
    }

    public static void CreateFile()
    {
        filePath = Path.Combine(Application.persistentDataPath, "effect.wav");
        fileStream = new FileStream(filePath, FileMode.Create);
        fileStream.Write(new byte[HEADER_SIZE], 0, HEADER_SIZE);
    }

    public static void ConvertAndWrite(float[] dataSource)
    {
        byte[] bytes = new byte[dataSource.Length * 2];
        for (int i = 0; i < dataSource.Length; i++)
        {
            short s = (short)(Math.Clamp(dataSource[i], -1f, 1f) * short.MaxValue);
            bytes[i * 2] = (byte)s;
            bytes[i * 2 + 1] = (byte)(s >> 8);
        }
        fileStream.Write(bytes, 0, bytes.Length);
    }

    /// <summary>
    /// Writes the header for that many frames and closes the file.
    /// </summary>
    public static void WriteHeader(int hz, int channels, int samples)
    {
        if (fileStream == null)
            return;
        fileStream.Seek(0, SeekOrigin.Begin);
        BinaryWriter w = new BinaryWriter(fileStream);
        int dataSize = samples * channels * 2;
        w.Write("RIFF".ToCharArray());
        w.Write(HEADER_SIZE - 8 + dataSize);
        w.Write("WAVEfmt ".ToCharArray());
        w.Write(16);
        w.Write((short)1);
        w.Write((short)channels);
        w.Write(hz);
        w.Write(hz * channels * 2);
        w.Write((short)(channels * 2));
        w.Write((short)16);
        w.Write("data".ToCharArray());
        w.Write(dataSize);
        w.Close();
        fileStream = null;
    }

    public static string GetFilePath()
    {
        return filePath;
    }
}
