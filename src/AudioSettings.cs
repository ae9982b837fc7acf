using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// This will load from and save to the pre-defined location
/// </summary>
public class AudioSettings : MonoBehaviour {
	//If the music buttons were pressed on the settings scene we want to grab all the music files and change the
	//volume to the correct level
	AudioSource[] musics;
	//We're just setting the default music volume here
	float musicVolume = .75f;
	// These both refer to the setting buttons' texts
	public Toggle soundButton;
	public Toggle musicButton;
	public Text soundText;
	public Text musicText;

	void Awake()
	{
		//Load previous audio settings
		Game.LoadAudioSetting();

	}

	// Use this for initialization
	void Start()
	{
		// Deferred by 0.2 seconds; musics stays null until Start1 runs, which
		// SoundONOFFButtonClicked checks for.
		Invoke("Start1", 0.2f);
	}
	private void OnEnable()
	{
	}
	void Start1()
	{
		GameObject[] g = GameObject.FindGameObjectsWithTag("Music");

		musics = new AudioSource[g.Length];


		for (int i = 0; i < g.Length; i++)
		{
			musics[i] = g[i].GetComponent<AudioSource>();
		}

		//Set the text for each audio option based on the current value
		SetInitialSoundSettings();

	}
	//Dets the buttons' texts as well as the volume for each music file
	void SetInitialSoundSettings()
	{

		// Sets every source that has a clip to the effect volume first; the loop below then
		// overrides the Music-tagged ones.
		SetSoundSettings();
		Game.Logging(Game.isMusicOn + " setintialsound " + Game.isSoundOn);
		//Set the sound text based on the current setting
		if (Game.isSoundOn == 0)
		{
			soundText.text = "OFF";
			soundButton.isOn = false;
		}
		else
		{
			soundText.text = "ON";
			soundButton.isOn = true;
		}


		//Set the music text based on the current setting
		if (Game.isMusicOn == 1)
		{
			musicText.text = "ON";
			musicButton.isOn = true;
			// Turning music on restores the fixed 0.75 default, not an earlier chosen level.
			Game.musicVolume = musicVolume;
		}
		else
		{
			musicText.text = "OFF";
			musicButton.isOn = false;
			Game.musicVolume = 0f;
		}
		for (int i = 0; i < musics.Length; i++)
		{
			musics[i].volume = Game.musicVolume;
		}
	}

	//Switches the music volume from on to off
	public void MusicONOFFButtonClicked()
	{
		//Switch the stored value
		if (Game.isMusicOn == 1)
		{
			Game.isMusicOn = 0;

			Game.musicVolume = 0f;
			//Set the text
			musicText.text = "OFF";


		}
		else
		{
			musicText.text = "ON";
			Game.isMusicOn = 1;
			Game.musicVolume = musicVolume;
		}
		// Persisted before the new volumes are applied to the scene.
		Game.SaveAudioSetting();
		for (int i = 0; i < musics.Length; i++)
		{
			musics[i].volume = Game.musicVolume;
		}
	}

	//Switches the sound effect volume Button
	public void SoundONOFFButtonClicked()
	{
		//Switch the stored value
		if (Game.isSoundOn == 1)
		{
			soundText.text = "OFF";
			Game.isSoundOn = 0;
			Game.soundEffectVolume = 0f;

		}
		else
		{
			soundText.text = "ON";
			Game.isSoundOn = 1;
			Game.soundEffectVolume = 1f;
		}
		Game.SaveAudioSetting();

		// SetSoundSettings also reaches the music sources, so music volume is applied again
		// afterwards.
		SetSoundSettings();
		if (musics == null)
		{
			return;
		}
		for (int i = 0; i < musics.Length; i++)
		{
			musics[i].volume = Game.musicVolume;
		}
	}

	//We need to store all the audio sources with the AudioSettings script in taggedMusic and apply
	//the appropriate volume level based on whether the user selected On or Off in the Options
	internal static void SetSoundSettings()
	{
		// find all the audio sources in the scene
		AudioSource[] tempMusic = (AudioSource[])Object.FindObjectsOfType(typeof(AudioSource));
		
		for (int i = 0; i < tempMusic.Length; i++)
		{
			// Sources without a clip are skipped and keep their current volume.
			if (!tempMusic[i].clip)
			{
				continue;
			}
			
			tempMusic[i].volume = Game.soundEffectVolume;
		}
	}
}
