/*
 * Plays background music, one-shot effects and a looping engine sound through three AudioSources
 * that Awake adds to this object. The volume and pitch properties read and write those sources
 * directly, so they need Awake to have run first. Each play call loads its clip from Resources by
 * name at that moment.
 */
using UnityEngine;

/// <summary>
/// 声音: music, effects and the car's engine, each on its own AudioSource. Clips are loaded from
/// Resources by name.
/// </summary>
public class Sound : Singleton<Sound>
{
    private AudioSource m_Music;
    private AudioSource m_Effect;
    private AudioSource m_Car;

    public float MusicVolume
    {
        get { return m_Music.volume; }
        set { m_Music.volume = value; }
    }

    public float EffectVolume
    {
        get { return m_Effect.volume; }
        set { m_Effect.volume = value; }
    }

    public float CarVolume
    {
        get { return m_Car.volume; }
        set { m_Car.volume = value; }
    }

    public float CarPitch
    {
        get { return m_Car.pitch; }
        set { m_Car.pitch = value; }
    }

    protected override void Awake()
    {
        base.Awake();
        m_Music = gameObject.AddComponent<AudioSource>();
        m_Music.loop = true;
        m_Effect = gameObject.AddComponent<AudioSource>();
        m_Car = gameObject.AddComponent<AudioSource>();
        m_Car.loop = true;
    }

    public void PlayMusic(string name)
    {
        m_Music.clip = Resources.Load<AudioClip>(name);
        m_Music.Play();
    }

    public void StopMusic()
    {
        m_Music.Stop();
    }

    public void PlayEffect(string name)
    {
        // PlayOneShot lets effects overlap on the one source and leaves its clip as it is, unlike
        // PlayMusic and PlayCarMusic, which replace the clip and restart playback.
        m_Effect.PlayOneShot(Resources.Load<AudioClip>(name));
    }

    public void PlayCarMusic(string name)
    {
        m_Car.clip = Resources.Load<AudioClip>(name);
        m_Car.Play();
    }

    public void StopCarMusic()
    {
        m_Car.Stop();
    }
}
