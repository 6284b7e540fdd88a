using UnityEngine;

/// <summary>
/// One sound effect of SoundManager's SE list: the clip, its file for the Android sound pool, and
/// how the pool plays it.
/// </summary>
[System.Serializable]
public class GaltatoAudioClip
{
	public AudioClip AudioFile;
	public string AudioFilePath;
	public bool IsLoadToMemory;
	public int SoundId;
	public int m_priority;
	public float m_rate = 1.0f;
}
