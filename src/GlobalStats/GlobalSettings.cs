/*
 * Declares several enums and one static integer field for other code to share; the enums after the
 * GlobalStats namespace sit in the global namespace.
 */
using GlobalStats;
using UnityEngine;
using DG.Tweening;

namespace GlobalStats
{
    /// <summary>
    /// Members get implicit consecutive values from 0, so castom is 19; inserting or reordering
    /// members shifts every later value.
    /// </summary>
    public enum settings_type
    {
        normal, //0 
        cave, //1
        drunk, // 2
        monster, // 3
        squirrel, // 4
        helium,
        robot,
        chorus,
        reverse,
        kid,
        alien,
        bathroom,
        bee,
        radio,
        underwater,
        fan,
        area,
        zombie,
        duck,
        castom, // Кастом


    }

    public static class GlobalObserver
    {
        /// <summary>
        /// Being static, one value, starting at 0, is shared by all readers and writers.
        /// </summary>
        public static int numeric_value = 0;
    }
}

public enum names
{
    Echo,
    Pitch,
    Dist,
    FL,
    Low
}

public enum slider_changed
{
    pitch,
    echo, 
    reverb,
}

public enum ColorPopUp
{
    black,
    white
}

public enum stringFormatLang
{
    English,
    Russian
}
