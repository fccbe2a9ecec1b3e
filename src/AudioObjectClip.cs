/*
 * Holds serializable playback settings for one clip: delay, pan, fades, volume, pitch and
 * probability, plus min–max random ranges. Range attributes limit only inspector input, not values
 * assigned from code.
 */
using UnityEngine;
using UnityEngine.Serialization;

[System.Serializable]
public class AudioObjectClip
{
    [HideInInspector]
    public string name;

    [AudioClipControl]
    public AudioClip clip;

    public float delay = 0;

    [Range(-1, 1)]
    public float pan = 0;

    public float fadeIn = 0;

    public float fadeOut = 0;

    [Range(0, 1)]
    public float volume = 1;

    [MinMaxRange(0, 1)]
    public MinMaxFloat randomVolume = new MinMaxFloat();

    [MinMaxRange(0, 60)]
    public MinMaxFloat randomDelay = new MinMaxFloat();

    /// <summary>
    /// Data saved under the earlier field name still loads into this field.
    /// </summary>
    [FormerlySerializedAs("propability")]
    [Range(0, 1)]
    public float probability = 1;

    [Range(-3, 3)]
    public float pitch = 1;

    [MinMaxRange(-3, 3)]
    public MinMaxFloat randomPitch = new MinMaxFloat();
}
