using UnityEngine;

/// <summary>
/// Plays the game's sounds through its AudioSource; Play takes a clip's name.
/// </summary>
public class MusicManager : MonoBehaviour
{
    private static MusicManager instance;
    public static MusicManager Instance { get { return instance; } }

    public AudioClip movingClip;
    public AudioClip onPlanetClip;
    public AudioClip explosionClip;
    public AudioClip[] clips;

    private AudioSource source;

    void Awake()
    {
        instance = this;
        source = GetComponent<AudioSource>();
    }

    public void Play(string clipName)
    {
        foreach (AudioClip clip in clips)
            if (clip.name == clipName)
                source.PlayOneShot(clip);
    }
}
