// Stand-ins for the Android side: the Java bridge (AndroidJavaClass/AndroidJavaObject), whose
// "currentActivity" prints each call with its arguments and answers default values, so no ad
// reward and no payment ever comes from it; and the plug-ins UniAndroidPermission, Share and SaveWav.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        void Print(string methodName, object[] args)
        {
            Console.WriteLine("Android " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public void Call(string methodName, params object[] args) { Print(methodName, args); }
        public void CallStatic(string methodName, params object[] args) { Print(methodName, args); }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            Print(methodName, args);
            return default(ReturnType);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return (FieldType)(object)new AndroidJavaObject(fieldName);
        }
    }
}

public enum AndroidPermission { RECORD_AUDIO, WRITE_EXTERNAL_STORAGE }

// The permission dialog: nothing is granted at first; a request grants, unless the user is set to refuse.
public static class UniAndroidPermission
{
    public static readonly HashSet<AndroidPermission> granted = new HashSet<AndroidPermission>();
    public static bool refuse;

    public static bool IsPermitted(AndroidPermission permission) { return granted.Contains(permission); }

    public static void RequestPremission(AndroidPermission permission, Action onAllow, Action onDeny)
    {
        Console.WriteLine("Permission asked: " + permission + (refuse ? " refused" : " granted"));
        if (refuse) { onDeny(); return; }
        granted.Add(permission);
        onAllow();
    }
}

// The phone's share sheet: prints what would be shared.
public class Share
{
    public static Share Instance = new Share();

    public void OnShareTextWithAudio(string text, string path)
    {
        Console.WriteLine("Share: " + text + " | " + path + " | " + (File.Exists(path) ? new FileInfo(path).Length + " bytes" : "no file"));
    }
}

public static class SaveWav
{
    // A new clip without the leading and trailing samples whose magnitude is not above min.
    public static AudioClip TrimSilence(AudioClip clip, float min)
    {
        var samples = new float[clip.samples * clip.channels];
        clip.GetData(samples, 0);
        int start = 0, end = samples.Length;
        while (start < end && Math.Abs(samples[start]) <= min) start++;
        while (end > start && Math.Abs(samples[end - 1]) <= min) end--;
        start -= start % clip.channels;
        end += (clip.channels - end % clip.channels) % clip.channels;
        var trimmed = AudioClip.Create(clip.name, (end - start) / clip.channels, clip.channels, clip.frequency, false);
        trimmed.SetData(samples[start..end], 0);
        return trimmed;
    }
}
