/*
 * Plays music, sound effects and voice clips, found by name or passed in directly, and keeps each
 * category's mute flag and volume in PlayerPrefs. Awake fills three name-to-clip dictionaries from
 * the inspector lists, so the name-based calls only find clips after it has run. Each Play method
 * that gets a clip adds a fresh AudioSource, sets its mute and volume from the stored settings,
 * starts it and records it in that category's source list. The static setters store the new value
 * and then push it to every recorded source of that category, so audio that is already playing
 * follows a settings change.
 */
using System.Collections.Generic;
using UnityEngine;

public class DalrilinAudio : SingletonBehaviour<DalrilinAudio>
{
    public List<AudioClip> listMusic = new List<AudioClip>();
    public List<AudioClip> listSound = new List<AudioClip>();
    public List<AudioClip> listVoice = new List<AudioClip>();
    
    public float autoDestroyInterval = 10;

    /// <summary>
    /// Sources are only ever appended here. Once Unity destroys one, its entry compares equal to
    /// null, which is why every setter skips null entries.
    /// </summary>
    private List<AudioSource> sourcesMusic = new List<AudioSource>();
    private List<AudioSource> sourcesSound = new List<AudioSource>();
    private List<AudioSource> sourcesVoice = new List<AudioSource>();
    
    /// <summary>
    /// Keyed by AudioClip.name and filled once in Awake.
    /// </summary>
    private Dictionary<string, AudioClip> clipsMusic = new Dictionary<string, AudioClip>();
    private Dictionary<string, AudioClip> clipsSound = new Dictionary<string, AudioClip>();
    private Dictionary<string, AudioClip> clipsVoice = new Dictionary<string, AudioClip>();
    
    public static bool Music
    {
        // With no saved key, GetInt returns 0, so music reads as off until the setter has stored a
        // value. The Sound and Voice flags behave the same way.
        get { return PlayerPrefs.GetInt("Music") != 0; }
        set
        {
            PlayerPrefs.SetInt("Music", value ? 1 : 0);
            for (int i = 0; i < Instance.sourcesMusic.Count; i++)
            {
                if (Instance.sourcesMusic[i] == null)
                {
                    continue;
                }
                // Muting keeps the source playing silently, so it keeps its playback position when
                // unmuted.
                Instance.sourcesMusic[i].mute = !value;
            }
        }
    }

    public static bool Sound
    {
        get { return PlayerPrefs.GetInt("Sound") != 0; }
        set
        {
            PlayerPrefs.SetInt("Sound", value ? 1 : 0);
            for (int i = 0; i < Instance.sourcesSound.Count; i++)
            {
                if (Instance.sourcesSound[i] == null)
                {
                    continue;
                }
                Instance.sourcesSound[i].mute = !value;
            }
        }
    }

    public static bool Voice
    {
        get { return PlayerPrefs.GetInt("Voice") != 0; }
        set
        {
            PlayerPrefs.SetInt("Voice", value ? 1 : 0);
            for (int i = 0; i < Instance.sourcesVoice.Count; i++)
            {
                if (Instance.sourcesVoice[i] == null)
                {
                    continue;
                }
                Instance.sourcesVoice[i].mute = !value;
            }
        }
    }
    
    public static float MusicVolume
    {
        // An unsaved volume reads as 0, so new sources start silent until a volume has been
        // stored.
        get { return PlayerPrefs.GetFloat("MusicVolume"); }
        set
        {
            PlayerPrefs.SetFloat("MusicVolume", value);
            for (int i = 0; i < Instance.sourcesMusic.Count; i++)
            {
                if (Instance.sourcesMusic[i] == null)
                {
                    continue;
                }
                Instance.sourcesMusic[i].volume = value;
            }
        }
    }
    
    public static float SoundVolume
    {
        get { return PlayerPrefs.GetFloat("SoundVolume"); }
        set
        {
            PlayerPrefs.SetFloat("SoundVolume", value);
            for (int i = 0; i < Instance.sourcesSound.Count; i++)
            {
                if (Instance.sourcesSound[i] == null)
                {
                    continue;
                }
                Instance.sourcesSound[i].volume = value;
            }
        }
    }

    public static float VoiceVolume
    {
        get { return PlayerPrefs.GetFloat("VoiceVolume"); }
        set
        {
            PlayerPrefs.SetFloat("VoiceVolume", value);
            for (int i = 0; i < Instance.sourcesVoice.Count; i++)
            {
                if (Instance.sourcesVoice[i] == null)
                {
                    continue;
                }
                Instance.sourcesVoice[i].volume = value;
            }
        }
    }
    
