/*
 * Plays all game audio from one instance: music on musicSource, ambience on embientSound,
 * one-at-a-time effects on singleSound, a replaceable effect on loopSound, and overlapping effects
 * on a pool of five AudioSources added to fxRoot at startup. Awake loads the saved bgmOn and fxOn
 * flags before Init and the toggles, so saved settings apply from the start. Music changes go
 * through VolumeFade, with the running fade kept in one field so a new PlayMusic or StopMusic can
 * stop it. PlayFx and RandomizeSfx share a rotating index into the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class SoundManager : MonoBehaviour 
{
    public AudioSource musicSource;
	public AudioSource embientSound;
    public AudioSource singleSound;
	public AudioSource loopSound;
	private static int MAX_FXSOUND = 5;
    public static SoundManager instance;
    public ScriptableObjectSoundList bgmSoundList;
    public ScriptableObjectSoundList fxSoundList;
    public ScriptableObjectSoundList embientSoundList;
    /// <summary>
    /// bgmOn and fxOn are the only settings written to soundManager.gd; the volumes start at 1 on
    /// every run.
    /// </summary>
    public bool bgmOn = true;
    public bool fxOn = true;
    public float bgmVolume = 1;
    public float fxVolume = 1;
    public float embientVolume = 1;

	/// <summary>
	/// One clip array per voice type and reaction; PlayAnimalFX picks a random clip from the
	/// matching array, so each array it uses needs at least one element.
	/// </summary>
	public AudioClip[] animal_cute_Happy;
    public AudioClip[] animal_cute_Question;
    public AudioClip[] animal_cute_Reply;
    public AudioClip[] animal_cute_Sad;
	public AudioClip[] animal_cute_Ouch;
        
    public AudioClip[] animal_heavy_Happy;
    public AudioClip[] animal_heavy_Question;
    public AudioClip[] animal_heavy_Reply;
    public AudioClip[] animal_heavy_Sad;
	public AudioClip[] animal_heavy_Ouch;

    public AudioClip[] animal_cheerful_Happy;
    public AudioClip[] animal_cheerful_Question;
    public AudioClip[] animal_cheerful_Reply;
    public AudioClip[] animal_cheerful_Sad;
    public AudioClip[] animal_cheerful_Ouch;

    public AudioClip[] animal_girly_Happy;
    public AudioClip[] animal_girly_Question;
    public AudioClip[] animal_girly_Reply;
    public AudioClip[] animal_girly_Sad;
	public AudioClip[] animal_girly_Ouch;

    public AudioClip[] animal_relaxed_Happy;
    public AudioClip[] animal_relaxed_Question;
    public AudioClip[] animal_relaxed_Reply;
    public AudioClip[] animal_relaxed_Sad;
	public AudioClip[] animal_relaxed_Ouch;

    private string currentBGM;

    /// <summary>
    /// Holds only the most recent fade; PlayMusic and StopMusic stop it before starting another so
    /// two fades do not fight over the volume.
    /// </summary>
    IEnumerator VolumeFadeCoroutine;

    public enum AnimalSFX{
        Happy,
        Question,
        Reply,
        Sad,
		Ouch
    }

    public enum StartMode
    {
        FadeIn_Start,
        FadInAndFadeOut_Start,
        Immediately,
    }

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else if(instance != this )
		{
			Destroy(this.gameObject);
		}
        // Saved flags are read before BGM_Toggle and FX_Toggle so a muted setting disables the
        // sources at once; without a save file the field defaults of true apply.
        if (ES2.Exists ("soundManager.gd"))
        {
            LoadFromLocal();
        }
		Init ();
        BGM_Toggle (bgmOn);
        FX_Toggle (fxOn);
	}

	public void LoadFromLocal()
    {
		ES2Reader reader = ES2Reader.Create ("soundManager.gd");
        bgmOn = reader.Read<bool>("bgmOn");
        fxOn = reader.Read<bool>("fxOn");
    }
	/// <summary>
	/// Writes both flags under the keys LoadFromLocal reads; a change to bgmOn or fxOn lasts past a
	/// restart only once this runs.
	/// </summary>
	public void SaveToLocal(){
		ES2Writer writer = ES2Writer.Create("soundManager.gd");
		writer.Write(bgmOn, "bgmOn");
		writer.Write(fxOn, "fxOn");
        writer.Save (false);
	}

    private System.Collections.Generic.List<AudioSource> fxAudioSourceList;
    public GameObject fxRoot;
    private int currentFxIndex;
    /// <summary>
    /// Adds MAX_FXSOUND AudioSource components to fxRoot, which must be assigned before Awake runs.
    /// </summary>
    void Init()
    {
        fxAudioSourceList = new System.Collections.Generic.List<AudioSource>();
        for (int i = 0; i < MAX_FXSOUND; ++i)
        {
            fxAudioSourceList.Add(fxRoot.AddComponent<AudioSource>());
        }
    }

    public void BGM_Toggle(bool on)
    {
        musicSource.enabled = on;
    }
    /// <summary>
    /// Covers only the three dedicated sources; the pool is gated by the fxOn field, which this
    /// method does not change.
    /// </summary>
    public void FX_Toggle(bool on)
    {
		embientSound.enabled = on;
        singleSound.enabled=on;
		loopSound.enabled = on;
    }

    /// <summary>
    /// FadeIn_Start fades the current music to 0 over 1 second, then PlayMusic() starts the new
    /// clip at bgmVolume at once. FadInAndFadeOut_Start fades to 0 over 1.5 seconds, then
    /// FadeOutWrapper swaps the clip and fades up over another 1.5 seconds. Immediately swaps with
    /// no fade.
    /// </summary>
    public void PlayMusic(string bgmName, StartMode startMode)
    {        
        if (VolumeFadeCoroutine != null)
            StopCoroutine(VolumeFadeCoroutine);
        
        currentBGM = bgmName;
        if (startMode == StartMode.FadeIn_Start)
        {
            VolumeFadeCoroutine = VolumeFade(musicSource, 0, 1, PlayMusic);
            StartCoroutine(VolumeFadeCoroutine);
        }
        else if (startMode == StartMode.FadInAndFadeOut_Start)
        {
             VolumeFadeCoroutine = VolumeFade(musicSource, 0, 1.5f, FadeOutWrapper);
             StartCoroutine(VolumeFadeCoroutine);
        }
        else if (startMode == StartMode.Immediately)
        {
            PlayMusic();
        }
            
    }

    public string GetCurrentBGMname()
    {
        return currentBGM;;
    }

    /// <summary>
    /// Runs once the music is at 0: swaps in the track named by currentBGM, starts it only if
    /// musicSource is enabled, then fades up to bgmVolume over 1.5 seconds as the new current fade.
    /// </summary>
    void FadeOutWrapper()
    {
        musicSource.clip = bgmSoundList.get(currentBGM);

        if (musicSource.enabled)
        {
            musicSource.Play();
        }        
        
        VolumeFadeCoroutine = VolumeFade(musicSource, bgmVolume, 1.5f);
        StartCoroutine(VolumeFadeCoroutine);
    }

	/// <summary>
	/// Restores bgmVolume because the FadeIn_Start path calls this with the volume already faded to
	/// 0.
	/// </summary>
	void PlayMusic(){
        musicSource.volume = bgmVolume;
        musicSource.clip = bgmSoundList.get(currentBGM);
        if (musicSource.enabled)
        {
            musicSource.Play();
        }
	}

	public void PlayEmbientSound(string embientName){
        if (embientSound.enabled)
        {
            embientSound.volume = embientVolume;
            embientSound.clip = embientSoundList.get(embientName);
            embientSound.Play();
        }
	}

	public void StopEmbientSound(){
        if (embientSound.enabled)
        {
            embientSound.Stop();
        }
	}

    /// <summary>
    /// Only fades the volume to 0 over fadeTime; the clip is not stopped, and a later PlayMusic
    /// fades from that silent level.
    /// </summary>
    public void StopMusic(float fadeTime)
    {
        if (VolumeFadeCoroutine != null)
            StopCoroutine(VolumeFadeCoroutine);
        VolumeFadeCoroutine = VolumeFade(musicSource, 0.0f, fadeTime);
        StartCoroutine(VolumeFadeCoroutine);
    }   

    /// <summary>
    /// Stores the new level for later tracks and fades the playing one to it over 0.5 seconds.
    /// </summary>
    public void SetBGM_volume(float volume)
    {
        bgmVolume = volume;
        VolumeFadeCoroutine = VolumeFade(musicSource, volume, 0.5f);
        StartCoroutine(VolumeFadeCoroutine);
    }

    /// <summary>
    /// Interpolates from the source's volume at the start to destVolume, one step per frame. With a
    /// start of 1, a target of 0 and time 1.5, the volume is 0.5 after 0.75 seconds. The final
    /// assignment snaps to destVolume since the last frame rarely lands exactly on time, and
    /// afterFunc runs only after that.
    /// </summary>
    IEnumerator VolumeFade(AudioSource audio, float destVolume, float time, System.Action afterFunc = null)
    {
        var currentTime = 0.0f;
        var startVoluem = audio.volume;

        while(currentTime <= time)
        {
            audio.volume = Mathf.Lerp(startVoluem, destVolume, currentTime / time);
            currentTime += Time.deltaTime;
            yield return null;
        }

        audio.volume = destVolume;

        if (afterFunc != null)
        {
            afterFunc();
        }

        yield break;
    }

    public float GetMusicPlayLength(string bgmName)
    {
        return (bgmSoundList.get(bgmName)).length;
    }

    public void PlayFx(string soundName)
	{
		PlayFx (soundName, fxVolume);
	}

    /// <summary>
    /// Gated by fxOn rather than a source's enabled state. A missing clip is logged and leaves the
    /// pool index unchanged.
    /// </summary>
    public void PlayFx(string soundName, float volume)
    {
        if (fxOn)
        {
            var clip = fxSoundList.get(soundName);
            if (clip != null)
            {
                fxAudioSourceList[currentFxIndex].clip = fxSoundList.get(soundName);
                fxAudioSourceList[currentFxIndex].volume = volume;
                fxAudioSourceList[currentFxIndex].Play();

                // Loop
                if (currentFxIndex < fxAudioSourceList.Count - 1)
                {
                    currentFxIndex++;
                }
                else
                {
                    currentFxIndex = 0;
                }
            }
            else
            {
                Debug.LogError("soundName:" + soundName + "이 리스트에 없습니다.");
            }
        }
    }

	/// <summary>
	/// Ignored while singleSound is still playing, so this effect never overlaps itself; the volume
	/// is not set here and stays at whatever was last used.
	/// </summary>
	public void PlaySingleFx(string soundName){
        if (!singleSound.isPlaying && singleSound.enabled)
        {
			singleSound.clip = fxSoundList.get (soundName);
			singleSound.Play ();
        }
	}

    /// <summary>
    /// 루핑사운드를 멈춤
    /// </summary>
    public void StopLoopingFx()
    {
        if (loopSound.enabled)
        {
            loopSound.Stop();
        }
    }

	/// <summary>
	/// The parameter shadows the field of the same name and sets the volume; the new clip replaces
	/// whatever loopSound was playing.
	/// </summary>
	public void PlayLoopingFx(string soundName, float fxVolume){
        if (loopSound.enabled)
        {
            loopSound.volume = fxVolume;
            loopSound.clip = fxSoundList.get(soundName);
            loopSound.Play();
        }
	}

    private void PlayLoopingFx(AudioClip[] clips, float fxVolume)
    {
        if (loopSound.enabled)
        {
            var random = Random.Range(0, clips.Length);
            var clip = clips[random];
            loopSound.volume = fxVolume;
            loopSound.clip = clip;
            loopSound.Play();
        }
    }

    public void Start () 
    {		
	}

    /// <summary>
    /// For every voice type, Happy, Question and Ouch go to the overlapping pool, Reply to the
    /// single source that drops the call when busy, and Sad to loopSound, replacing its clip. All
    /// use the fxVolume field, and a voice type not listed plays nothing.
    /// </summary>
    public void PlayAnimalFX(AnimalSFX SFXtype, VoiceType voiseType)
    {
        if (voiseType == VoiceType.cute)
        {
            if (SFXtype == AnimalSFX.Happy)
            {
                RandomizeSfx(animal_cute_Happy, fxVolume);
            }
            else if (SFXtype == AnimalSFX.Question)
            {
                RandomizeSfx(animal_cute_Question, fxVolume);
            }
            else if (SFXtype == AnimalSFX.Reply)
            {
                RandomizeSingleSfx(animal_cute_Reply, fxVolume);
            }
            else if (SFXtype == AnimalSFX.Sad)
            {
                PlayLoopingFx(animal_cute_Sad, fxVolume);
            }
            else if (SFXtype == AnimalSFX.Ouch)
            {
                RandomizeSfx(animal_cute_Ouch, fxVolume);
            }
        }
        else if (voiseType == VoiceType.cheerful)
        {
            if (SFXtype == AnimalSFX.Happy)
            {
                RandomizeSfx(animal_cheerful_Happy, fxVolume);
            }
            else if (SFXtype == AnimalSFX.Question)
            {
                RandomizeSfx(animal_cheerful_Question, fxVolume);
            }
            else if (SFXtype == AnimalSFX.Reply)
            {
                RandomizeSingleSfx(animal_cheerful_Reply, fxVolume);
            }
            else if (SFXtype == AnimalSFX.Sad)
            {
                PlayLoopingFx(animal_cheerful_Sad, fxVolume);
            }
            else if (SFXtype == AnimalSFX.Ouch)
            {
                RandomizeSfx(animal_cheerful_Ouch, fxVolume);
            }
        }
        else if (voiseType == VoiceType.girly)
        {
            if (SFXtype == AnimalSFX.Happy)
            {
                RandomizeSfx(animal_girly_Happy, fxVolume);
            }
            else if (SFXtype == AnimalSFX.Question)
            {
                RandomizeSfx(animal_girly_Question, fxVolume);
            }
            else if (SFXtype == AnimalSFX.Reply)
            {
                RandomizeSingleSfx(animal_girly_Reply, fxVolume);
            }
            else if (SFXtype == AnimalSFX.Sad)
            {
                PlayLoopingFx(animal_girly_Sad, fxVolume);
            }
            else if (SFXtype == AnimalSFX.Ouch)
            {
                RandomizeSfx(animal_girly_Ouch, fxVolume);
            }
        }
        else if (voiseType == VoiceType.heavy)
        {
            if (SFXtype == AnimalSFX.Happy)
            {
                RandomizeSfx(animal_heavy_Happy, fxVolume);
            }
            else if (SFXtype == AnimalSFX.Question)
            {
                RandomizeSfx(animal_heavy_Question, fxVolume);
            }
            else if (SFXtype == AnimalSFX.Reply)
            {
                RandomizeSingleSfx(animal_heavy_Reply, fxVolume);
            }
            else if (SFXtype == AnimalSFX.Sad)
            {
                PlayLoopingFx(animal_heavy_Sad, fxVolume);
            }
            else if (SFXtype == AnimalSFX.Ouch)
            {
                RandomizeSfx(animal_heavy_Ouch, fxVolume);
            }
        }
        else if (voiseType == VoiceType.relaxed)
        {
            if (SFXtype == AnimalSFX.Happy)
            {
                RandomizeSfx(animal_relaxed_Happy, fxVolume);
            }
            else if (SFXtype == AnimalSFX.Question)
            {
                RandomizeSfx(animal_relaxed_Question, fxVolume);
            }
            else if (SFXtype == AnimalSFX.Reply)
            {
                RandomizeSingleSfx(animal_relaxed_Reply, fxVolume);
                }
            else if (SFXtype == AnimalSFX.Sad)
            {
                PlayLoopingFx(animal_relaxed_Sad, fxVolume);
            }
            else if (SFXtype == AnimalSFX.Ouch)
            {
                RandomizeSfx(animal_relaxed_Ouch, fxVolume);
            }
        }
    }

    /// <summary>
    /// Random.Range with int bounds excludes the top, so an array of 3 yields index 0 to 2 and the
    /// array must not be empty. A null slot plays nothing and does not advance the pool index.
    /// </summary>
    public void RandomizeSfx (AudioClip[] clips, float volume) 
    {
        if (fxOn)
        {
            var random = Random.Range(0, clips.Length);

            var clip = clips[random];

            if (clip != null)
            {
                fxAudioSourceList[currentFxIndex].clip = clip;
                fxAudioSourceList[currentFxIndex].volume = volume;
                fxAudioSourceList[currentFxIndex].Play();

                // Loop
                if (currentFxIndex < fxAudioSourceList.Count - 1)
                {
                    currentFxIndex++;
                }
                else
                {
                    currentFxIndex = 0;
                }
            }
        }        
    }

    /// <summary>
    /// The clip is chosen before the busy check, so while singleSound plays the pick is dropped.
    /// Unlike RandomizeSfx, this ignores fxOn and relies on the source's enabled state.
    /// </summary>
    void RandomizeSingleSfx(AudioClip[] clips,float volume)
    {
        var random = Random.Range(0, clips.Length);
        var clip = clips[random];

        if (!singleSound.isPlaying && singleSound.enabled)
        {
            singleSound.clip = clip;
            singleSound.volume = volume;
            singleSound.Play();
        }
    }
    
}
