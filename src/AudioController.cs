using UnityEngine;

namespace homerun
{
    /// <summary>
    /// Plays one of its clips on this object's AudioSource.
    /// </summary>
    public class AudioController : MonoBehaviour
    {
        public AudioClip[] Clips;

        public void AudioChange(int index, bool loop, float volume)
        {
            audio.clip = Clips[index];
            audio.loop = loop;
            audio.volume = volume;
            audio.Play();
        }
    }
}
