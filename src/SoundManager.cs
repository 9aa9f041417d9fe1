using UnityEngine;

/// <summary>
/// Singleton that plays the music and the sound effects. The music state is kept in PlayerPrefs and
/// the object survives scene loads, like GamePreferences.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager singleton { get; private set; }

	[Header ("Music")]
	public AudioClip menuBackgroundMusic;
	public AudioClip gameBackgroundMusic;

	[Header ("Sound effects")]
	public AudioClip buttonClickSound;
	public AudioClip shootSound;
	public AudioClip gameOverSound;
	public AudioClip gameWonSound;
	public AudioClip explosionSound;

	[Space (20)]
	public AudioSource musicSource;
	public AudioSource soundFXSource;

	[HideInInspector]
	public bool musicState;

	void Awake ()
	{
		if (singleton == null) {
			singleton = this;
			DontDestroyOnLoad (this.gameObject);
		} else {
			DestroyImmediate (this.gameObject);
			return;
		}

		// The music is on until the player turns it off.
		musicState = PlayerPrefs.GetInt (GameSettings.SOUND_STATE_PP, 1) == 1;
	}

	//loops the clip, but only while the music is on
	//==============================================
	public void PlayBackgroundMusic (AudioClip clip)
	{
		musicSource.clip = clip;
		musicSource.loop = true;

		if (musicState) {
			musicSource.Play ();
		}
	}

	public void PlaySoundFX (AudioClip clip)
	{
		soundFXSource.PlayOneShot (clip);
	}

	//saves the new music state, then stops or resumes the music
	//==========================================================
	public void UpdateMusicState (bool state)
	{
		musicState = state;
		PlayerPrefs.SetInt (GameSettings.SOUND_STATE_PP, state ? 1 : 0);
		PlayerPrefs.Save ();

		if (musicState) {
			musicSource.Play ();
		} else {
			musicSource.Stop ();
		}
	}
}
