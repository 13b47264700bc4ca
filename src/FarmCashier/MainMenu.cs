/*
 * Runs the main menu screen: music track choice, switching between the menu and the
 * level-selection panel, slide-out settings buttons, sound and music toggles, pop-up dialogues,
 * the exit dialogue, and banner and full-screen ad calls. Sound and music state live in
 * PlayerPrefs; Start reads them to set the icons and the toggle handlers flip them. Dialogues and
 * settings buttons move with LeanTween over 0.3 seconds, and the coroutine that hides buttons
 * waits the same 0.3 seconds so objects switch off only after reaching their end position.
 * Dialogues slide in to dialoguePositions[0] and slide out to dialoguePositions[1] before their
 * parent is switched off.
 */
namespace FarmCashier
{
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.SceneManagement;
    using UnityEngine.Events;

    public class MainMenu : MonoBehaviour
    {
        [Header("GameObjects")]
        public GameObject levelSelection;

        public GameObject settingsButtons;
        public GameObject exitDialogue;
        public GameObject[] buttonsPosition;
        public GameObject[] dialoguePositions;
        public GameObject shopDialogue;
        public CharacterAnimation characterAnimation;

        [Header("UI Stuff")]
        public Image sound;

        public Image music;
        public Sprite[] soundImages;
        public Sprite[] musicImages;

        /// <summary>
        /// Counts play presses on this instance only; it is not saved, so it starts again whenever
        /// the menu object is created.
        /// </summary>
        public int shopCounter;

        [Header("Other Variables")]
        public bool toggleSettings;

        private void Start()
        {
            // A saved flag of 1 opens level selection straight away instead of the menu, with a
            // random track from the level-selection list.
            if (PlayerPrefs.GetInt(GameConstants.shouldLevelScreenActive, 0) == 1)
            {
                SoundManager._instance.changeTrack(SoundManager._instance.LevelSelection[Random.Range(0, SoundManager._instance.LevelSelection.Length)]);
                levelSelection.SetActive(true);
                levelSelection.GetComponent<LevelManager>().playAnimationsOfLevel();
                transform.gameObject.SetActive(false);
            }
            else
            {
                SoundManager._instance.changeTrack(SoundManager._instance.MaimMenu[Random.Range(0, SoundManager._instance.MaimMenu.Length)]);
                levelSelection.SetActive(false);
                transform.gameObject.SetActive(true);

                StartCoroutine(playCharacterAnimation());

                ConsoliGSSUtills.logScreen("Banner shown");
                ConsoliGSSUtills.showBanner();
            }

            // Cleared after use, so the flag only affects the first Start after it was set.
            PlayerPrefs.SetInt(GameConstants.shouldLevelScreenActive, 0);

            // Unset keys default to 1, so sound and music start on; sprite index 0 is used for on
            // and 1 for off.
            if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
            {
                sound.sprite = soundImages[0];
            }
            else
            {
                sound.sprite = soundImages[1];
            }

            if (PlayerPrefs.GetInt(GameConstants.musicStatus, 1) == 1)
            {
                music.sprite = musicImages[0];
            }
            else
            {
                music.sprite = musicImages[1];
            }
        }

        private IEnumerator playCharacterAnimation()
        {
            // Gives the menu two seconds before the character starts moving.
            yield return new WaitForSeconds(2.0f);

            characterAnimation.moveBody();
        }

        public void clickOnPlayButton()
        {
            SoundManager._instance.buttonSound(1);
          
            ConsoliGSSUtills.logScreen("Play Button Pressed");
            levelSelection.SetActive(true);
            levelSelection.SetActive(true);
            transform.gameObject.SetActive(false);
            characterAnimation.stopAnimation();
            levelSelection.GetComponent<LevelManager>().playAnimationsOfLevel();

            SoundManager._instance.changeTrack(SoundManager._instance.LevelSelection[Random.Range(0, SoundManager._instance.LevelSelection.Length)]);
            // Every third play press opens the shop dialogue and the count starts again, so
            // presses 3, 6 and 9 show it.
            shopCounter++;
            if (shopCounter == 3)
            {
                clickOnAboutUsOrShop(shopDialogue);
                shopCounter = 0;
            }
        }

        public void clickOnSettingsButton()
        {
            SoundManager._instance.buttonSound(1);

            // toggleSettings records whether the buttons are out; a press while they are out takes
            // the moveButtonsBack path.
            if (!toggleSettings)
            {
                toggleSettings = true;
                SoundManager._instance.popUpSound(1);
                for (int i = 0; i < settingsButtons.transform.childCount; i++)
                {
                    settingsButtons.transform.GetChild(i).gameObject.SetActive(true);

                    // Child i flies to buttonsPosition[i], so buttonsPosition needs at least as
                    // many entries as settingsButtons has children.
                    LeanTween.move(settingsButtons.transform.GetChild(i).gameObject, buttonsPosition[i].transform.position, 0.3f);
                }
            }
            else
            {
                moveButtonsBack();
            }
        }

