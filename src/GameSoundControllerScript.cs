/*
 * Manages audio and persists across scene loads. Start adds an AudioListener and two AudioSources:
 * one for looping background music and one for button clicks, which is exposed statically. Music
 * on/off state is written to PlayerPrefs keys, and muting uses the global AudioListener volume.
 */
using UnityEngine;

[System.Serializable]
public class GameSoundControllerScript : MonoBehaviour
{
		public  AudioClip bgAudioClip;
		public  AudioClip gameplayBGAudioClip;
		public  AudioClip buttonClickAudioClip;
		private AudioSource bgMusicAudioSource;
		[System.NonSerialized]
		public static AudioSource buttonClickAudioSource;
		private bool Muted;

		public virtual void Start ()
		{
				DontDestroyOnLoad (this);
				gameObject.AddComponent (typeof(AudioListener));
				bgMusicAudioSource = gameObject.AddComponent<AudioSource> ();
				buttonClickAudioSource = gameObject.AddComponent<AudioSource> ();
				// GetInt returns 0 for an unset key, so on a first run menu music starts and the
				// state keys are set to 1.
				if (PlayerPrefs.GetInt ("ControlFromGamePlay") == 0) {
						PlayerPrefs.SetInt ("ControlFromGamePlay", 0);
						PlayerPrefs.SetInt ("MusicState", 1);
						PlayerPrefs.SetInt ("BgMusicState", 1);
						bgMusicAudioSource.clip = bgAudioClip;
						bgMusicAudioSource.loop = true;
						bgMusicAudioSource.volume = 0.4f;
						bgMusicAudioSource.Play ();
				}
				buttonClickAudioSource.clip = buttonClickAudioClip;
				buttonClickAudioSource.volume = 1;
				// A non-zero ButtonTextureFlag restarts the menu music even if it was already
				// started above.
				if (PlayerPrefs.GetInt ("ButtonTextureFlag") != 0) {
						SetMenuBgMusic ();
				}
		}

		public virtual void Update ()
		{
	
		}
		// Sound Controling Functions
		public virtual  void PlayButtonSound ()
		{
				buttonClickAudioSource.PlayOneShot (buttonClickAudioClip);
		}

		// Play Sound
		public virtual void SetMenuBgMusic ()
		{
				bgMusicAudioSource.Stop ();
				bgMusicAudioSource.loop = true;
				bgMusicAudioSource.volume = 0.4f;
				bgMusicAudioSource.clip = bgAudioClip;
				bgMusicAudioSource.Play ();
				PlayerPrefs.SetInt ("BgMusicState", 1);
		}

		public virtual void StopMusic ()
		{
				bgMusicAudioSource.Stop ();
				PlayerPrefs.SetInt ("BgMusicState", 0);
		}

		public virtual void SetGamePlayBgMusic ()
		{
				bgMusicAudioSource.Stop ();
				bgMusicAudioSource.clip = gameplayBGAudioClip;
				// Loop and volume stay as they were set earlier.
				bgMusicAudioSource.Play ();
				PlayerPrefs.SetInt ("BgMusicState", 1);
		}

		public virtual void MuteAllSounds ()
		{
				// AudioListener.volume is global, so this silences every source in the scene, not
				// just these two.
				AudioListener.volume = 0;
				PlayerPrefs.SetInt ("MusicState", 0);
				Muted = true;
		}

		public virtual void UnMuteAllSounds ()
		{
				AudioListener.volume = 1;
				PlayerPrefs.SetInt ("MusicState", 1);
				Muted = false;
		}
}
