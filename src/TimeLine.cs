using System;

/// <summary>
/// One frame's loudness of a take.
/// </summary>
[Serializable]
public class TimeLine
{
    public int numeric;
    public float dbValue;
}
