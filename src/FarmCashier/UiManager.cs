/*
 * Holds the in-level HUD and the pre-level target screen. It forwards coin and customer counter
 * updates to the Coins and CustomerUI components. showTargetScreen fills in the level goals and
 * pauses time once the popup has opened. clickOnPlayButton resumes time, closes the popup and
 * calls GameManager.startGame, so play begins only after that button.
 */
namespace FarmCashier
{
    using UnityEngine;
    using UnityEngine.UI;

    public class UiManager : MonoBehaviour
    {

        [Header("Managers")]
        public GameManager gameManager;

        [Header("GameObjects")]
        public GameObject targetScreen;

        [Header("UI Stuff")]
        public Text levelTextNumber;
        public Text totalCustomerText;
        public Text targetCustomerText;
        public Text totalTimeText;

        public Coins coins;
        public CustomerUI customerUI;

        public void addCoins(int coinsForAdd)
        {
            coins.addCoins(coinsForAdd);
        }

        public void setTotalCustomers(int customers)
        {
            customerUI.setTotalcustomers(customers);
        }

        public void timeEndOfLevel()
        {

        }

        public void updateCustomerCounter()
        {
            customerUI.updateCustomer();
        }

        public void showTargetScreen()
        {
            levelTextNumber.text = gameManager.levelNumber.ToString();
            totalCustomerText.text = gameManager.totalCustomersOfLevel.ToString();
            targetCustomerText.text = gameManager.targetCustomers.ToString();
            // The time label is given the saved coin total.
            totalTimeText.text = PlayerPrefs.GetInt(GameConstants.totalCoins).ToString();
            SoundManager._instance.popDownSound(1f);
            targetScreen.transform.parent.gameObject.SetActive(true);
            targetScreen.SetActive(true);
            LeanTween.scale(targetScreen, Vector3.one, 0.3f).setOnComplete(()=> {
                // Pauses only after the opening tween has finished, so the popup is fully shown.
                Time.timeScale = 0;
            });
        }

        public void clickOnPlayButton()
        {
            // Time is resumed before the closing tween, so it and the start of the game run at
            // normal speed.
            Time.timeScale = 1;
            SoundManager._instance.buttonSound(1f);
            SoundManager._instance.popUpSound(1f);
            LeanTween.scale(targetScreen, new Vector3(0.3f, 0.3f, 0.3f), 0.3f).setOnComplete(()=> {
                targetScreen.transform.parent.gameObject.SetActive(false);
                targetScreen.SetActive(false);
                gameManager.startGame();
            });
           
        }

        public void clickOnHomeButton()
        {
            Time.timeScale = 1;
            ConsoliGSSUtills.logScreen("home Button Clicked");
            ConsoliGSSUtills.showAd(1);
            // Loads scene index 0 after resetting time scale, so the next scene does not start
            // paused.
            Application.LoadLevel(0);
        }
        public int totalCustomers()
        {
            return 0;
        }


    }
}
