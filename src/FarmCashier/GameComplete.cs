/*
 * Shows the end-of-level dialogs and handles their buttons. Winning saves the star count; losing
 * saves zero. Each opens its dialog, then animates the saved coin total and shows an interstitial
 * every second time. Replay, Home and Next restore time scale and reload scene 0, with a saved
 * flag telling that scene whether to open the level screen. A rewarded-video handler pays 20 coins
 * only when the video was requested from this dialog.
 */
namespace FarmCashier
{
    using System.Collections;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;

    public class GameComplete : MonoBehaviour
    {
        [Header("Managers")]
        public GameManager gameManager;

        [Header("GameObjects")]
        public GameObject levelCompleteDialogue;

        public GameObject levelFailDialogue;

        public GameObject[] blinkingStars;

        public GameObject WatchVedioButton;

        [Header("UI Stuff")]
        public Image[] starImages;

        public Text[] levelText;
        public Text[] totalCoinsText;
        public Text[] scoreText;
        public Text[] customersText;



        [Header("Particles")]
        public ParticleSystem starsParticles;

        void Start()
        {
            // OnDestroy removes this handler, so a reloaded scene does not pay the reward twice.
            ConsoliAds.onRewardedVideoAdCompletedEvent += giveRewardOnVideo;

        }
        private void OnDestroy()
        {
            ConsoliAds.onRewardedVideoAdCompletedEvent -= giveRewardOnVideo;

        }

        public void levelCompleted(int stars)
        {
            SoundManager._instance.stopMusic();
            SoundManager._instance.levelCompleteSound(1f);
            if (gameManager != null)
            {
                // Stars are stored per level under the key levelStar followed by the level number.
                PlayerPrefs.SetInt(GameConstants.levelStar + gameManager.levelNumber, stars);
            }

            customersText[0].text = gameManager.serveCustomers.ToString() + "/" + gameManager.totalCustomersOfLevel.ToString();
            levelCompleteDialogue.transform.parent.gameObject.SetActive(true);
            levelCompleteDialogue.SetActive(true);
            LeanTween.scale(levelCompleteDialogue, new Vector3(1f, 1f, 1f), 0.3f).setOnComplete(()=> {
                // stars must not exceed starImages.Length.
                for (int a = 0; a < stars; a++)
                {
                    starImages[a].enabled = true;
                    starImages[a].GetComponent<Animation>().Play();
                }
                StartCoroutine(countTotalCoins());
            });

            if (gameManager != null)
            {
                ConsoliGSSUtills.logScreen("Level " + gameManager.levelNumber + " Completed");
            }
            // This flag is written as 0 on a win and 1 on a loss.
            PlayerPrefs.SetInt("LevelFailedConsegtive", 0);
        }

        public void levelFailed()
        {
            customersText[1].text = gameManager.serveCustomers.ToString() + "/" + gameManager.totalCustomersOfLevel.ToString();
            SoundManager._instance.stopMusic();
            SoundManager._instance.levelFailSound(1f);
            if (gameManager != null)
            {
                PlayerPrefs.SetInt(GameConstants.levelStar + gameManager.levelNumber, 0);
            }
            levelFailDialogue.transform.parent.gameObject.SetActive(true);
            levelFailDialogue.SetActive(true);
            LeanTween.scale(levelFailDialogue, new Vector3(1f, 1f, 1f), 0.3f).setOnComplete(()=> {
                StartCoroutine(countTotalCoins());
                StartCoroutine(countTotalScore());
            });

            PlayerPrefs.SetInt("LevelFailedConsegtive", 1);

            if (gameManager != null)
            {
                ConsoliGSSUtills.logScreen("Level " + gameManager.levelNumber + " failed");
            }
        }


        /// <summary>
        /// Flashes random values below the saved total about every 0.05 s for about a second, then
        /// shows the real total. Random.Range with int bounds excludes the upper value, and with 0
        /// coins it returns 0.
        /// </summary>
        IEnumerator countTotalCoins()
        {
            int coins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
            float counter = 1f;
            while (true)
            {
                SoundManager._instance.coinsCountingSound(0.5f);
                int randomNumber = Random.Range(0, coins);
                totalCoinsText[0].text = randomNumber.ToString();
                totalCoinsText[1].text = randomNumber.ToString();
                counter -= 0.05f;
                if (counter <= 0f)
                {
                    break;
                }
                yield return new WaitForSeconds(0.05f);
            }
            // The interstitial check runs after every coin count, on wins and losses alike.
            callAd();
            totalCoinsText[0].text = coins.ToString();
            totalCoinsText[1].text = coins.ToString();
        }

