/*
 * Draws one level button on the level-selection map from saved PlayerPrefs progress and, when the
 * button is pressed, stores that level's settings for play. playAnimations reads the unlock flag
 * and star count for levelNumber and picks one of three looks: locked, completed, or the furthest
 * level reached. The furthest level also asks the LevelManager to run its truck animation.
 * selectLevel writes the chosen level's customer settings and item unlocks to PlayerPrefs, then
 * hands control to the LevelManager's loading screen.
 */
namespace FarmCashier
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.Events;

    public class Level : MonoBehaviour
    {
        [Header("Managers")]
        public LevelManager levelManager;

        [Header("GameObjects")]
        public GameObject starParent;
        public GameObject text;

        [Header("Variables")]
        public int levelNumber;

        public int levelTime;
        public int stars;
        public int totalCustomers, targetCustomers, numberForGiveData, envoirmentEffect;
        public float valueOfScroll;
        public int timeOfcustomer;

        /// <summary>
        /// How many entries of indexesOfUnlockingItem selectLevel saves; the array must hold at
        /// least this many.
        /// </summary>
        public int numberOfItemsToUnlockByThisLevel;
        public int[] indexesOfUnlockingItem;

        [Header("UI Stuff")]
        public Sprite star;

        public Image[] starsImage;
        public Sprite completeLevelStone, unlockLevelStone;

        private void Start()
        {
        }

        public void playAnimations()
        {
            // Level 1's unlock flag is written on every call, so level 1 always counts as unlocked
            // by the check below.
            PlayerPrefs.SetInt(GameConstants.levelNumber + 1, 1);

            if (PlayerPrefs.GetInt(GameConstants.levelNumber + levelNumber, 0) == 1)
            {
                text.SetActive(true);
                // Stars come from a per-level key; the loop fills that many entries of starsImage,
                // so the count must not exceed its length.
                int starsObtained = PlayerPrefs.GetInt(GameConstants.levelStar + levelNumber, 0);
                starParent.SetActive(true);

                for (int i = 0; i < starsObtained; i++)
                {
                    starsImage[i].sprite = star;
                }

                // If the next level is still locked, this is the furthest level reached: it gets
                // the red text, the unlock stone and the truck animation scrolled to
                // valueOfScroll. Example: with levels 1 to 3 unlocked, level 3 takes this branch
                // and levels 1 and 2 take the blue completed branch.
                if (PlayerPrefs.GetInt(GameConstants.levelNumber + (levelNumber + 1), 0) != 1)
                {
                    transform.GetComponent<Animation>().Play();
                    text.GetComponent<Text>().color = Color.red;
                    transform.GetComponent<Image>().sprite = unlockLevelStone;
                    levelManager.runTruckAnimation(levelNumber, valueOfScroll);
                }
                else
                {
                    text.GetComponent<Text>().color = Color.blue;
                    transform.GetComponent<Image>().sprite = completeLevelStone;
                }

                // Only unlocked levels enable the button here; the locked branch leaves its
                // enabled state as it was.
                transform.GetComponent<Button>().enabled = true;
            }
            else
            {
                text.SetActive(false);
                text.GetComponent<Text>().color = Color.gray;
                starParent.SetActive(false);
            }
            text.GetComponent<Text>().text = levelNumber.ToString();
            // Removed first, so selectLevel is listened to once however often this runs.
            transform.GetComponent<Button>().onClick.RemoveListener(selectLevel);
            transform.GetComponent<Button>().onClick.AddListener(selectLevel);
        }

        public void selectLevel()
        {
            ConsoliGSSUtills.hideBanner();
            SoundManager._instance.buttonSound(1);
            // The bare levelNumber key holds a zero-based index (level 3 stores 2), while the
            // unlock flags use the same prefix with the level number appended.
            PlayerPrefs.SetInt(GameConstants.levelNumber, levelNumber - 1);
            PlayerPrefs.SetInt(GameConstants.selectedLevelTimeOfCustomer, timeOfcustomer);
            PlayerPrefs.SetInt(GameConstants.selectedLevelTargetCustomers, targetCustomers);
            PlayerPrefs.SetInt(GameConstants.selectedLevelTotalCustomers, totalCustomers);

            Debug.Log(timeOfcustomer + " " + totalCustomers + " " + targetCustomers);

            // Item unlocks are saved as a count plus one key per item, built by appending the
            // level number and then the index as text; for level 1, item 2 the suffix is "12".
            PlayerPrefs.SetInt(GameConstants.levelNumberItemUnlock + levelNumber, numberOfItemsToUnlockByThisLevel);
            for (int i = 0; i < numberOfItemsToUnlockByThisLevel; i++)
            {
                PlayerPrefs.SetInt(GameConstants.levelNumberItemUnlockIndex + levelNumber + i, indexesOfUnlockingItem[i]);
            }

            ConsoliGSSUtills.hideBanner();

            // Runs last so every setting above is already written when loading begins.
            levelManager.LoadingScreen();
        }
    }
}
