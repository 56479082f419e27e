/*
 * Plays all game audio through AudioSources on fixed child indexes of this persistent singleton:
 * child 0 music, 2 UI effects, 3 level result sounds, 4 and 5 wind and thunder ambience, 6
 * caller-supplied effects. The slider handlers apply volumes and save them to PlayerPrefs, while
 * the set_ methods apply a given value and move the slider to match.
 */
using UnityEngine.UI;
using UnityEngine;


public class SoundManager_Script : MonoBehaviour 
{
	public static SoundManager_Script _instance;

	public Slider volumeSilder;
	public Slider musicSilder;
	public AudioClip mmSound,gpSound,buttonClick,coinsSound,bonusSound,levelFail,levelComplete,WindEffect,ThunderStorm;



	/// <summary>
	/// Same singleton setup as the store: a newer instance destroys the older one's GameObject and
	/// is kept across scene loads.
	/// </summary>
	void Awake ()
	{
		if(SoundManager_Script._instance == null)
			_instance = this;
		else if(SoundManager_Script._instance != this)
		{
			Destroy(_instance.gameObject);
			_instance = this;
		}
		else
			Destroy(this.gameObject);
		
		DontDestroyOnLoad(this.gameObject);
	}

	/// <summary>
	/// Effect volume covers children 2, 3 and 6; the object needs at least seven children or
	/// GetChild fails.
	/// </summary>
	public void changeVolume()
	{
		transform.GetChild(2).GetComponent<AudioSource>().volume = volumeSilder.value;
		transform.GetChild(3).GetComponent<AudioSource>().volume = volumeSilder.value;
		transform.GetChild(6).GetComponent<AudioSource>().volume = volumeSilder.value;

		PlayerPrefs.SetFloat(MyGameConstants.fxVolume,volumeSilder.value);
	}

	/// <summary>
	/// Ambience runs at half the music level, e.g. a slider at 0.8 sets child 0 to 0.8 and children
	/// 4 and 5 to 0.4.
	/// </summary>
	public void changeMusic_Vol()
	{
		transform.GetChild(0).GetComponent<AudioSource>().volume = musicSilder.value;
		transform.GetChild(4).GetComponent<AudioSource>().volume = musicSilder.value/2;
		transform.GetChild(5).GetComponent<AudioSource>().volume = musicSilder.value/2;

		PlayerPrefs.SetFloat(MyGameConstants.musicVolume,musicSilder.value);
	}

	/// <summary>
	/// Writes nothing to PlayerPrefs, so it can apply a saved value without saving it again.
	/// </summary>
	public void set_AudioListinerVolume(float volume)
	{
		transform.GetChild(2).GetComponent<AudioSource>().volume = volume;
		transform.GetChild(3).GetComponent<AudioSource>().volume = volume;
		transform.GetChild(6).GetComponent<AudioSource>().volume = volume;
		volumeSilder.value = volume;
	}

	public void set_AudioListinerMusic(float volume)
	{
		transform.GetChild(0).GetComponent<AudioSource>().volume = volume;
		transform.GetChild(4).GetComponent<AudioSource>().volume = volume/2;
		transform.GetChild(5).GetComponent<AudioSource>().volume = volume/2;
		musicSilder.value = volume;
	}

	/// <summary>
	/// Swaps the clip on the music source and starts it from the beginning.
	/// </summary>
	public void playMusic_Sound(AudioClip clip)
	{
		transform.GetChild(0).GetComponent<AudioSource>().clip = clip;
		transform.GetChild(0).GetComponent<AudioSource>().Play();
	}

	public void gp_Sound_Stop()
	{
		transform.GetChild(0).GetComponent<AudioSource>().Stop();
	}

	/// <summary>
	/// After gp_Sound_Stop, Play starts the current clip from the beginning rather than where it
	/// stopped.
	/// </summary>
	public void gp_Sound_Resume()
	{
		transform.GetChild(0).GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Child 2 is shared by the button, bonus and coin sounds, so starting one cuts off whichever
	/// is playing there.
	/// </summary>
	public void buttonClickSound()
	{
		transform.GetChild(2).GetComponent<AudioSource>().clip = buttonClick;
		transform.GetChild(2).GetComponent<AudioSource>().Play();
	}

	public void levelFail_Or_CompleteSound(AudioClip clip)
	{
		transform.GetChild(3).GetComponent<AudioSource>().clip = clip;
		transform.GetChild(3).GetComponent<AudioSource>().Play();
	}

	public void Stop_levelFail_Or_CompleteSound()
	{
		transform.GetChild(3).GetComponent<AudioSource>().Stop();
	}

	public void BonusGivenSound()
	{
		transform.GetChild(2).GetComponent<AudioSource>().clip = bonusSound;
		transform.GetChild(2).GetComponent<AudioSource>().Play();
	}

	public void RainEffectSounds()
	{
		transform.GetChild(4).GetComponent<AudioSource>().clip = WindEffect;
		transform.GetChild(5).GetComponent<AudioSource>().clip = ThunderStorm;

		transform.GetChild(4).GetComponent<AudioSource>().Play();
		transform.GetChild(5).GetComponent<AudioSource>().Play();
	}


	public void StopRainEffectSounds()
	{
		transform.GetChild(4).GetComponent<AudioSource>().Stop();
		transform.GetChild(5).GetComponent<AudioSource>().Stop();
	}



	public void CoinsSound()
	{
		transform.GetChild(2).GetComponent<AudioSource>().clip = coinsSound;
		transform.GetChild(2).GetComponent<AudioSource>().Play();
	}


	public void PlayFX_Passed(AudioClip clip)
	{
		transform.GetChild(6).GetComponent<AudioSource>().clip = clip;
		transform.GetChild(6).GetComponent<AudioSource>().Play();
	}
}
