/*
 * Holds the shop's customers and routes calls from the game manager to the right one, or forwards
 * customer events back to the game manager. Start puts customerList into the customers array in
 * random order. The per-customer methods fold the incoming number into 0 to 3, and those that
 * reach a customer then index that array.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FarmCashier
{
    public class CustomerManager : MonoBehaviour
    {
        [Header("Manager")]
        public GameManager gameManager;
        /// <summary>
        /// Filled once in Start in a random order of customerList. The folding below needs at least
        /// four entries here.
        /// </summary>
        public Customer[] customers;
        public List<Customer> customerList = new List<Customer>();


        // Start is called before the first frame update
        void Start()
        {
            int randomCustomer = 0;
            customers = new Customer[customerList.Count];
            // Draws a random remaining entry for each slot and removes it, so each customer
            // appears once and customerList is left empty. With A, B, C: drawing index 1 gives B,
            // then index 0 of A, C gives A, leaving C for the last slot.
            for (int i = 0; i < customers.Length; i++)
            {
                if (customerList.Count > 0)
                {
                    randomCustomer = Random.Range(0, customerList.Count);
                    customers[i] = customerList[randomCustomer];
                    customerList.RemoveAt(randomCustomer);
                }
            }

        }
        /// <summary>
        /// Gives every customer the same time value. Call this after Start, since customers is
        /// built there.
        /// </summary>
        public void setTimeOfCustomer(int timeOfCustomer)
        {
            for (int i = 0; i < customers.Length; i++)
            {
                customers[i].time = timeOfCustomer;
            }
        }
        public void sendCustomer(int customerNumber, List<GameObject> selectedItemList)
        {
            // Folds 4 to 7 and 8 to 11 onto 0 to 3, so 5 and 9 both reach customers[1]. Numbers of
            // 12 or more stay at 4 or above and need a longer array, and negative numbers pass
            // through unchanged.
            if (customerNumber > 3)
            {
                if (customerNumber > 7)
                {
                    customerNumber = customerNumber - 8;
                }
                else
                {
                    customerNumber = customerNumber - 4;
                }
            }
            Debug.Log(customerNumber);
            customers[customerNumber].customerCallToShop(selectedItemList);
        }
        public void callCustomerToCounterMode1(int customerNumber, List<GameObject> selectedItemList)
        {
            if (customerNumber > 3)
            {
                if (customerNumber > 7)
                {
                    customerNumber = customerNumber - 8;
                }
                else
                {
                    customerNumber = customerNumber - 4;
                }
            }
            Debug.Log(customerNumber);
        }
        public void playerReachedOnDestinition(GameObject destinitionObject)
        {

        }

        public void moveCustomerTowards(int customerNumber, GameObject instanceOfMachine, int destinitionIndex)
        {
            if (customerNumber > 3)
            {
                if (customerNumber > 7)
                {
                    customerNumber = customerNumber - 8;
                }
                else
                {
                    customerNumber = customerNumber - 4;
                }
            }
            
        }
        /// <summary>
        /// These forward customer events up to the game manager unchanged.
        /// </summary>
        public void customerTimeOutSendNext()
        {
            gameManager.customerTimeOutSendNext();
        }
        public void customerSevedSendNextCustomer()
        {
            gameManager.customerSevedSendNextCustomer();
        }

        public void tapOnItem( int customerNumber, GameObject itemClone)
        {      
            if (customerNumber > 3)
            {
                if (customerNumber > 7)
                {
                    customerNumber = customerNumber - 8;
                }
                else
                {
                    customerNumber = customerNumber - 4;
                }
            }
            customers[customerNumber].tapOnItem(itemClone);
        }
        public void enableCashierModule()
        {

        }
        public void doOffCashierModule()
        {

        }
        public void sendItemsForAddTag(GameObject parentOfCashierPosition)
        {

        }
        public void paymentDoneOfCustomer(int customerNumber)
        {
            if (customerNumber > 3)
            {
                if (customerNumber > 7)
                {
                    customerNumber = customerNumber - 8;
                }
                else
                {
                    customerNumber = customerNumber - 4;
                }
            }

            
            customers[customerNumber].paymentDone();
        }

        public void customerTimeOverManageThings()
        {
            gameManager.customerTimeOverManageThings();

        }
        public void changeStateToHappy( int customerNumber)
        {
            if (customerNumber > 3)
            {
                if (customerNumber > 7)
                {
                    customerNumber = customerNumber - 8;
                }
                else
                {
                    customerNumber = customerNumber - 4;
                }
            }
            customers[customerNumber].changeExpressionStateToHappy();
        }
        public void changeStateToNormal(int customerNumber)
        {
            if (customerNumber > 3)
            {
                if (customerNumber > 7)
                {
                    customerNumber = customerNumber - 8;
                }
                else
                {
                    customerNumber = customerNumber - 4;
                }
            }
            customers[customerNumber].changeExpressionStateToNormal();
        }
        public void giveRewardAndUpdateUI(float reward)
        {
            gameManager.giveRewardAndUpdateUI(reward);
        }
    }
}
