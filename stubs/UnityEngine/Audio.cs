// Stand-in for Unity's audio mixer (UnityEngine.Audio): a snapshot transition only records which
// snapshot its mixer now shows.
namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        public AudioMixerSnapshot current;
    }

    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer;

        public void TransitionTo(float timeToReach)
        {
            if (audioMixer != null) audioMixer.current = this;
        }
    }
}
