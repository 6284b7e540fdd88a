/*
 * Plays background music and sound effects through a Singleton instance. Awake builds one looping
 * music source and a pool of 25 effect sources as child objects. Start registers each effect
 * flagged for memory loading with the bypass audio manager and stores the returned SoundId. After
 * that, an effect plays either through that manager by id or on the first idle pooled source, and
 * Update copies the shared volume and mute settings onto all sources every frame. A looping effect
 * returns a pool index, which the caller later passes to StopSE to end it.
 */
using UnityEngine;
using System.Collections.Generic;
using AndroidAudioBypass;

[System.Serializable]
public class SoundVolume
{
	public bool Mute = false;
	public float BGM = 1.0f;
	public float Voice = 1.0f;
	public float SE = 1.0f;
	public void Init(){
		BGM = 1.0f;
		Voice = 1.0f;
		SE = 1.0f;
		Mute = false;
	}
}
public class SoundManager : Singleton<SoundManager>
{
	AudioSource BGMsource;
	public List<AudioClip> BGM = new List<AudioClip>();
	public List<GaltatoAudioClip> SE = new List<GaltatoAudioClip>();
	/// <summary>
	/// The pool size is fixed, so at most 25 pooled effects or loops can sound at once; a further
	/// request finds no idle source and is dropped.
	/// </summary>
	AudioSource[] SEsources = new AudioSource[25];
	public SoundVolume volume = new SoundVolume();
	public BypassAudioManager BypassAudioManager;
	void Awake()
	{
		base.Awake();
		BGMsource = CreateAudioSourcesObject().AddComponent<AudioSource>();
		BGMsource.loop = true;
		for(int i=0; i<SEsources.Length; i++)
		{
			SEsources[i] = CreateAudioSourcesObject().AddComponent<AudioSource>();
		}
		SettingSound();
	}
	void Start()
	{
		// Registration happens here, after Awake, so a flagged effect has a SoundId assigned only
		// once Start has run.
		Instance.LoadSoundIntoMemory();
	}

	public void LoadSoundIntoMemory()
	{
		for(int i = 0 ; i < SE.Count ; i++)
		{
			GaltatoAudioClip clip = SE[i];
			if(clip.IsLoadToMemory)
			{
			    clip.SoundId = BypassAudioManager.RegisterSoundFile(clip.AudioFilePath);
			}
		}
	}
	public void SettingSound()
	{
		
	}
	public GameObject CreateAudioSourcesObject()
	{
		GameObject go = new GameObject();
		go.transform.parent = transform;
		return go;
	}
	/// <summary>
	/// Volume and mute changes reach the sources only here, on the next frame; the bypass path
	/// instead reads volume when each sound starts.
	/// </summary>
	void Update()
	{
		BGMsource.mute = volume.Mute;
		foreach (AudioSource aus in SEsources) {
			aus.mute = volume.Mute;
		}
		BGMsource.volume = volume.BGM; 
		foreach (AudioSource aus in SEsources) {
			aus.volume = volume.SE;
		}
	}
	#region Điều khiển BG

	public void PlayBGM(int index , bool isLoop = true)
	{
		DestroyEmptyBGAudio();
		if(0 <= index && BGM.Count > index)
		{
			// Asking for the clip that is already assigned returns at once, so repeated calls
			// don't restart the track, and isLoop is not applied in that case.
			if(BGMsource.clip == BGM[index]) return;
			BGMsource.Stop();
			BGMsource.clip = BGM[index];
			BGMsource.Play();
			BGMsource.loop = isLoop;
		}
	}
	/// <summary>
	/// Play bg
	/// </summary>
	/// <param name="bgClipName">Bg clip name.</param>
	public void PlayBGM(string bgClipName, bool isLoop = true)
	{
		int index = GetBGMusicIndex(bgClipName);
		if(index > -1)
		{
			PlayBGM(index, isLoop);
		}
	}

