// Stand-in for the EazyTools sound manager: there is no audio device here, so each play is noted,
// with its clip and volume, for the example to print.
using System.Collections.Generic;
using UnityEngine;

namespace EazyTools.SoundManager
{
    public static class SoundManager
    {
        public static float globalSoundsVolume = 1;
        public static float globalUISoundsVolume = 1;
        public static float globalMusicVolume = 1;
        public static List<string> played = new List<string>();

        public static void PlayMusic(AudioClip clip) => played.Add(clip.name + " at " + globalMusicVolume);
        public static void PlayUISound(AudioClip clip) => played.Add(clip.name + " at " + globalUISoundsVolume);
    }
}
