using System.Collections;
using UnityEngine;

/// <summary>
/// Music, sound effects and the rabbit's hopping loop. Sounds play only while allSounds and sounds
/// are on, music only while allSounds and music are on.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public GameFlowManager GFM;
	public AudioSource musicSource;
	public AudioSource soundsSource;
	public AudioSource bunnySource;
	/// <summary>
	/// 0 button, 1 tile creation, 2 carrot eaten, 3 tile swipe, 4 fall into water, 5 hit a tile,
	/// 6 hopping, 7 fast hopping, 9 to 12 level end with 0 to 3 carrots.
	/// </summary>
	public AudioClip[] clips;

	bool SoundsOn()
	{
		return GFM.allSounds && GFM.sounds;
	}

	public IEnumerator InitializeSoundsAndMusic()
	{
		StartOrStopSounds(SoundsOn());
		StartOrStopMusic(GFM.allSounds && GFM.music);
		yield return null;
	}

	public void PlayButtonSound()
	{
		PlayAudioClip(0);
	}

	public void PlayTileCreationSound()
	{
		PlayAudioClip(1);
	}

	public void PlayTileSwipeSound()
	{
		PlayAudioClip(3);
	}

	public void PlayFailSound(bool waterOrTile)
	{
		PlayAudioClip(waterOrTile ? 5 : 4);
	}

	public void PlayAudioClip(int i)
	{
		if (SoundsOn())
		{
			soundsSource.PlayOneShot(clips[i]);
		}
	}

	public void PlayBunnySound(bool fast)
	{
		bunnySource.clip = clips[fast ? 7 : 6];
		bunnySource.loop = true;
		if (SoundsOn())
		{
			bunnySource.Play();
		}
	}

	public void StopBunnySound()
	{
		bunnySource.Stop();
	}

	public void StartOrStopMusic(bool on)
	{
		if (on)
		{
			musicSource.Play();
		}
		else
		{
			musicSource.Stop();
		}
	}

	public void StartOrStopSounds(bool on)
	{
		soundsSource.mute = !on;
		bunnySource.mute = !on;
	}
}
