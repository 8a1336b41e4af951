/*
 * Gives the game one sound player, made on first use of Instance. It loads clips by name from
 * Resources/Sound and plays music and effects on two AudioSources of one GameObject.
 */
using UnityEngine;

/// <summary>
/// Plays the clips under Resources/Sound by name: music on musicChannel, sounds on a second channel.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    public AudioSource musicChannel;
    private AudioSource audioChannel;

    public SoundManager()
    {
        GameObject root = new GameObject("SoundManager");
        musicChannel = root.AddComponent<AudioSource>();
        audioChannel = root.AddComponent<AudioSource>();
    }

    public void PlayMusic(string name, bool loop, float volume)
    {
        Play(musicChannel, name, loop, volume);
    }

    public void PlayAudio(string name, bool loop, float volume)
    {
        Play(audioChannel, name, loop, volume);
    }

    void Play(AudioSource channel, string name, bool loop, float volume)
    {
        // The clip is loaded again on every call; a missing file leaves the clip null.
        channel.clip = Resources.Load<AudioClip>("Sound/" + name);
        channel.loop = loop;
        channel.volume = volume;
        channel.Play();
    }
}
