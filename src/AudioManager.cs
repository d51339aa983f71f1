using UnityEngine;

/// <summary>
/// Plays the sound effects: the clip Resources/Sound/NAME, once, on one AudioSource.
/// </summary>
[System.Serializable]
public class AudioManager : MonoBehaviour
{
	private static AudioSource source;
	
	public static void AudioFX (string name, float volume)
	{
		AudioFXPitch(name, volume, 1);
	}
	
	public static void AudioFXPitch (string name, float volume, float pitch)
	{
		if (!source) source = new GameObject("AudioManager").AddComponent<AudioSource>();
		source.pitch = pitch;
		source.PlayOneShot((AudioClip) Resources.Load("Sound/" + name), volume);
	}
}
