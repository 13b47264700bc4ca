using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FarmCashier
{
    /// <summary>
    /// Drives one level: reads its settings from PlayerPrefs at start, feeds customers one at a
    /// time, and grades the level once every customer has left.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        [Header("Manager")]
        //The object of ItemManager.
        public ItemManager itemManager;
        //The object of TableCounter.
        public TableCounter tableCounter;
        //The object of Calculator.
        public GameObject calculator;
        //The object of Customer.
        public Customer customer;
        //The object of UIManager.
        public UiManager uiManager;
        //The object of GameComplete.
        public GameComplete gameComplete;
        //The object of UnlockingItemManager.
        public UnlockingItemManager unlockItemManager;

        [Header("GameObjects")]
        //The all prefabs of items which items are sent from by customer.
        public GameObject[] orderItems;
        //The object of RateDialogue.
        public GameObject rateDialogue;
        //The object of purse which is in CredtCardMachine.
        public GameObject purse;
        //The object of Scanner.
        public GameObject scanner;
        //The object of Credit Card Machine.
        public GameObject creditCardMachine;
        //The object of toturial evniormenet item.
        public GameObject toturialObject;

        [Header("Other Variables")]
        //The number of customers which are served in level.
        public int serveCustomers;
        //The toatal number of customers which are served in level
        public int totalCustomersOfLevel;
        //The number of customer which are sent from game manager to counter.
        public int customerCounter;
        //The target number of customers of the level.
        public int targetCustomers;
        //The current level number which is currently running.
        public int levelNumber;
        //The while is sending items in orderSendtoTableCounter.
        public int numberForLoadOrder;
        //The maximum number of items which can be sent by customer who need to payment.
        public int itemsMaximumCanOrder;
        //The random number from 1 to number of items of item customer order by items sent.
        public int randomNumber;
        //The total earned coins of level.
        public int earnedCoins;
        //The time of which every customer time.
        public int timeOfCustomer;
        public string tutorialTextString;
        //The all items index of unlocks in level.
        public int[] unlockItemIdexNumbers;
        //The length of unlock items in this level/
        public int unlockItemNumberLength;
        //The arraya of ins which have items index.
        public int[] indexesOfITems;
        //The animation of ad button on top right of screen.
        public Animation adButton;

        [Header("List Stuff")]
        //The list of items which are send to counter by customer need to payment.
        public List<GameObject> orderSendToCounter = new List<GameObject>();

        //The Start function called in first run of game.
        private void Start()
        {
            //This is called when gameplay scene is started.
            levelNumber = PlayerPrefs.GetInt(GameConstants.levelNumber, 0) + 1;
            //Found the total value of customers which are serve in level.
            totalCustomersOfLevel = PlayerPrefs.GetInt(GameConstants.selectedLevelTotalCustomers, 0);
            //found the target customers in play function ble to complete level.
            targetCustomers = PlayerPrefs.GetInt(GameConstants.selectedLevelTargetCustomers, 0);
            //found the time of cutomers which are granted by time of level.
            timeOfCustomer = PlayerPrefs.GetInt(GameConstants.selectedLevelTimeOfCustomer, 0);
            // The customer's time must be set before any customer is sent, since startGame sends
            // the first one.
            customer.time = timeOfCustomer;
            // Picks a random gameplay track; the GamePlay array must not be empty or the index is
            // out of range.
            SoundManager._instance.changeTrack(SoundManager._instance.GamePlay[UnityEngine.Random.Range(0, SoundManager._instance.GamePlay.Length)]);
            //set the total size of customers in UI.
            uiManager.setTotalCustomers(totalCustomersOfLevel);
            //The function which are call in UI to show target on top left side of screen.
            uiManager.showTargetScreen();
            //if condition means that if unlock all item bool is 1 so unlock all item functions are called from this.
            if (PlayerPrefs.GetInt(GameConstants.isunlockAll, 0) == 1)
            {
                // These flags are written before the machines below read them in Start, so their
                // unlock calls see the new values.
                PlayerPrefs.SetInt(GameConstants.unlockCrediteCardMachine, 1);
                PlayerPrefs.SetInt(GameConstants.unlockScannerMachine, 1);
                unlockItemManager.unlockAllThings();
            }
            else
            {
                //The number of items available in this level.
                unlockItemNumberLength = PlayerPrefs.GetInt(GameConstants.levelNumberItemUnlock + levelNumber, 0);
                // With a count of 3 on level 2, the keys read are the index prefix followed by
                // "20", "21" and "22".
                unlockItemIdexNumbers = new int[unlockItemNumberLength];
                //this for loop for find out the items index which are available in this level.
                for (int i = 0; i < unlockItemNumberLength; i++)
                { unlockItemIdexNumbers[i] = PlayerPrefs.GetInt(GameConstants.levelNumberItemUnlockIndex + levelNumber + i, 0); }
                //call unlock item manager function to show unlcok items on top panle with lock.
                unlockItemManager.thingAvailableOfLevel(unlockItemIdexNumbers);
            }
            //call the unlock item function to show item which are already unlocked in top panel with no lock.
            unlockItemManager.unlockItemsWhichAreUnlocked();
            //unlock the credit card machine.
            creditCardMachine.GetComponent<UnlockMachines>().unlockCreditCardMachine();
            //unlock the scanner machine.
            scanner.GetComponent<UnlockMachines>().unlockScannerMachine();
        }

        //The function is called when all items are unlocked.
        public void unlockAll()
        {
            //set the value in shared preferences of level selection scene for unlock all.
            PlayerPrefs.SetInt(GameConstants.unlockCrediteCardMachine, 1);
            // Machine flags go to PlayerPrefs first because the UnlockMachines calls below are
            // made after them on the same frames.
            PlayerPrefs.SetInt(GameConstants.unlockScannerMachine, 1);
            //call unlock item manager function to unlock all items which level have.
            unlockItemManager.unlockAllThings();
            //Unlcok the credit card machine.
            creditCardMachine.GetComponent<UnlockMachines>().unlockCreditCardMachine();
            //unlcok the scanner machine.
            scanner.GetComponent<UnlockMachines>().unlockScannerMachine();
        }

        //This functiona is called on main menu play game button press.
        public void startGame()
        {
            //unlock the availableThing in level on ui side for disable the lock from items.
            unlockItemManager.thingAvailableOfLevel(indexesOfITems);
            //call uiManager function to show customer count on top left side.
            uiManager.updateCustomerCounter();
            //This if condition means that the level is first level and this is first run it is not a reload game because this is only show once.
            if (levelNumber == 1 && PlayerPrefs.GetInt("isFirstTotRun", 0) == 0)
            {
                //save one value in the save loacal file
                PlayerPrefs.SetInt("isFirstTotRun", 1);
                //this function typesout a sting on dialogue character and hands will move from a place to place.
                Tutorial.instance.typeWordOnDialogueOfCharacter(tutorialTextString);
                // The tutorial customer brings only the tutorial object, which the item tutorial
                // later points the hand at.
                orderSendToCounter.Clear();
                orderSendToCounter.Add(toturialObject);
                tableCounter.sendItems(orderSendToCounter);
                //send a customer on there.
                customer.customerCallToShop(orderSendToCounter);
            }
            //This else of if condition means that is not the first run of level.
            else
            {
                //prepare order of customer.
                prePareOrder();
                //call customer to shop which will call by game manager for send customer on counter.
                customer.customerCallToShop(orderSendToCounter);
            }
            //start corotine for show animation after some random wait time on ad button.
            StartCoroutine(playAnimationOfAdButton());
        }

        //The function which are called for preparin order of customer.
        public void prePareOrder()
        {
            Debug.Log("Order preparein");
            //found the all items which are random generated of customers.
            orderItems = itemManager.returnItemForActiveInLevel();
            //clear the list which is really send by customers.
            orderSendToCounter.Clear();
            for (int i = 0; i < orderItems.Length; i++)
            {
                orderSendToCounter.Add(orderItems[i]);
                Debug.Log("Yes adding" + orderSendToCounter.Count);
            }
            // Items go to the counter before the customer is called, because the customer is
            // handed this same list.
            tableCounter.sendItems(orderSendToCounter);
        }

        //this function is called for only find is table free or not.
        public bool isTableCounterFree()
        {
            return tableCounter.isTableFree();
        }

        //this call the function of counter for place item on counter for seeing on the cashier.
        public void sendItemOnCounter(GameObject itemSendOnCounter)
        {
            tableCounter.placeItemOnCounter(itemSendOnCounter);
        }

        //The calculator machine is active through this function.
        public void activeCalculator(GameObject itemForCalculator)
        {
            // The object must be active before it is tweened; disableCalculator shrinks it to half
            // size, and this scales it back to full.
            calculator.SetActive(true);
            SoundManager._instance.popDownSound(1);
            LeanTween.scale(calculator, new Vector3(1, 1, 1), 0.3f);
            calculator.GetComponent<SMPOSMachine>().assignItemToCalculator(itemForCalculator);
        }

        //This functions is called when item is sent in basket and this call the functions of tableCounter and customer for do something.
        public void itemWentInToBaaket(GameObject itemSentInBasket)
        {
            tableCounter.itemWentInToBaaket(itemSentInBasket);
            customer.tapOnItem(itemSentInBasket);
        }

        //The function of game manager for set totalprice tag on calculator.
        public void setTotalPriceInCalculator(int totalPriceOfItems)
        {
            calculator.GetComponent<SMPOSMachine>().totalPriceOfItem = totalPriceOfItems;
        }

        /// <summary>
        /// The basket is emptied and handed over before the customer is told payment is done, then
        /// the calculator is closed.
        /// </summary>
        public void paymentDoneOfCustomer()
        {
            //empty the parent of all items child.
            itemManager.doEmptyParent();
            //give basket in customer hands who will go to customers class.
            tableCounter.giveBasketInPersonHand();
            customer.paymentDone();
            disableCalculator();
        }

        //This functions will call when customer time is up for managing all thing of next customer.
        public void customerTimeOutSendNext()
        {
            // Timed-out customers raise the customer count but not serveCustomers, so they count
            // against the stars.
            commonThingsOnCustomerSend();
            //this function calls after 1 second for callong the gamecomplete.
            StartCoroutine(commonThingsOnGameComplete(1));
        }

        //This function calls by customer when customer leaves after served.
        public void customerSevedSendNextCustomer()
        {
            // The served count is raised before the next customer is sent so grading sees it.
            serveCustomers++;
            commonThingsOnCustomerSend();
            //call after 1 second of reset game complete.
            StartCoroutine(commonThingsOnGameComplete(1));
        }

        //This function calls when new customer comes by any cause like customers servedcustomers timeoutcustomers.
        public void commonThingsOnCustomerSend()
        {
            //increment the customer counter.
            customerCounter++;
            // No new customer is sent once the count reaches the level total; the game-complete
            // check then ends the level.
            if (customerCounter < totalCustomersOfLevel)
            {
                //update the uiManager customer tootal
                uiManager.updateCustomerCounter();
                //prepare the order of customer whick will be sent to counter.
                prePareOrder();
                // The customer receives the list just filled by prePareOrder, so the two must stay
                // in this order.
                customer.customerCallToShop(orderSendToCounter);
            }
        }

        //This functions is called for call the common things when target achieved.
        IEnumerator commonThingsOnGameComplete(int time)
        {
            //wait for 1 second.
            yield return new WaitForSeconds(time);
            //check if game is finish or not.
            if (totalCustomersOfLevel <= customerCounter)
            {
                Debug.Log("Yes");
                //means call the rating dialogue and pause the game.
                bool value = gameComplete.callRatingDialogue();
                //if rating didalogue is not called.
                if (!value)
                {
                    //this function are called for reset the game which will call gameCompleteManager.
                    commonThingsOnGameComplete();
                }
            }
        }

        //The thigs call for end of gameplay.
        public void commonThingsOnGameComplete()
        {
            // Stars: under target gives 0; exactly the target gives 1 unless the level has one
            // customer; above target but not all gives 2; all customers served gives 3. With 10
            // customers and a target of 6: 6 served gives 1, 8 gives 2, 10 gives 3.
            int starCount = 0;
            //the 0 star of level complete.
            if (serveCustomers < targetCustomers)
            {
                starCount = 0;
            }
            //the one star across the level complete.
            else if (serveCustomers == targetCustomers && totalCustomersOfLevel != 1)
            {
                starCount = 1;
            }
            //the two star across the level complete.
            else if (serveCustomers >= targetCustomers && serveCustomers != totalCustomersOfLevel)
            {
                starCount = 2;
            }
            //the three star across the level complete.
            else if (serveCustomers >= targetCustomers && serveCustomers == totalCustomersOfLevel)
            {
                starCount = 3;
            }
            //if the target is achived in the level.
            if (serveCustomers >= targetCustomers)
            {
                //calling the level complete function.
                gameComplete.levelCompleted(starCount);
            }
            //if the target is not achieved in the level.
            else
            {
                //the level is failed function.
                gameComplete.levelFailed();
            }
        }

        //The this function is called for give reward and update ui of level complete of rewardad.
        public void giveRewardAndUpdateUI(float reward)
        {
            Debug.Log("Request Send");
            // The reward is cut to a whole number, so 12.9 adds 12 coins.
            uiManager.addCoins((int)reward);
        }

        //This functions will call the rating dialogue which is before the level complete.
        public void callRateDialogue()
        {
            // The dialogue appears until the player presses like or don't like, which set this
            // flag; "not now" leaves it unset, so it appears again next level.
            if (PlayerPrefs.GetInt("callRateDialogue",0)==0)
            {
                rateDialogue.transform.parent.gameObject.SetActive(true);
                rateDialogue.SetActive(true);
                LeanTween.scale(rateDialogue, Vector3.one, 0.3f).setOnComplete(
               () =>
               {
                   // Time is frozen only after the open tween ends; commonThingsOnRateDialogue
                   // sets it back to 1 before closing.
                   Time.timeScale = 0f;
               });
            }
            else
            {
                commonThingsOnGameComplete();
            }
        }

        //This functions is called on like button click.
        public void clickOnLikeButton()
        {
            PlayerPrefs.SetInt("callRateDialogue", 1);
            commonThingsOnRateDialogue("Like Button Pressed from Rate Dialogue");
            Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
        }

        //This function is called on dont like button click.
        public void clickOnDontLikeButton()
        {
            PlayerPrefs.SetInt("callRateDialogue", 1);
            commonThingsOnRateDialogue("Don't Like Button Pressed from Rate Dialogue");
            ConsoliGSSUtills.sendFeedbackEmail();
        }

        //This functions is called on not now button click.
        public void clickOnNotNow()
        {
            commonThingsOnRateDialogue("Not Now Button Pressed from Rate Dialogue");
        }

        //The function call common things of button.
        public void commonThingsOnRateDialogue(string text)
        {
            // Time must be running again before the close tween starts, or the tween would never
            // complete under a frozen time scale and the level would never be graded.
            Time.timeScale = 1f;
            ConsoliGSSUtills.logScreen(text);
            SoundManager._instance.buttonSound(1);
            LeanTween.scale(rateDialogue, new Vector3(0.5f, 0.5f, 0.5f), 0.3f).setOnComplete(
                () =>
                {
                    rateDialogue.SetActive(false);
                    // Grading happens only after the dialogue is hidden, so the results screen
                    // never appears under it.
                    commonThingsOnGameComplete();
                });
        }

        //This functions is called when customer is gone for do opration according to that.
        public void customerTimeOverManageThings()
        {
            // Clears the calculator, basket and counter when a customer leaves unserved.
            disableCalculator();
            itemManager.doEmptyParent();
            tableCounter.timesUpDoHidBasket();
            calculator.GetComponent<SMPOSMachine>().resetMachineOfCustomerServed();
            // The cash and card cleanup runs only when payment had started, shown by the purse
            // being active.
            if (purse.activeSelf)
            {
                // Cash the customer handed over is dropped before the payment state is recomputed.
                CurrencyManager._instance.cashGivenByCustomer.Clear();
                CurrencyManager._instance.managerPayemnt();
                if (CurrencyManager._instance.purse.activeSelf)
                {
                    LeanTween.scale(CurrencyManager._instance.purse, new Vector3(0.2f, 0.2f, 0.2f), 0.5f);
                    LeanTween.move(CurrencyManager._instance.purse, CurrencyManager._instance.pursePositions[1].transform.position, 0.5f).setOnComplete(
                        () =>
                        {
                            // Both the purse and the first child of the currency manager are
                            // hidden only after the purse has moved off, so the move can be seen.
                            CurrencyManager._instance.transform.GetChild(0).gameObject.SetActive(false);
                            CurrencyManager._instance.purse.SetActive(false);
                        });
                }
                if (CurrencyManager._instance.transform.GetChild(0).gameObject.activeSelf)
                {
                    LeanTween.scale(CurrencyManager._instance.transform.GetChild(0).gameObject, new Vector3(0.5f, 0.5f, 0.5f), 0.5f);
                }
                if (CurrencyManager._instance.creditCard != null)
                {
                    Destroy(CurrencyManager._instance.creditCard);
                }
                CreditCardMachine.Instance.clearButtonOfCreditCard();
                CreditCardMachine.Instance.scalDownMachine();
                for (int i = 0; i < CurrencyManager._instance.currencyNotes.Length; i++)
                {
                    Destroy(CurrencyManager._instance.currencyNotes[i]);
                }
                CurrencyManager._instance.cashierMachine.transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        //The this function of calculator disable with the help of LeanTween.
        public void disableCalculator()
        {
            SoundManager._instance.popDownSound(1);
            // The calculator is switched off only after it has shrunk, and activeCalculator scales
            // it back up from this size.
            LeanTween.scale(calculator, new Vector3(0.5f, 0.5f, 0.5f), 0.3f).setOnComplete(
                () =>
                {
                    calculator.SetActive(false);
                });
        }

        //THis couritine is calloed for play animation of ad button after some time.
        IEnumerator playAnimationOfAdButton()
        {
            // Random.Range with ints leaves out the top value, so the wait is 30 to 49 seconds.
            int randTime = UnityEngine.Random.Range(30, 50);
            yield return new WaitForSeconds(randTime);
            // Stopping first makes Play restart the animation from the beginning.
            adButton.Stop();
            adButton.Play();
            StartCoroutine(playAnimationOfAdButton());
        }

        //The ad button click function.
        public void clickOnAdButton()
        {
            ConsoliGSSUtills.logScreen("Ad Button Clicked of Gameplay");
            ConsoliGSSUtills.showAd(5);
            SoundManager._instance.buttonSound(1);
        }

        //The this function is called when scanned information is availabel. Th calculator machine get the price value.
        public void scannedInformation(int price)
        {
            calculator.GetComponent<SMPOSMachine>().scannedInformation(price);
        }
    }
}