    public static AudioSource Play(string name, bool loop = false)
    {
        try
        {
            // The catch turns a KeyNotFoundException for an unknown name into a logged error and a
            // null result. It also catches any other exception thrown by the inner call.
            return Play(Instance.gameObject, Instance.clipsSound[name], loop);
        }
        catch
        {
            Debug.LogError("Missing sound: " + name);
            return null;
        }
    }
    
    public static AudioSource Play(GameObject gameObject, string name, bool loop = false)
    {
        // Checks the key up front instead of relying on a catch.
        if (!Instance.clipsSound.ContainsKey(name))
        {
            Debug.LogError("Missing sound: " + name);
            return null;
        }
        return Play(gameObject, Instance.clipsSound[name], loop);
    }

    public static AudioSource Play(AudioClip clip, bool loop = false)
    {
        return Play(Instance.gameObject, clip, loop);
    }

    /// <summary>
    /// The source is tracked in sourcesSound, so later Sound or SoundVolume changes reach it.
    /// </summary>
    public static AudioSource Play(GameObject gameObject, AudioClip clip, bool loop = false)
    {
        if (clip == null)
        {
            return null;
        }
        
        // Each call adds a separate component, so several clips can overlap on one object.
        var audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = clip;
        // Sound and SoundVolume are read from PlayerPrefs on every call, so each new source starts
        // with the current settings.
        audioSource.mute = !Sound;
        audioSource.volume = SoundVolume;
        audioSource.loop = loop;
        audioSource.Play();

        Instance.sourcesSound.Add(audioSource);

        // Only one-shot sources are destroyed after the clip's length; for example, a 2.5 s clip
        // is removed 2.5 s after starting. Looping sources stay until something else destroys
        // them.
        if (!loop)
        {
            GameObject.Destroy(audioSource, clip.length);
        }
        
        return audioSource;
    }

    public static AudioSource PlayMusic(string name)
    {
        if (!Instance.clipsMusic.ContainsKey(name))
        {
            Debug.LogError("Missing music: " + name);
            return null;
        }
        return PlayMusic(Instance.clipsMusic[name]);
    }
    
    public static AudioSource PlayMusic(AudioClip clip)
    {
        if (clip == null)
        {
            return null;
        }
        
        // Each call adds another looping source and stops none, so calling it twice plays both
        // tracks at once.
        var audioSource = Instance.AddComponent<AudioSource>();
        audioSource.clip = clip;
        audioSource.mute = !Music;
        audioSource.volume = MusicVolume;
        audioSource.loop = true;
        audioSource.Play();
        
        Instance.sourcesMusic.Add(audioSource);
        
        return audioSource;
    }

    public static bool IsMusicPlaying(string name)
    {
        foreach (var source in Instance.sourcesMusic)
        {
            // Compares by clip reference against the named clip, not by whether the source is
            // audible. An unknown name throws KeyNotFoundException from the dictionary indexer.
            if (source.clip == Instance.clipsMusic[name])
                return true;
        }
        return false;
    }

    public static AudioSource PlayVoice(string name)
    {
        if (!Instance.clipsVoice.ContainsKey(name))
        {
            Debug.LogError("Missing voice: " + name);
            return null;
        }
        return PlayVoice(Instance.clipsVoice[name]);
    }
    
    public static AudioSource PlayVoice(AudioClip clip)
    {
        if (clip == null)
        {
            return null;
        }
        
        var audioSource = Instance.AddComponent<AudioSource>();
        audioSource.clip = clip;
        audioSource.mute = !Voice;
        audioSource.volume = VoiceVolume;
        // Unlike Play, a voice source never loops, so it can always be destroyed after its clip's
        // length.
        audioSource.loop = false;
        audioSource.Play();
        
        Instance.sourcesVoice.Add(audioSource);
        
        // Clean sound
        GameObject.Destroy(audioSource, clip.length);
        
        return audioSource;
    }
    
    private void Awake()
    {
        foreach (var clip in listMusic)
        {
            // Dictionary.Add throws ArgumentException if two clips in the same list share a name.
            clipsMusic.Add(clip.name, clip);
        }
        
        foreach (var clip in listSound)
        {
            clipsSound.Add(clip.name, clip);
        }
        
        foreach (var clip in listVoice)
        {
            clipsVoice.Add(clip.name, clip);
        }
    }
}
