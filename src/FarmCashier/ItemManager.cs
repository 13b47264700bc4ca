using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FarmCashier
{
    /// <summary>
    /// Picks customer orders from the unlocked items and handles the basket and the category tabs.
    /// </summary>
    public class ItemManager : MonoBehaviour
    {
        [Header("Manager")]
        //The object of gamemanager.
        public GameManager gameManager;

        [Header("items")]
        //All the items of levels.
        public Item[] items;

        [Header("GameObject")]
        //The Object of parent of basket .
        public GameObject parentOfItems;
        //parent of item where items will be placed in basket.
        public Transform[] positionsOfBasket;
        //Parent of items for cat 1,2,3            
        public GameObject[] itemsCat;
        //Price tag on the object
        public GameObject priceTag;
        //All the buttons which are clicked.
        public GameObject[] cateButtons;
        //The sprites will be change on category click.
        public Sprite[] clickButtonsOfCat;
        public Sprite[] notClickButtonOfCat;

        //Counter of basket Position assigning
        public int counterOfBasketPosition;

        //All the items which can be given to customer.
        public List<Item> listForContainItems = new List<Item>();

        //The function returns random unlocked items for the order of customer.
        public GameObject[] returnItemForActiveInLevel()
        {
            // The int overload leaves out the top value, so an order holds one to three items.
            int responseSize = UnityEngine.Random.Range(1, 4);
            GameObject[] response = new GameObject[responseSize];
            listForContainItems.Clear();
            //List will get the unlocked items and assign only up to 3 random items
            for (int i = 0; i < items.Length; i++)
            {
                if (!items[i].isLocked)
                {
                    // The pool is rebuilt for each order, so an item is listed once.
                    listForContainItems.Add(items[i]);
                    items[i].generatePrices();
                }
            }
            for (int i = 0; i < responseSize; i++)
            {
                // Each pick is removed from the pool, so one order has no repeated entry; this
                // needs at least as many entries in the pool as the order size.
                int randNumber = UnityEngine.Random.Range(0, listForContainItems.Count);
                response[i] = listForContainItems[randNumber].gameObject;
                listForContainItems.RemoveAt(randNumber);
            }

            return response;
        }

        //This function will called from gamemanager to check Table counter is free or not.
        public bool isTableCounterFree()
        {
            return gameManager.isTableCounterFree();
        }

        //When items are sent to table counter from gamemanager to tableCounter to show in customer view.
        public void sendItemOnCounter(GameObject itemSendOnCounter)
        {
            gameManager.sendItemOnCounter(itemSendOnCounter);
        }

        //This function is called by item when it goes in to basket. 
        public void itemWentInToBaaket(GameObject itemSentInBasket)
        {
            gameManager.itemWentInToBaaket(itemSentInBasket);
        }

        public void doEmptyParent()
        {
            // The count is read once up front; Destroy only takes effect at the end of the frame,
            // so GetChild(i) still finds every child in this loop.
            int childLenth = parentOfItems.transform.childCount;
            // The next item placed goes back to the first basket slot.
            counterOfBasketPosition = 0;
            //Delete all item from basket.
            for (int i = 0; i < childLenth; i++)
            {
                Destroy(parentOfItems.transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Shows only the chosen category and swaps its button sprite; both sprite arrays must be
        /// as long as itemsCat.
        /// </summary>
        public void clickOnCategory(int catNumber)
        {
            SoundManager._instance.buttonSound(1);
            for (int i = 0; i < itemsCat.Length; i++)
            {
                if (i == catNumber)
                {
                    cateButtons[i].GetComponent<Image>().sprite = clickButtonsOfCat[i];
                    itemsCat[i].SetActive(true);
                    // On level 1, the first category click moves the tutorial hand onto the
                    // tutorial item, and only once, by the saved flag.
                    if (gameManager.levelNumber == 1 && PlayerPrefs.GetInt("isTutrialForITemRun", 0) == 0)
                    {
                        Tutorial.instance.offTutorial();
                        PlayerPrefs.SetInt("isTutrialForITemRun", 1);
                        Tutorial.instance.MoveHandOnPositionAndClick(gameManager.toturialObject);
                    }
                }
                else
                {
                    cateButtons[i].GetComponent<Image>().sprite = notClickButtonOfCat[i];
                    itemsCat[i].SetActive(false);
                }
            }
        }


        public int getNumberForPosition()
        {
            return counterOfBasketPosition;
        }
    }
}
