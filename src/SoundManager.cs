/*
 * Owns five effect audio sources and one looping music source, all added to its own object in
 * Awake, which also registers it in GameSettings. PlaySound picks a channel round-robin, taking a
 * busy one only when that channel's priority value is below the request's. Music volume follows
 * UserSettings, and FadeInMusic swaps the clip through a fade-out and fade-in coroutine.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private const int NumAudioSources = 5;

    private AudioSource[] _audioSources;
    private AudioSource _audioSourceMusic;
    public AudioClip TestSound;

    // values
    private int _currentAudioIndex;

    private AudioClip _newMusicClip;

    private void Awake()
    {
        GameSettings.SoundManager = this;

        _audioSources = new AudioSource[NumAudioSources];

        for (int i = 0; i < NumAudioSources; i++)
        {
            _audioSources[i] = gameObject.AddComponent<AudioSource>();
        }

        if (TestSound == null)
        {
            Debug.LogError("testSound is null");
        }

        _audioSourceMusic = gameObject.AddComponent<AudioSource>();
        _audioSourceMusic.loop = true;
        _audioSourceMusic.playOnAwake = false;
    }

    public void StopSound(AudioClip clip)
    {
        var syncedSource = _audioSources.Where(audioSource => audioSource.clip == clip);

        foreach (var source in syncedSource)
        {
            source.Stop();
            // The break stops only the first source holding this clip; any other with the same
            // clip keeps playing.
            break;
        }
    }

    public void StopAllSounds()
    {
        foreach (var source in _audioSources)
        {
            source.Stop();
        }
    }

    public void PlaySound(AudioClip clip, float volume, SoundPriority priority)
    {
        // An effects volume of zero skips playback and leaves every channel untouched.
        if (UserSettings.VolumeSFX == 0)
        {
            return;
        }

        // The first pass steps on from the last used channel and takes the first idle one. After
        // five busy channels the index resets to zero, so the second pass checks channels 1, 2, 3,
        // 4, 0 and takes the first whose priority value is below the request's, or returns without
        // playing; e.g. with channel 2 last used, the passes check 3, 4, 0, 1, 2, then 1, 2, 3, 4,
        // 0.
        var index = 0;
        var allChannelsBusy = false;
        while (true)
        {
            _currentAudioIndex++;
            if (_currentAudioIndex == NumAudioSources)
            {
                _currentAudioIndex = 0;
            }
            if (!(_audioSources[_currentAudioIndex].isPlaying))
            {
                break;
            }

            if (allChannelsBusy)
            {
                if (_audioSources[_currentAudioIndex].priority < (int)priority)
                {
                    break;
                }
                else
                {
                    index++;

                    if (index == NumAudioSources)
                    {
                        return;
                    }
                }
            }
            else
            {
                index++;

                if (index != NumAudioSources)
                {
                    continue;
                }

                index = 0;
                allChannelsBusy = true;
                _currentAudioIndex = 0;
                continue;
            }
        }

        _audioSources[_currentAudioIndex].clip = clip;
        // Clip volume is scaled by the user's effects factor, so 0.5 with a factor of 0.8 plays at
        // 0.4.
        _audioSources[_currentAudioIndex].volume = volume * UserSettings.UnityVolumeSFX;
        _audioSources[_currentAudioIndex].priority = (int)priority;
        _audioSources[_currentAudioIndex].Play();
    }

    public void PlayTestSound()
    {
        if (TestSound == null)
        {
            return;
        }

        PlaySound(TestSound, 1f, SoundPriority.Medium);
    }

    public void UpdateMusicVolume()
    {
        _audioSourceMusic.volume = UserSettings.UnityVolumeMusic;

        // A music volume of zero stops the track; any other value resumes it if stopped, which
        // also starts a newly assigned clip.
        if (UserSettings.VolumeMusic == 0)
        {
            _audioSourceMusic.Stop();
        }
        else
        {
            if (!(_audioSourceMusic.isPlaying))
            {
                _audioSourceMusic.Play();
            }
        }
    }

    public void PlayMusic(AudioClip clip)
    {
        if (clip == null)
        {
            Debug.LogError("Music clip is null");
            return;
        }
		
		if(_audioSourceMusic == null)
		{
			Debug.Log("how is this null???");
			return;
		}

        _audioSourceMusic.clip = clip;
        _audioSourceMusic.Stop();
        UpdateMusicVolume();
    }

    public void FadeInMusic(AudioClip clip)
    {
        _newMusicClip = clip;
        // A fade still running would pull the volume against this one.
        StopAllCoroutines();
        StartCoroutine(DoFadeInMusic());
    }

    private IEnumerator DoFadeInMusic()
    {
        // Volume falls by one per second until it reaches 0.1, and only then is the clip swapped;
        // from full volume this takes about 0.9 seconds.
        while (_audioSourceMusic.volume > 0.1f)
        {
            _audioSourceMusic.volume -= 1f*Time.deltaTime;
            yield return null;
        }

        _audioSourceMusic.clip = _newMusicClip;
        _audioSourceMusic.Play();

        while (_audioSourceMusic.volume < UserSettings.UnityVolumeMusic)
        {
            _audioSourceMusic.volume += 1f*Time.deltaTime;
            yield return null;
        }

        // The last step can overshoot, so the volume is pinned to the setting.
        _audioSourceMusic.volume = UserSettings.UnityVolumeMusic;
    }
}
