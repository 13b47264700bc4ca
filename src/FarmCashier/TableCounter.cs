/*
 * Runs the checkout counter for one customer's order. sendItems copies the order and sums its
 * prices into the calculator. placeItemOnCounter accepts an item only if its name matches an order
 * entry; it then marks the counter busy, shows the basket and tweens the item onto the counter
 * before handing it to the calculator. itemWentInToBaaket removes matching entries, and once the
 * list is empty it unlocks the POS total button and points the tutorial hand at it. The basket
 * moves between three positions under two parents.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FarmCashier
{
    public class TableCounter : MonoBehaviour
    {
        [Header("Manager")]
        public GameManager gameManager;

        [Header("Transforms")]
        public Transform positionOncounter;
        public Transform[] parentOfBasket;
        /// <summary>
        /// Needs at least three entries: 0 is on the counter, 1 is the hand-over point and 2 is the
        /// final spot. parentOfBasket needs two entries.
        /// </summary>
        public Transform[] positionsOfBasket;
        public GameObject basket;

        [Header("Other Variables")]
        public bool isFree;
        public int totalPriceOfItems;

        [Header("List Of ITems")]
        public List<GameObject> listOfCustomerOrders = new List<GameObject>();

        // Start is called before the first frame update
        void Start()
        {
            isFree = true;
        }

        public bool isTableFree()
        {
            if (isFree) 
            {
                return true;
            }
            return false;
        }

        public void placeItemOnCounter(GameObject itemSendOnCounter)
        {
            // The loop does not stop at a match, so an order that lists the same item name twice
            // starts two moves and two calculator calls.
            for (int i = 0; i < listOfCustomerOrders.Count; i++)
            {
                if (itemSendOnCounter.GetComponent<Item>().nameOfItem.Equals(listOfCustomerOrders[i].GetComponent<Item>().nameOfItem))
                {
                    isFree = false;
                    activeBasket();
                    LeanTween.move(itemSendOnCounter, positionOncounter.position, 0.5f).setOnComplete(()=> {
                        itemSendOnCounter.GetComponent<Item>().originalPsoition = positionOncounter.gameObject;
                        gameManager.activeCalculator(itemSendOnCounter);
                            });
                }
            }

            // isFree is not reset on entry, so a non-matching item is destroyed only while the
            // counter is free; while the counter is busy the item is left in place.
            if (isFree) 
            {
                Destroy(itemSendOnCounter);
            }
        }

        public void activeBasket() 
        {
            for (int i = 0; i < basket.transform.childCount; i++)
            {
                basket.transform.GetChild(i).gameObject.SetActive(true);
            }
            basket.transform.position = positionsOfBasket[0].position;
            basket.transform.SetParent(parentOfBasket[0]);
            basket.SetActive(true);
            LeanTween.scale(basket, new Vector3(0.8f, 0.8f, 0.8f), 0.3f);
        }

        public void timesUpDoHidBasket() 
        {
            isFree = true;
            basket.transform.position = positionsOfBasket[0].position;
            basket.transform.SetParent(parentOfBasket[0]);

            basket.SetActive(false);
            LeanTween.scale(basket, new Vector3(0.6f, 0.6f, 0.6f), 0.3f);
        }

        public void giveBasketInPersonHand()
        {
            LeanTween.scale(basket, new Vector3(0.6f, 0.6f, 0.6f), 0.3f);
            // Shrinks to 0.6 while moving to the hand-over point. Then it hides the contents,
            // reparents the basket and settles it at 0.5 scale on the last point.
            LeanTween.move(basket, positionsOfBasket[1].position, 0.3f).setOnComplete(()=> 
            {
                for (int i = 0; i < basket.transform.childCount; i++)
                {
                    basket.transform.GetChild(i).gameObject.SetActive(false);
                }
                basket.transform.SetParent(parentOfBasket[1]);
                LeanTween.scale(basket, new Vector3(0.5f, 0.5f, 0.5f), 0.2f);
                LeanTween.move(basket, positionsOfBasket[2].position, 0.2f);

            });
        }

        public void itemWentInToBaaket(GameObject itemSentInBasket)
        {
            for (int i = 0; i < listOfCustomerOrders.Count; i++)
            {
                if (itemSentInBasket.GetComponent<Item>().nameOfItem.Equals(listOfCustomerOrders[i].GetComponent<Item>().nameOfItem))
                {
                    isFree = true;
                    listOfCustomerOrders.RemoveAt(i);

                }
            }

            if (listOfCustomerOrders.Count == 0) 
            {
                // Every ordered item has reached the basket, so the POS may now total and the
                // tutorial points at its equals key.
                SMPOSMachine.Instance.canPressTotal = true;
                SMPOSMachine.Instance.currentItem = null;
                Tutorial.instance.MoveHandOnPositionAndClick(SMPOSMachine.Instance.equalToButton);
            }
        }

        public void sendItems(List<GameObject> orderSendToCounter)
        {
            listOfCustomerOrders.Clear();
            totalPriceOfItems = 0;
            // A copy, so removals here never change the caller's list.
            listOfCustomerOrders = new List<GameObject>(orderSendToCounter);
            for (int i = 0; i < listOfCustomerOrders.Count; i++)
            {
                totalPriceOfItems += listOfCustomerOrders[i].GetComponent<Item>().priceOfItem;
                // Called with the running sum at each step: prices 3 and 5 send 3, then 8. An
                // empty order leaves the total at 0 and never calls it.
                gameManager.setTotalPriceInCalculator(totalPriceOfItems);
            }
        }
    }
}
