/*
 * Keeps a named group of audio objects with three volume factors: an inspector-set volume, a
 * player volume and a mute flag, and a ducking volume. The player volume and mute flag are stored
 * through PlayerPrefsManager under keys made by appending the category name to a fixed prefix.
 * Each is read once on first get and then served from a cache. Setters write, save and update the
 * cache together. FinalVolume multiplies the three volume factors.
 */
using UnityEngine;

[System.Serializable]
public class AudioObjectCategory 
{
    [SerializeField]
    private string name;

    [SerializeField]
    private AudioObject[] audioObjects;

    /// <summary>
    /// Both key names are built on first get or set and then reused, so the prefix and name are
    /// concatenated only once per instance.
    /// </summary>
    private string audioCategoryIsMutedName;
    private string audioCategoryVolumeName;
    /// <summary>
    /// Null means nothing has been read yet. After the first get or set, later reads skip
    /// PlayerPrefsManager entirely.
    /// </summary>
    private float? cachedCategoryVolume;
    private bool? cachedIsMuted;

    [SerializeField]
    [Range(0, 1)]
    private float volume = 1;

	[SerializeField, HideInInspector, Range(0, 1)]
	private float duckingVolume = 1;

    public AudioObjectCategory()
    {

    }

    public AudioObjectCategory(string id)
    {
        this.name = id;
    }    

    public bool IsMuted
    {
        set
        {
            if (audioCategoryIsMutedName == null)
            {
                audioCategoryIsMutedName = "AudioCategoryIsMuted" + name;
            }

            // Saving straight after the write persists each change at once. Updating the cache
            // afterwards keeps later gets consistent without re-reading.
            PlayerPrefsManager.SetBool(audioCategoryIsMutedName, value);
            PlayerPrefsManager.Save();
            cachedIsMuted = value;
        }

        get
        {
            if (audioCategoryIsMutedName == null)
            {
                audioCategoryIsMutedName = "AudioCategoryIsMuted"+name;
            }

            if (!cachedIsMuted.HasValue)    
            {
                // An absent key reads as not muted.
                cachedIsMuted = PlayerPrefsManager.GetBool(audioCategoryIsMutedName, false);
            }

            return cachedIsMuted.Value;
        }
    }

    public float Volume
    {
        set
        {
            if (audioCategoryVolumeName == null)
            {
                audioCategoryVolumeName = "AudioCategoryVolume"+name;
            }

            PlayerPrefsManager.SetFloat(audioCategoryVolumeName, value);
            PlayerPrefsManager.Save();

            cachedCategoryVolume = value;
        }

        get
        {
            if (audioCategoryVolumeName == null)
            {
                audioCategoryVolumeName = "AudioCategoryVolume"+name;
            } 
                
            if (!cachedCategoryVolume.HasValue)
            {
                // An absent key reads as full volume, 1.
                cachedCategoryVolume = PlayerPrefsManager.GetFloat(audioCategoryVolumeName, 1f);
            }

            return cachedCategoryVolume.Value;                            
        }
    }

    public float FinalVolume
    {
        get
        {
            // For example, saved volume 0.5, inspector volume 0.8 and ducking 1 give 0.5 × 0.8 × 1
            // = 0.4.
            return Volume * volume * DuckingVolume;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }
    }

    public AudioObject[] AudioObjects
    {
        get
        {
            return audioObjects;
        }
    }

    public float DuckingVolume
    {
        get
        {
            return duckingVolume;
        }
        set
        {
            // No clamp is applied here. The Range attribute limits only inspector input.
            duckingVolume = value;
        }
    }
}
