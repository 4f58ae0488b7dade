// Stand-in for MasterAudio (DarkTonic.MasterAudio), the audio library: a sound device, so a sound
// played is logged.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio
    {
        public static void PlaySound(string sType) { Debug.Log("MasterAudio: play " + sType); }
    }
}
