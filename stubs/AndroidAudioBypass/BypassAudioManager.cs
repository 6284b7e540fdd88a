// Stand-in for the AndroidAudioBypass plugin (BypassAudioManager): hands out sound ids and records plays; no sound.
using System.Collections.Generic;
using UnityEngine;

namespace AndroidAudioBypass
{
    public class BypassAudioManager : MonoBehaviour
    {
        public struct Play
        {
            public int soundId; public string file; public float leftVolume, rightVolume; public int priority, loop; public float rate;
        }

        private readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        private readonly Dictionary<int, string> files = new Dictionary<int, string>();
        /// <summary>Every PlaySound call, in order.</summary>
        public readonly List<Play> Played = new List<Play>();

        /// <summary>A new id (from 1) for each file; the same file asked again keeps its id.</summary>
        public int RegisterSoundFile(string path)
        {
            path = path ?? "";
            if (!ids.TryGetValue(path, out int id)) { id = ids.Count + 1; ids[path] = id; files[id] = path; }
            return id;
        }

        public void PlaySound(int soundId, float leftVolume, float rightVolume, int priority, int loop, float rate)
        {
            files.TryGetValue(soundId, out string file);
            Played.Add(new Play { soundId = soundId, file = file, leftVolume = leftVolume, rightVolume = rightVolume, priority = priority, loop = loop, rate = rate });
        }
    }
}
