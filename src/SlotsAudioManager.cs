using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Engine
{
    /// <summary>
    /// Plays the slots' sound effects and music
    /// </summary>
    public class SlotsAudioManager : MonoBehaviour
    {
        private static SlotsAudioManager instance;

        public static SlotsAudioManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("SlotsAudioManager").AddComponent<SlotsAudioManager>();
                }

                return instance;
            }
        }

        private AudioSource effects;
        private AudioSource music;
        private int musicPlays;

        private void Awake()
        {
            effects = gameObject.AddComponent<AudioSource>();
            music = gameObject.AddComponent<AudioSource>();
            music.loop = true;
        }

        /// <summary>
        /// Plays one clip of the set, picked at random
        /// </summary>
        public void PlayFromSet(List<AudioClip> clips)
        {
            if (clips == null || clips.Count == 0)
            {
                return;
            }

            effects.clip = clips[UnityEngine.Random.Range(0, clips.Count)];
            effects.Play();
        }

        /// <summary>
        /// Plays the clip looped for the duration after the delay
        /// </summary>
        /// <returns>How long the music plays</returns>
        public float Play(AudioClip clip, float volume, float delay, float duration)
        {
            if (clip == null)
            {
                return 0f;
            }

            music.clip = clip;
            music.volume = volume;
            StartCoroutine(PlayMusic(++musicPlays, delay, duration));
            return duration;
        }

        private IEnumerator PlayMusic(int play, float delay, float duration)
        {
            yield return new WaitForSeconds(delay);
            music.Play();
            yield return new WaitForSeconds(duration);

            // A later Play has taken the music over
            if (play == musicPlays)
            {
                music.Stop();
            }
        }
    }
}
