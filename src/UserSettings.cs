/*
 * Holds the sound and music volumes as static settings on a 0–10 scale. Each setter clamps the
 * value and mirrors it into a 0–1 float. The up and down helpers step by one, and PlayerPrefs
 * saves and loads both values.
 */
using UnityEngine;

public class UserSettings
{
    private const int MaxVolume = 10;
    private const int MinVolume = 0;

    private static int _volumeSfx;
    private static int _volumeMusic;

    public static int VolumeSFX
    {
        get { return _volumeSfx; }

        set
        {
            // Clamping here means any step past either end stays in range. Example: 10 plus one
            // stays 10.
            value = Mathf.Clamp(value, MinVolume, MaxVolume);

            _volumeSfx = value;
            // The 0–10 step is scaled to 0–1. Example: 7 gives 0.7.
            UnityVolumeSFX = value * 0.1f;
        }
    }

    public static int VolumeMusic
    {
        get { return _volumeMusic; }

        set
        {
            value = Mathf.Clamp(value, MinVolume, MaxVolume);

            _volumeMusic = value;
            UnityVolumeMusic = value * 0.1f;

            // The sound manager may not exist yet, for example during Load, so it is only told to
            // update when it is present.
            if (GameSettings.SoundManager != null)
            {
                GameSettings.SoundManager.UpdateMusicVolume();
            }
        }
    }

    public static float UnityVolumeSFX
    {
        get;
        set;
    }

    public static float UnityVolumeMusic
    {
        get;
        set;
    }

    public static void SoundFXVolumeDown()
    {
        VolumeSFX--;

        // A test sound plays at each audible level. At 0, all sounds stop instead.
        if (VolumeSFX > 0)
        {
            GameSettings.SoundManager.PlayTestSound();
        }
        else
        {
            GameSettings.SoundManager.StopAllSounds();
        }
    }

    public static void SoundFXVolumeUp()
    {
        VolumeSFX++;

        if (VolumeSFX > MaxVolume)
        {
            VolumeSFX = MaxVolume;
        }

        if (VolumeSFX > 0)
        {
            GameSettings.SoundManager.PlayTestSound();
        }
    }

    public static void MusicVolumeDown()
    {
        VolumeMusic--;
    }

    public static void MusicVolumeUp()
    {
        VolumeMusic++;
    }

    public static void Save()
    {
        PlayerPrefs.SetInt("UserSettings_VolumeSFX", VolumeSFX);
        PlayerPrefs.SetInt("UserSettings_VolumeMusic", VolumeMusic);
    }

    public static void Load()
    {
        // If a key has not been saved yet, the volume starts at 3 of 10.
        VolumeSFX = PlayerPrefs.GetInt("UserSettings_VolumeSFX", 3);
        VolumeMusic = PlayerPrefs.GetInt("UserSettings_VolumeMusic", 3);
    }
}
