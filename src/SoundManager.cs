/*
 * Plays sound effects and music through several assigned AudioSources, picked by integer ids.
 * Effects go through the PlaySoundWithDelay coroutine, which sets the clip, loop flag and volume
 * on the chosen source and then plays it. The Start/Stop methods only record the sound and music
 * settings in PlayerPrefs under "SoundStatus" and "MusicStatus". PlaySound checks the sound
 * setting through Constant before it plays anything.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {

	// Ids for PlaySound; pauseResume and menuMusic have no case there.
	public enum Sounds { btnTap = 0, levelComplete = 1, levelFailed = 2, pauseResume = 3, menuMusic = 5 }
	
	public AudioClip DogAttack1Sound;
	public AudioClip DogAttack2Sound;
	public AudioClip levelSuccessSound;
	public AudioClip levelFailSound;
	public AudioClip PowerUps;
	public AudioClip buttonClickSound;
	public AudioClip footStepsSound;
	public AudioClip menuMusic;
	public AudioClip gamePlayMusic;
	public AudioClip sirenPlayMusic;
	
	public AudioSource SoundAudioSource;
	public AudioSource SoundAudioSourceAnimal;
	public AudioSource SoundAudioHit2; 
	public AudioSource SoundAudioDeath;
	public AudioSource MusicAudioSource;
	
	
	/// <summary>
	/// Plays footstep loops on a source the caller owns, so each walker can have its own steps. Id
	/// 0 plays at volume 0.65, id 1 at full volume, and 100 stops that source. Other ids do
	/// nothing. Unlike PlaySound, this method does not consult Constant.GetSoundStatus.
	/// </summary>
	public void PlaySoundWithAudioSource(AudioSource audioSource, int soundID)
	{
 		switch (soundID)
		{
			case 0: //=== Player foot steps
				StartCoroutine(PlaySoundWithDelay(audioSource, footStepsSound, 0f, true, .65f));
				break;
			case 1: //=== Zombie foot steps
				StartCoroutine(PlaySoundWithDelay(audioSource, footStepsSound, 0f, true, 1f)); 
				break;	
			case 100://=== stopping foot steps
				audioSource.Stop();
				break;
						
		}
	}
	
	public void PlaySound(int pSoundID)
	{
		// Returns without playing or stopping anything whenever Constant.GetSoundStatus() reports
		// true.
		if(Constant.GetSoundStatus() == true)
			return;
		
		// Ids 1 and 100 both loop levelSuccessSound. Ids 37 and 43 are accepted but do nothing,
		// and ids with no case are ignored.
		switch (pSoundID)
		{
			case 0:
				StartCoroutine(PlaySoundWithDelay( SoundAudioSource, buttonClickSound, 0f, false, .5f)); 
				break;
			case 1:
				StartCoroutine(PlaySoundWithDelay( SoundAudioSource, levelSuccessSound, 0f, true, 1f)); 
				break;
			case 2:
				StartCoroutine(PlaySoundWithDelay( SoundAudioSource, levelFailSound, 0f, true, 1f)); 
				break;
			case 4://=== Zombie attack1 sound
				StartCoroutine(PlaySoundWithDelay( SoundAudioHit2, DogAttack2Sound, 0f, false, .6f)); 
				break;
			case 11:
				SoundAudioSource.GetComponent<AudioSource>().Stop();
				break;
			case 37://=== stop Zombie Walk 
				break;
			case 38://=== stop Zombie dying 
				SoundAudioDeath.GetComponent<AudioSource>().Stop();
				break;
			case 43:
				break;
			case 44:
				// This is the only case with a delay: DogAttack1Sound starts one second later,
				// plays once, at full volume.
				StartCoroutine(PlaySoundWithDelay( SoundAudioSource, DogAttack1Sound, 1f, false, 1f));
				break;
			case 100:
				StartCoroutine(PlaySoundWithDelay( SoundAudioSource, levelSuccessSound, 0f, true, 1f));
				break;
		}
			
	}
	
	public void PlayMusic(int pMusicID)
	{
		// Id 0 selects menuMusic and id 1 selects gamePlayMusic. Each resets mute and volume
		// before playing, so a source that was muted or turned down starts audible again. Other
		// ids leave the music unchanged.
		switch (pMusicID)
		{
			case 0:
				MusicAudioSource.GetComponent<AudioSource>().mute = false;
				MusicAudioSource.GetComponent<AudioSource>().volume = 1f;
				MusicAudioSource.GetComponent<AudioSource>().clip = menuMusic; //=== main manu music
	 			MusicAudioSource.GetComponent<AudioSource>().Play();
				break;
			case 1:
				MusicAudioSource.GetComponent<AudioSource>().mute = false;
				MusicAudioSource.GetComponent<AudioSource>().volume = 1f;
				MusicAudioSource.GetComponent<AudioSource>().clip = gamePlayMusic; //=== game play music
	 			MusicAudioSource.GetComponent<AudioSource>().Play();
				break;
		}
		
	}
	
	/// <summary>
	/// Records the setting only; playback on MusicAudioSource is left as is.
	/// </summary>
	public void StopMusic()
	{
		PlayerPrefs.SetInt("MusicStatus", 1); //=== Music is Disabled
		PlayerPrefs.Save();
	}
	public void StopSound()
	{
		PlayerPrefs.SetInt("SoundStatus", 1); //=== sounds are Disabled
		PlayerPrefs.Save();
	}
	public void StartMusic()
	{
		// Resumes whatever clip MusicAudioSource currently holds before storing the enabled flag.
		MusicAudioSource.GetComponent<AudioSource>().Play();
		
		PlayerPrefs.SetInt("MusicStatus", 0); //=== Music is Enabled
		PlayerPrefs.Save();
	}
	public void StartSound()
	{
		PlayerPrefs.SetInt("SoundStatus", 0);	//=== sounds are Enabled
		PlayerPrefs.Save();
	}
	
	//=== Funtion to play sound with delay
    IEnumerator PlaySoundWithDelay(AudioSource Sound, AudioClip pSound, float pDelay, bool pLooped, float pVolume)
	{
 		// A delay of 0 still waits one frame before the clip is assigned. Because the coroutine
 		// runs on this component, a pending sound never plays if this object is deactivated first.
 		yield return new WaitForSeconds(pDelay);
	
        Sound.GetComponent<AudioSource>().clip = pSound;
        Sound.GetComponent<AudioSource>().loop = pLooped;
        Sound.GetComponent<AudioSource>().volume = pVolume;
        Sound.GetComponent<AudioSource>().Play();
   }    
	  
}