	public void StopBGM()
	{
		BGMsource.Stop();
		BGMsource.clip = null;
	}
	public void AddBGMusic(AudioClip bgClip)
	{
		if(!CheckExitBGMusic(bgClip)) BGM.Add(bgClip);
	}
	public bool CheckExitBGMusic(AudioClip bgClip)
	{
		if(bgClip == null) return false;
		DestroyEmptyBGAudio();
		foreach(AudioClip ac in BGM)
		{
			if(ac.name == bgClip.name) return true;
		}
		return false;
	}
	public int GetBGMusicIndex(string clipName)
	{
		DestroyEmptyBGAudio();
		for(int i=0; i<BGM.Count; i++)
		{
			AudioClip ac = BGM[i];
			if(ac.name == clipName)return i;
		}
		return -1;
	}
	public void DestroyEmptyBGAudio()
	{
		// The loop walks from the end so that removing an entry doesn't shift entries not yet
		// visited.
		for(int i = BGM.Count-1; i>=0; i--)
		{
			AudioClip ac = BGM[i];
			if(ac == null) BGM.Remove(ac);
		}
	}
	#endregion

	#region Điều khiển SE
	public void PlaySE(int index)
	{
		// This check absorbs the -1 returned by a failed name lookup, so PlaySE(string) with an
		// unknown name does nothing.
		if(0 <= index && SE.Count > index)
		{
			if(SE[index].IsLoadToMemory)
			{
				PlaySEForAndroid(index);
			}
			else
			{
				PlayNormal(index);
			}

        }
    }
	/// <summary>
	/// Play SE
	/// </summary>
	public void PlaySE(string nameFile)
	{
		int index = GetSEMusicIndex(nameFile);
		PlaySE(index);
	}

	public void PlayNormal(int index)
	{
		foreach (AudioSource aus in SEsources) {
			if(!aus.isPlaying)
			{
				// The first idle source in pool order takes the clip; if all 25 are busy, the
				// effect is skipped, and its volume is left to Update.
				aus.clip = SE[index].AudioFile;
				aus.loop = false;
				aus.Play();
				return;
			}
		}
	}

	public void PlaySEForAndroid(int index)
	{
		Debug.LogError("PlaySEForAndroid");
		// The rate is clamped to the range 0.5 to 2.0 and written back into the stored clip, so
		// the clamped value persists for later plays.
		if(SE[index].m_rate < 0.5f)
		{
			SE[index].m_rate = 0.5f;
		}
		if(SE[index].m_rate > 2.0f)
		{
			SE[index].m_rate = 2.0f;
		}
		Debug.LogError(SE[index].SoundId + "|" 
			+ volume.SE + "|" 
			+ volume.SE + "|"
			+ SE[index].m_priority + "|" 
			+ SE[index].m_rate);
		// Mute silences these effects too, as it does the pooled sources.
		float seVolume = volume.Mute ? 0f : volume.SE;
		BypassAudioManager.PlaySound(SE[index].SoundId, seVolume, seVolume, SE[index].m_priority, 0, SE[index].m_rate);
	}
	
	public int LoopSE(string nameFile)
	{
		int index = GetSEMusicIndex(nameFile);
		if(0 > index || SE.Count <= index) return -1;
		foreach (AudioSource aus in SEsources) {
			if(!aus.isPlaying)
			{
				aus.clip = SE[index].AudioFile;
				aus.loop = true;
				aus.Play();
				// The return value is a position in the pooled sources, not in SE, and is meant
				// for StopSE(int); -1 means the name wasn't found or no source was idle.
				return System.Array.IndexOf(SEsources, aus);
			}
		}
		return -1;
	}
	public void StopSE(int index)
	{
		// The index refers to the pooled sources, as returned by LoopSE; stopping also clears the
		// clip so the source is free for reuse.
		if(0 <= index && index < SEsources.Length)
		{
			SEsources[index].Stop();
			SEsources[index].clip = null;
		}
	}
	
	public void StopSE()
	{

	}
	public int GetSEMusicIndex(string clipName)
	{
	    Debug.Log("GetSEMusicIndex");
		foreach(GaltatoAudioClip clip in SE)
		{
		    Debug.Log(clip.AudioFile.name);
			// Entries are matched on the clip asset's name, and the position of the first match is
			// returned, or -1 if none matches.
			if(clip.AudioFile.name == clipName) return SE.IndexOf(clip);
		}
		return -1;
	}
	#endregion
}