        /// <summary>
        /// With a positive score, plays the counting sound for about a second. In every case it
        /// freezes the game 7 seconds later.
        /// </summary>
        IEnumerator countTotalScore()
        {
            int score = PlayerPrefs.GetInt(GameConstants.totalScore, 0);
            Debug.Log("Total Score" + score);
            float counter = 1f;
            if (score > 0)
            {
                while (true)
                {
                    SoundManager._instance.coinsCountingSound(0.3f);

                    int randomNumber = Random.Range(0, score);
                    counter -= 0.05f;
                    if (counter <= 0f)
                    {
                        break;
                    }
                    yield return new WaitForSeconds(0.05f);
                }
            }
            // WaitForSeconds uses scaled time, so the 7 s elapse before timeScale becomes 0.
            StartCoroutine(stopGame(7));
        }

        public bool callRatingDialogue()
        {
            int val = PlayerPrefs.GetInt(GameConstants.dialogueCounter, 0);
            // The rating dialogue appears every third call; after showing it the counter is stored
            // as 0, so the count starts again.
            if (val == 2)
            {
                gameManager.callRateDialogue();
                val = 0;
                PlayerPrefs.SetInt(GameConstants.dialogueCounter, val);
                return true;
            }
            else
            {
                val++;
                PlayerPrefs.SetInt(GameConstants.dialogueCounter, val);
                return false;
            }

        }

        IEnumerator stopGame(int wait)
        {
            yield return new WaitForSeconds(wait);
            Time.timeScale = 0;
        }

        public void callAd()
        {
            // Defaults to 1, so the first call stores 2 and the second shows the ad, stores 1
            // again, and the pattern repeats: one ad every second call.
            int counter = PlayerPrefs.GetInt("AdCounter", 1);
            if (counter == 2)
            {
                ConsoliGSSUtills.logScreen("GamePlay Ads Shown");
                ConsoliGSSUtills.showAd(2);

                counter = 0;
            }
            counter++;
            PlayerPrefs.SetInt("AdCounter", counter);
        }

        public void clickOnReplay()
        {
            SoundManager._instance.buttonSound(1f);
            commonThings("Replay Button Clicked From Game Complete");
            PlayerPrefs.SetInt(GameConstants.shouldLevelScreenActive, 1);
            Application.LoadLevel(0);
        }

        public void clickOnHome()
        {
            SoundManager._instance.buttonSound(1f);
            commonThings("Home Button Clicked From Game Complete");
            PlayerPrefs.SetInt(GameConstants.shouldLevelScreenActive, 0);
            ConsoliGSSUtills.showAd(1);
            Application.LoadLevel(0);
        }


        public void clickOnNext()
        {
            commonThings("Next Button Clicked From Game Complete");
            if (gameManager != null)
            {
                // Level 30 is the last level: from it no further level is unlocked.
                if (gameManager.levelNumber != 30)
                {
                    PlayerPrefs.SetInt(GameConstants.levelNumber + (gameManager.levelNumber + 1), 1);
                }
            }
            PlayerPrefs.SetInt(GameConstants.shouldLevelScreenActive, 1);
            Application.LoadLevel(0);
        }

        public void clickOnWatch()
        {
            // Tags the request so giveRewardOnVideo knows this dialog asked for the video.
            GameConstants.checkForWatchVideo = "GameComplete";
            ConsoliGSSUtills.logScreen("Rewarded Video Button Pressed from Game Complete Dialogue");
            SoundManager._instance.buttonSound(1f);
            ConsoliGSSUtills.showRewardedVideo();
        }

        public void calickOnSkipLevelWatchVedio()
        {
            ConsoliGSSUtills.logScreen("Level Skiped WatchVideo Button Clicked");
            SoundManager._instance.buttonSound(1f);
            // No tag is set, so giveRewardOnVideo in this class does not pay for this video.
            ConsoliGSSUtills.showRewardedVideo();
        }

        public void commonThings(string text)
        {
            // Undoes the freeze set by stopGame or the target screen before the scene changes.
            Time.timeScale = 1f;
            SoundManager._instance.buttonSound(1f);
            ConsoliGSSUtills.logScreen(text);

        }

        public void giveRewardOnVideo()
        {
            Debug.Log("In Game Complete giveRewardOnVideo");
            if (GameConstants.checkForWatchVideo == "GameComplete")
            {
                Debug.Log("In Game Complete Watch Video");
                // Cleared so a later video from another button pays nothing here.
                GameConstants.checkForWatchVideo = string.Empty;

                int coins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
                coins += 20;
                PlayerPrefs.SetInt(GameConstants.totalCoins, coins);
                totalCoinsText[0].text = coins.ToString();
                totalCoinsText[1].text = coins.ToString();
                SoundManager._instance.coinsCountingSound(1f);
                Debug.Log(coins + " are total coins");
            }

        }
    }
}
