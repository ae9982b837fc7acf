/*
 * Mutes or restores audio by setting volume to 0 or 1. The sound handler covers the AudioSources
 * found at Awake, and the music handler covers only the assigned music players. The static field
 * holds the most recently awoken instance.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This will load from and save to the pre-defined location
/// </summary>
public class AudioManager : MonoBehaviour {

	public Text soundText;
	public Text musicText;
	public Button[] SoundButton;
	AudioSource[] audioSource;
	public AudioClip[] _SoundClip;
	public AudioSource []musicPlayer;
	int _SoundIndex;
	public static AudioManager _AudioManager;
	// Use this for initialization
	void Awake()
	{
		_AudioManager = this;
		// The list is captured once, so sources created or activated later are not changed by
		// OnSoundButtonClcik.
		audioSource = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
	}
	void Start () {


	}
	

	public void OnSoundButtonClcik(bool value)
	{
		if (value)
		{
			for (int i = 0; i < audioSource.Length; i++)
			{
				audioSource[i].volume = 1f;
			}
		}
		else if (!value)
		{
			for (int i = 0; i < audioSource.Length; i++)
			{
				audioSource[i].volume = 0f;
			}
		}
	}
	public void OnMusicButtonClcik(bool value)
	{

		if (value)
		{
			for (int i = 0; i < musicPlayer.Length; i++)
			{
				musicPlayer[i].volume = 1f;
			}
		}
		else if (!value)
		{
			for (int i = 0; i < musicPlayer.Length; i++)
			{
				musicPlayer[i].volume = 0f;
			}
		}		
	}
	
	

}
