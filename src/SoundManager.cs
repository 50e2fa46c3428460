/*
 * Plays audio under SetManager's mute flag, so SetManager.Instance must be set first: Start starts
 * the music, PlayAudio plays the first clip of a given name once, and PlayBGM starts or stops the
 * music to match the flag.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    // The looping music, and the source for one-shot sounds.
    public AudioSource bgm;
    public AudioSource sound;
    public AudioClip[] clips;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        PlayBGM();
    }

    public void PlayAudio(string name)
    {
        if (!SetManager.Instance.SoundMute)
            sound.PlayOneShot(System.Array.Find(clips, c => c.name == name));
    }

    public void PlayBGM()
    {
        if (SetManager.Instance.SoundMute)
            bgm.Stop();
        else
            bgm.Play();
    }
}
