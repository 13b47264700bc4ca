/*
 * Runs the purchase dialogue for locked shop items and restores their saved state. A click on an
 * UnlokingItem stores that item in selectedItemName and calls popInDialogueOfUnlockItem with its
 * price. That method reads the saved coin total, sets okStatus to 1 when the item is affordable or
 * 2 to offer the shop, and pauses the game once the dialogue has popped in. clickOnOkButton then
 * either unlocks and charges or opens the shop, and the dialogue closes. Unlock progress lives in
 * PlayerPrefs under each object's name plus "ItemUnlocked" or "ItemAvailabletoUnlock".
 */
using UnityEngine;
using UnityEngine.UI;

namespace FarmCashier
{
    public class UnlockingItemManager : MonoBehaviour
    {
        [Header("GameObjects")]
        public GameObject[] objectsToUnlock;
        public GameObject unlockItemDialogue;
        public GameObject[] unlockDialoguePositions;
        public GameObject selectedItemName;
        public GameObject shopDialogue;
        public GameObject[] parentOfITems;

        [Header("UI Stuff")]
        public Text priceText;
        public Text totalPriceText;

        [Header("Other Variables")]
        public int okStatus;
        public int totalCoins;
        public int itemPrice;

        // Start is called before the first frame update
        void Start()
        {
            for (int i = 0; i < objectsToUnlock.Length; i++) 
            {
                // Must run before any unlock call, since UnlokingItem acts on objectToUnlock,
                // which this sets to the item's own GameObject.
                objectsToUnlock[i].GetComponent<UnlokingItem>().assignObject();
            }
        }

        public void popInDialogueOfUnlockItem(int priceOfItem)
        {
            SoundManager._instance.popDownSound(1);

            totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
            Debug.Log(totalCoins+" are total Coins from unlock item");
            itemPrice = priceOfItem;
            totalPriceText.text = "You have <color=blue>" + totalCoins.ToString() + "</color> coins";
            if (itemPrice <= totalCoins) 
            {
                priceText.text = "You can unlock this item by <color=blue>" + itemPrice + "</color> coins. Do you want to unlock this Item?";
                okStatus = 1;
            }
            else 
            {
                priceText.text = "You can unlock this item by <color=blue>" + itemPrice + "</color> coins. You don't have enough coins, do you want to get coins?";
                okStatus = 2;
            }
            unlockItemDialogue.transform.parent.gameObject.SetActive(true);
            unlockItemDialogue.SetActive(true);
            LeanTween.scale(unlockItemDialogue, new Vector3(1f, 1f, 1f), 0.3f).setOnComplete(()=> 
            {
                // Time stops only after the 0.3 s pop-in; popOutDialogue sets timeScale back to 1.
                Time.timeScale = 0;
            });
        }

        public void clickOnOkButton() 
        {
            if (okStatus == 1)
            {
                for (int i = 0; i < objectsToUnlock.Length; i++)
                {
                    // Items are matched by GameObject name, so item names must be unique; the
                    // first match is taken.
                    if (objectsToUnlock[i].name == selectedItemName.name)
                    {
                        objectsToUnlock[i].GetComponent<UnlokingItem>().unlockItem();
                        // Uses the total cached when the dialogue opened: 120 coins and a price of
                        // 50 store 70. This writes PlayerPrefs directly, and Coins rereads it on
                        // its next add or subtract.
                        int remainingCoins = totalCoins - itemPrice;
                        PlayerPrefs.SetInt(GameConstants.totalCoins, remainingCoins);
                        totalPriceText.text = "" + remainingCoins;
                        break;
                    }
                }

            }
            else if(okStatus == 2)
            {
                showShop();
            }

            popOutDialogue();
        }

        public void showShop() 
        {
            shopDialogue.GetComponent<Shop>().showCoins();
            shopDialogue.transform.parent.gameObject.SetActive(true);
            shopDialogue.SetActive(true);
            LeanTween.scale(shopDialogue, new Vector3(1f, 1f, 1f), 0.3f);
        }

