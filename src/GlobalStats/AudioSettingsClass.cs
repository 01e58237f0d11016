/*
 * Serializable record of an effect type with echo, pitch and reverb values.
 */
using UnityEngine;
using System;
namespace GlobalStats {
    [Serializable]
    public class AudioSettingsClass {
        public settings_type this_type;
        public float echo;
        public float pitch;
        public float reverb;
    }
}