        /// <summary>
        /// Slides every settings child back to the parent's position and switches off the active
        /// ones once the 0.3 second tween ends. It also plays both sounds. The toggles, dialogue
        /// and more-apps handlers call it, so each of those presses closes the panel.
        /// </summary>
        private void moveButtonsBack()
        {
            SoundManager._instance.buttonSound(1);
            SoundManager._instance.popDownSound(1);

            toggleSettings = false;
            for (int i = 0; i < settingsButtons.transform.childCount; i++)
            {
                LeanTween.move(settingsButtons.transform.GetChild(i).gameObject, settingsButtons.transform.position, 0.3f);

                if (settingsButtons.transform.GetChild(i).gameObject.activeSelf)
                {
                    StartCoroutine(doOffObjects(settingsButtons.transform.GetChild(i).gameObject));
                }
            }
        }

        public void clickOnToggleSound()
        {
            // The saved flag and the icon flip together; only the music toggle also starts or
            // stops playback.
            if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
            {
                sound.sprite = soundImages[1];
                PlayerPrefs.SetInt(GameConstants.soundStatus, 0);
            }
            else
            {
                sound.sprite = soundImages[0];
                PlayerPrefs.SetInt(GameConstants.soundStatus, 1);
            }

            moveButtonsBack();
        }

        public void clickOnToggleMusic()
        {
            if (PlayerPrefs.GetInt(GameConstants.musicStatus, 1) == 1)
            {
                music.sprite = musicImages[1];
                PlayerPrefs.SetInt(GameConstants.musicStatus, 0);
                SoundManager._instance.stopMusic();
            }
            else
            {
                music.sprite = musicImages[0];
                PlayerPrefs.SetInt(GameConstants.musicStatus, 1);
                SoundManager._instance.playMusic();
            }

            moveButtonsBack();
        }

        public void clickOnAboutUsOrShop(GameObject dialogue)
        {
            ConsoliGSSUtills.hideBanner();
            SoundManager._instance.buttonSound(1);
            SoundManager._instance.popDownSound(1);

            // The parent is switched on before the slide-in starts, since the dialogue cannot be
            // seen while its parent is inactive.
            dialogue.transform.parent.gameObject.SetActive(true);

            LeanTween.move(dialogue, dialoguePositions[0].transform.position, 0.3f);

            moveButtonsBack();
        }

        public void clickOnCrossOfDialogues(GameObject dialogue)
        {
            // The banner returns only when the menu itself is showing; while level selection is
            // open the menu object is inactive and the banner stays hidden.
            if (transform.gameObject.activeSelf)
            {
                ConsoliGSSUtills.showBanner();
            }
            SoundManager._instance.buttonSound(1);
            SoundManager._instance.popUpSound(1);
            // The parent is switched off in the completion callback so the slide-out stays visible
            // to its end.
            LeanTween.move(dialogue, dialoguePositions[1].transform.position, 0.3f).setOnComplete(()=> {
                dialogue.transform.parent.gameObject.SetActive(false);
            });

        }

        public void clickOnLinkButtons(string link)
        {
            SoundManager._instance.buttonSound(1);
            Application.OpenURL(link);
        }

        private IEnumerator doOffObjects(GameObject button)
        {
            yield return new WaitForSeconds(0.3f);
            button.SetActive(false);
        }

        public void clickOnHomeButton()
        {
            SoundManager._instance.changeTrack(SoundManager._instance.MaimMenu[Random.Range(0, SoundManager._instance.MaimMenu.Length)]);
            SoundManager._instance.soundSource.Stop();
            SoundManager._instance.buttonSound(1);
            ConsoliGSSUtills.logScreen("Home Button pressed from level Selection");
            // Requests a full-screen ad with argument 1 on the way back to the menu; the Escape
            // handler passes 0.
            ConsoliGSSUtills.showAd(1);
            transform.gameObject.SetActive(true);
            characterAnimation.moveBody();
            levelSelection.SetActive(false);

            ConsoliGSSUtills.showBanner();
        }

        private void Update()
        {
            // GetKeyDown is true only on the frame Escape goes down, so holding it opens the
            // dialogue once.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                SoundManager._instance.buttonSound(1);
                ConsoliGSSUtills.logScreen("Exit Ad Shown");
                ConsoliGSSUtills.logScreen("Banner hide, exit dialogue shown");

                ConsoliGSSUtills.hideBanner();
                // The exit dialogue slides in like the other dialogues; clickOnPlayOn slides it
                // back out and restores the banner, and clickOnQuitButton ends the app.
                exitDialogue.transform.parent.gameObject.SetActive(true);
                LeanTween.move(exitDialogue, dialoguePositions[0].transform.position, 0.3f);
                ConsoliGSSUtills.showAd(0);
            }
        }

        public void clickOnMoreApp()
        {
            ConsoliGSSUtills.logScreen("Click On More App buttons");

            Application.OpenURL("https://play.google.com/store/apps/dev?id=1234567890123456789");
            moveButtonsBack();
        }

        public void clickOnPlayOn()
        {
            SoundManager._instance.buttonSound(1);
            LeanTween.move(exitDialogue, dialoguePositions[1].transform.position, 0.3f).setOnComplete(() =>
            {
                exitDialogue.transform.parent.gameObject.SetActive(false);
                ConsoliGSSUtills.logScreen("BAnner shown, exit dialogue hide");
                ConsoliGSSUtills.showBanner();
            });
        }

        public void clickOnQuitButton()
        {
            ConsoliGSSUtills.logScreen("Exit Game");
            SoundManager._instance.buttonSound(1);
            // Application.Quit has no effect inside the Unity editor.
            Application.Quit();
        }
    }
}
