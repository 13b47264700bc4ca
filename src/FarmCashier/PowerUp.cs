/*
 * Sells two paid power-ups for the current customer: a robot that refreshes the customer's wait
 * time and a candy that stops it. Each opener prices its power-up against the coin total saved in
 * PlayerPrefs. It records in powerUpNumber what the OK button should do (1 robot, 2 candy, 3 shop
 * when coins fall short) and pops in a dialogue that pauses the game once its scale tween ends.
 * After the first confirmation, a waiting customer gets the power-up at once. Charges go through
 * Coins.SubtractCoins, so the saved total and the coin label change together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FarmCashier
{
    public class PowerUp : MonoBehaviour
    {
        public static PowerUp _instance;
        public Customer customer;
        public int costOfRefreshTime;
        public int costOfCandy;
        public GameObject[] robotPositions;
        public Sprite[] candyImages;
        public ParticleSystem particles;
        public GameObject dialogue;
        public Text priceText;
        public Text totalText;
        /// <summary>
        /// Read by clickOnOK: 1 means robot, 2 candy, 3 open the shop; any other value only closes
        /// the dialogue.
        /// </summary>
        public int powerUpNumber;
        public GameObject shop;
        /// <summary>
        /// Set true only in refreshTime and never cleared in this class, so the robot's
        /// confirmation block runs at most once per instance.
        /// </summary>
        public bool isUsed;

        // Start is called before the first frame update
        void Start()
        {
            
        }

        private void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
            }
        }

        public void refreshTime() 
        {
            int totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
            totalText.text = "You Have <color=blue>" + totalCoins + "</color> coins";
            if (costOfRefreshTime <= totalCoins)
            {
                priceText.text = "You can refresh the time of customer with this power up by <color=blue>" + costOfRefreshTime + " </color> Coins. Do you Want use this?";
                // If the confirmation has already been shown once and a customer is waiting, the
                // robot is applied and charged here without the dialogue.
                if (PlayerPrefs.GetInt(GameConstants.isRobotDialogueShown, 0) == 1 && customer.isCustomerWaiting) 
                {
                    isUsed = true;
                    robotRefreshTime();
                }
                powerUpNumber = 1;
            }
            else 
            {
                priceText.text = "You don't have enough coins. Do you want to get more coins?";
                powerUpNumber = 3;
                // Too few coins: the dialogue offers the shop instead. The pause is set only when
                // the 0.3 s pop-in finishes.
                dialogue.transform.parent.gameObject.SetActive(true);
                dialogue.SetActive(true);
                LeanTween.scale(dialogue, new Vector3(1f,1f,1f), 0.3f).setOnComplete(stopGame);
            }

            // Also runs on the short-of-coins path while isUsed is still false, which sets the
            // stored flag and pops the same dialogue again.
            if (!isUsed) 
            {
                isUsed = true;
                PlayerPrefs.SetInt(GameConstants.isRobotDialogueShown, 1);
                dialogue.transform.parent.gameObject.SetActive(true);
                dialogue.SetActive(true);
                LeanTween.scale(dialogue, new Vector3(1f, 1f, 1f), 0.3f).setOnComplete(stopGame);
            }
            SoundManager._instance.buttonSound(1);
        }

        public void stopGame() 
        {
            Time.timeScale = 0f;
        }

        public void stopTime() 
        {
            int totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
            totalText.text = "You Have <color=blue>" + totalCoins + "</color> coins";
            if (costOfCandy <= totalCoins)
            {
                priceText.text = "You can stop the time of customer with this power up by " + costOfCandy + " Coins. Do you Want use this?";
                if (PlayerPrefs.GetInt(GameConstants.isCandyDialogueShown, 0) == 1 && customer.isCustomerWaiting) 
                {
                    candyStopTime();
                }
                powerUpNumber = 2;
            }
            else
            {
                priceText.text = "You don't have enough coins. Do you want to get more coins?";
                powerUpNumber = 3;
                dialogue.transform.parent.gameObject.SetActive(true);
                dialogue.SetActive(true);
                LeanTween.scale(dialogue, new Vector3(1f, 1f, 1f), 0.3f).setOnComplete(stopGame);
            }
                // Candy asks for confirmation only the first time; after that it is applied at
                // once.
                if (PlayerPrefs.GetInt(GameConstants.isCandyDialogueShown, 0) == 0)
                {
                    // Set even when the coin check above failed, so a first press with too few
                    // coins also uses up the one-time confirmation.
                    PlayerPrefs.SetInt(GameConstants.isCandyDialogueShown, 1);
                    dialogue.transform.parent.gameObject.SetActive(true);
                    dialogue.SetActive(true);
                    LeanTween.scale(dialogue, new Vector3(1f, 1f, 1f), 0.3f).setOnComplete(stopGame);
                }
            SoundManager._instance.buttonSound(1);
        }

        public void clickOnOK() 
        {
            SoundManager._instance.buttonSound(1);
            // Resumes play before any branch, including the shop path, which pauses again after
            // its pop-in; a pop-in still running is cancelled so its pause cannot land later.
            Time.timeScale = 1;
            LeanTween.cancel(dialogue);
            if (powerUpNumber == 1)
            {
                int totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
                // Coins and waiting state are read again at confirmation, so nothing is charged if
                // the customer stopped waiting or the total dropped in the meantime.
                if (costOfRefreshTime <= totalCoins && customer.isCustomerWaiting)
                {
                    robotRefreshTime();
                }
                runGame();
            }
            else if(powerUpNumber == 2)
            {
                int totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
                if (costOfCandy <= totalCoins && customer.isCustomerWaiting)
                {
                    candyStopTime();
                }
                runGame();
            }else if (powerUpNumber == 3)
            {
                shop.transform.parent.gameObject.SetActive(true);
                // The dialogue shrinks first; the shop pops in after it, and the game pauses again
                // once the shop's tween ends.
                LeanTween.scale(dialogue, new Vector3(0.3f, 0.3f, 0.3f), 0.3f).setOnComplete(() => 
                {
                    dialogue.SetActive(false);
                    shop.SetActive(true);
                    LeanTween.scale(shop, new Vector3(1f, 1f, 1f), 0.3f).setOnComplete(stopGame);
                });
            }
            else 
            {
                runGame();
            }
        }

        public void clickOnNotOk()
        {
            Time.timeScale = 1;
            LeanTween.cancel(dialogue);
            // runGame starts its own 0.3 s shrink after this one, so the dialogue is hidden about
            // 0.6 s after the press.
            LeanTween.scale(dialogue, new Vector3(0.3f, 0.3f, 0.3f), 0.3f).setOnComplete(runGame);
        }

        public void runGame() 
        {
            // Shrinks to 0.3 and then deactivates the dialogue and its parent; the next pop-in
            // grows it from that size back to 1.
            LeanTween.scale(dialogue, new Vector3(0.3f, 0.3f, 0.3f), 0.3f).setOnComplete(()=> 
            {
                dialogue.transform.parent.gameObject.SetActive(false);
                dialogue.SetActive(false);
            });
        }

        public void robotRefreshTime() 
        {
            GetComponent<Animation>().Play();
            Coins._instance.SubtractCoins(costOfRefreshTime);
            SoundManager._instance.timeRefreshSound(1);
            // The particle effect is moved onto the customer before it is enabled, so it plays at
            // that customer.
            particles.transform.position = customer.transform.position;
            particles.gameObject.SetActive(true);
            customer.refreshTime();
        }

        public void candyStopTime() 
        {
            Animation animation = transform.GetChild(1).GetComponent<Animation>();
            animation.Play();
            Coins._instance.SubtractCoins(costOfCandy);
            SoundManager._instance.timeStopSound(1);
            customer.stopTime();
            StartCoroutine(changeImageOfCandy());
        }

        IEnumerator changeImageOfCandy() 
        {
            // The counter reaches zero on the 30th pass and breaks before waiting, so the routine
            // makes 29 waits of 0.08 s, about 2.3 s. Random.Range with ints excludes the upper
            // bound, so each pick falls between 0 and Length - 1.
            int time = 30;
            while (true)
            {
                int randomImages = Random.Range(0, candyImages.Length);
                time--;
                if (time == 0)
                {
                    break;
                }
                yield return new WaitForSeconds(0.08f);
            }
        }


        public void clickOnCrossButtonOfShop()
        {
            // Resumes time at once; the shop and its parent are hidden when the 0.3 s tween on the
            // dialogue finishes.
            Time.timeScale = 1f;
            SoundManager._instance.buttonSound(1);
            LeanTween.scale(dialogue, new Vector3(0.3f, 0.3f, 0.3f), 0.3f).setOnComplete(() =>
            {
                shop.transform.parent.gameObject.SetActive(false);
                shop.SetActive(false);
            });

        }
        // Update is called once per frame
        void Update()
        {
            
        }
    }
}
