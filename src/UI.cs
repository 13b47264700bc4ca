/*
 * Manages the pause dialogue: it opens the dialogue, freezes and restores time, and handles replay
 * and home. It also toggles sound and music, keeping the PlayerPrefs flags and the toggle sprites
 * in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI : MonoBehaviour
{
		/// <summary>
		/// This holds the first UI that wakes; later ones leave it unchanged.
		/// </summary>
		public static UI _instance;
		public GameObject pauseDailogue;
		/// <summary>
		/// Index 0 is the music image and index 1 the sound image.
		/// </summary>
		public Image[] soundAndMusicImages;
		/// <summary>
		/// Music uses sprites 0 for on and 1 for off; sound uses 2 for on and 3 for off.
		/// </summary>
		public Sprite[] soundAndMusicSprites;

		void Start ()
		{
				// An unset flag defaults to 1, so music and sound start as on.
				if (PlayerPrefs.GetInt (GameConstants.musicStatus, 1) == 1) {
						soundAndMusicImages [0].sprite = soundAndMusicSprites [0];
				} else {
						soundAndMusicImages [0].sprite = soundAndMusicSprites [1];
				}

				if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
						soundAndMusicImages [1].sprite = soundAndMusicSprites [2];
				} else {
						soundAndMusicImages [1].sprite = soundAndMusicSprites [3];
				}
		}

		void Awake ()
		{
	if (_instance == null) {
				_instance = this;}
		}

		public void clickOnPauseButton ()
		{
				SoundManager._instance.buttonSound (1f);
				ConsoliGSSUtills.logScreen ("Pause Button Clicked From Pause Dialogue");
				ConsoliGSSUtills.showAd (3);
				// The parent is activated first, since a child cannot show under an inactive
				// parent.
				pauseDailogue.transform.parent.gameObject.SetActive (true);

				pauseDailogue.SetActive (true);
				// Time is frozen only when the pop-in ends, so the scale animation can play.
				LeanTween.scale (pauseDailogue, new Vector3 (1f, 1f, 1f), 0.3f).setOnComplete (stopGame);
				SoundManager._instance.popUpSound (1f);
		}

		public void stopGame ()
		{
				Time.timeScale = 0f;
		}



		public void clickOnResumeButtonOnPause ()
		{
				// Time is restored before doOfDialogue so the game runs again while the dialogue
				// shrinks.
				Time.timeScale = 1;
				SoundManager._instance.buttonSound (1f);
				SoundManager._instance.popDownSound (1f);
				doOfDialogue ();
	
		}

		public void clickOnReplayLevel ()
		{
				Time.timeScale = 1;
				ConsoliGSSUtills.logScreen ("Replay Button Clicked From Pause Dialogue");

				SoundManager._instance.buttonSound (1f);
				SoundManager._instance.popDownSound (1f);
				// This reloads the scene at build index 1.
				Application.LoadLevel (1);
		}

		public void clickOnHomeButton ()
		{
				Time.timeScale = 1;
				SoundManager._instance.buttonSound (1f);
				// The flag is set to 0 before loading scene 0.
				PlayerPrefs.SetInt (GameConstants.shouldLevelScreenActive, 0);
				ConsoliGSSUtills.logScreen ("Home Button Clicked From Pause Dialogue");
				ConsoliGSSUtills.showAd (1);
				SoundManager._instance.buttonSound (1f);
				Application.LoadLevel (0);
		}

		public void clickOnSoundToogleButton ()
		{
				Time.timeScale = 1;
				// This flips the stored flag and swaps the sprite together, so the icon matches
				// the saved state.
				if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
						PlayerPrefs.SetInt (GameConstants.soundStatus, 0);
						soundAndMusicImages [1].sprite = soundAndMusicSprites [3];

				} else {
						PlayerPrefs.SetInt (GameConstants.soundStatus, 1);
						soundAndMusicImages [1].sprite = soundAndMusicSprites [2];
				}
				SoundManager._instance.buttonSound (1f);
				SoundManager._instance.popDownSound (1f);
				doOfDialogue ();
		}

		public void clickOnMusicToogleButton ()
		{
				Time.timeScale = 1;
				if (PlayerPrefs.GetInt (GameConstants.musicStatus, 1) == 1) {
						PlayerPrefs.SetInt (GameConstants.musicStatus, 0);
						soundAndMusicImages [0].sprite = soundAndMusicSprites [1];
						// Unlike the sound toggle, this also stops or starts the music right away.
						SoundManager._instance.stopMusic ();
				} else {
						soundAndMusicImages [0].sprite = soundAndMusicSprites [0];

						PlayerPrefs.SetInt (GameConstants.musicStatus, 1);
						SoundManager._instance.playMusic ();
				}
				SoundManager._instance.buttonSound (1f);
				SoundManager._instance.popDownSound (1f);
				doOfDialogue ();
		}

		void doOfDialogue ()
		{
				// A pop-in still running is cancelled, so its pause cannot land after the close.
				LeanTween.cancel (pauseDailogue);
				// Once it has shrunk, the dialogue is hidden and then its parent.
				LeanTween.scale (pauseDailogue, new Vector3 (0.5f, 0.5f, 0.5f), 0.3f).setOnComplete (() => {
						pauseDailogue.SetActive (false);
						pauseDailogue.transform.parent.gameObject.SetActive (false);
			
				});
		}

		// Update is called once per frame
		void Update ()
		{
	
		}
}