        public void clickOnNotNowButton() 
        {
            // Forces status 1 so that closing hides the parent too, even when the dialogue was
            // offering the shop.
            okStatus = 1;
            popOutDialogue();
        }

        void popOutDialogue() 
        {
            Time.timeScale = 1f;
            SoundManager._instance.buttonSound(1);
            SoundManager._instance.popUpSound(1);
            LeanTween.scale(unlockItemDialogue, new Vector3(0.3f, 0.3f, 0.3f), 0.3f).setOnComplete(() => 
            {
                if (okStatus == 1) {
                    unlockItemDialogue.transform.parent.gameObject.SetActive(false);
                }
                unlockItemDialogue.SetActive(false);
            });
        }

        public void unlockItemsWhichAreUnlocked() 
        {
            for (int i = 0; i < objectsToUnlock.Length; i++)
            {
                // Bought items get the unlocked look; items that were only made available are
                // shown still locked, ready to buy.
                if (PlayerPrefs.GetInt(objectsToUnlock[i].name + "ItemUnlocked", 0) == 1)
                {
                    objectsToUnlock[i].GetComponent<UnlokingItem>().itemHasBeenUnlocked();
                } else if (PlayerPrefs.GetInt(objectsToUnlock[i].name + "ItemAvailabletoUnlock", 0) == 1) {
                        objectsToUnlock[i].GetComponent<UnlokingItem>().objectToUnlock.SetActive(true);
                }
            }
        }

        public void enableParent(int parentNumber) 
        {
            for (int i = 0; i < parentOfITems.Length; i++)
            {
                // Shows only the given index: with three parents and 1, only index 1 stays on. An
                // out-of-range number hides all of them.
                if (i == parentNumber) 
                {
                    parentOfITems[i].SetActive(true);
                }
                else 
                {
                    parentOfITems[i].SetActive(false);
                }
            }
        }

        public void unlockAllThings() 
        {
            for (int i = 0; i < objectsToUnlock.Length; i++)
            {
                // Applies the unlocked look without writing PlayerPrefs, so it is not kept for the
                // next session.
                objectsToUnlock[i].GetComponent<UnlokingItem>().itemHasBeenUnlocked();
            }
        }

        public void thingAvailableOfLevel(int[] indexesOfThings) 
        {
            for (int i = 0; i < indexesOfThings.Length; i++)
            {
                // Each index must be within objectsToUnlock. Items marked to unlock automatically
                // are unlocked with no charge; others not yet bought are marked available and
                // shown.
                if (objectsToUnlock[indexesOfThings[i]].GetComponent<UnlokingItem>().isUnlockAutometically) 
                {
                    objectsToUnlock[indexesOfThings[i]].GetComponent<UnlokingItem>().unlockItem();
                } else if(PlayerPrefs.GetInt(objectsToUnlock[indexesOfThings[i]].name + "ItemUnlocked", 0) == 0){
                    PlayerPrefs.SetInt(objectsToUnlock[indexesOfThings[i]].name + "ItemAvailabletoUnlock", 1);
                    objectsToUnlock[indexesOfThings[i]].GetComponent<UnlokingItem>().objectToUnlock.SetActive(true);
                    objectsToUnlock[indexesOfThings[i]].SetActive(true);
                }
            }
        }

        public void clickOnCrossButtonOfShop() 
        {
            SoundManager._instance.buttonSound(1);
            SoundManager._instance.popUpSound(1);
            // Closes the shop without changing timeScale.
            LeanTween.scale(shopDialogue, new Vector3(0.3f, 0.3f, 0.3f), 0.3f).setOnComplete(() => 
            {
                shopDialogue.SetActive(false);
                shopDialogue.transform.parent.gameObject.SetActive(false);
            });
        }

        void Update()
        {
            
        }


    }
}
