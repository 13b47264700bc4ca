/*
 * Runs one shopper through a visit. customerCallToShop walks the customer in, fills the order
 * bubble with the requested items and starts a patience timer. tapOnItem ticks items off until
 * none are left. paymentDone or a timeout then hides the bubble, walks the customer out and tells
 * GameManager whether the customer was served. The flags isCustomerWaiting, isTimeOut and
 * isPaymentDone, together with the caption's child slots, carry the state between these calls.
 */
namespace FarmCashier
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;


    public class Customer : MonoBehaviour
    {
        [Header("Managers")]
        public GameManager gameManager;

        [Header("GameObjects")]
        public GameObject caption;
        public GameObject patienceBar;
        public GameObject[] playerPositions;
        public GameObject trolly;
        /// <summary>
        /// Set by assignImages from one of the five sets below. It is indexed by customerState: 0
        /// normal, 1 the half-patience or happy face, 2 the timed-out face.
        /// </summary>
        public Sprite[] expressions;


        public Sprite[] expression1;
        public Sprite[] expression2;
        public Sprite[] expression3;
        public Sprite[] expression4;
        public Sprite[] expression5;

        [Header("Other Variables")]
        public float reward;
        public int customerState;
        /// <summary>
        /// Patience in seconds. The timer lowers it once per second.
        /// </summary>
        public float time;
        public bool isTimeOut;

        private Coroutine customerWaitCoroutine;
        public bool isCustomerWaiting;
        public bool isPaymentDone;

        public bool isMale;

        /// <summary>
        /// Cycles 0 to 4. It picks the expression set, and values 2 and 3 select the female voice
        /// clips.
        /// </summary>
        public int customerNumber;

        void Start()
        {
           
        }

        /// <summary>
        /// Any value outside 0 to 4 leaves expressions unchanged.
        /// </summary>
        public void assignImages()
        {
            if (customerNumber == 0)
            {
                expressions = expression1;
            }
            else if(customerNumber == 1) {
                expressions = expression2;

            }
            else if(customerNumber == 2)
            {
                expressions = expression3;

            }
            else if(customerNumber == 3)
            {
                expressions = expression4;
            }
            else if(customerNumber == 4)
            {
                expressions = expression5;
            }
        }
        /// <summary>
        /// Uses the current customerNumber to pick the sprites, then advances it for the next
        /// visit. For example, 4 assigns expression5 and wraps to 0. items.Count must not exceed
        /// the number of slots under the caption's first child.
        /// </summary>
        public void customerCallToShop(List<GameObject> items)
        {
            assignImages();
            customerNumber++;
            if (customerNumber == 5)
            {
                customerNumber = 0;
            }
            this.gameObject.SetActive(true);
            isTimeOut = false;
            customerState = 0;
            this.transform.GetComponent<Image>().sprite = expressions[customerState];
            isCustomerWaiting = false;
            SoundManager._instance.customerComeSound(1f);
            patienceBar.GetComponent<Image>().fillAmount = 1;
            // The timer starts only after the 3 s walk and both caption pulses have finished.
            LeanTween.move(this.gameObject, playerPositions[0].transform.position, 3).setOnComplete(()=> {
                caption.SetActive(true);
                SoundManager._instance.popDownSound(1f);
                LeanTween.scale(caption, new Vector3(1.1f, 1.1f, 1.1f), 0.5f).setOnComplete(()=> {
                    LeanTween.scale(caption, Vector3.one, 0.3f).setOnComplete(()=> {
                        for (int a = 0; a < items.Count; a++)
                        {
                            // Slot a mirrors items[a]. The name and price copied into OrderItem
                            // are what tapOnItem later matches against.
                            caption.transform.GetChild(0).GetChild(a).GetComponent<Image>().sprite = items[a].GetComponent<Item>().spriteForOrderBox;
                            caption.transform.GetChild(0).GetChild(a).GetComponent<Image>().SetNativeSize();
                            caption.transform.GetChild(0).GetChild(a).gameObject.SetActive(true);
                            caption.transform.GetChild(0).GetChild(a).GetComponent<OrderItem>().nameOfItem = items[a].GetComponent<Item>().nameOfItem;
                            caption.transform.GetChild(0).GetChild(a).GetComponent<OrderItem>().priceOfItem = items[a].GetComponent<Item>().priceOfItem;


                        }
                        patienceBar.transform.parent.gameObject.SetActive(true);
                        customerWaitCoroutine = StartCoroutine(runTimerOfPatienceBar());


                    });
                });

            });

        }

        /// <summary>
        /// Marks off at most one slot per tap: the first whose name matches. An order listing the
        /// same item twice needs two taps.
        /// </summary>
        public void tapOnItem(GameObject itemClone)
        {

            for (int a = 0; a < caption.transform.GetChild(0).childCount; a++)
            {
                if (itemClone.GetComponent<Item>().nameOfItem.Equals(caption.transform.GetChild(0).GetChild(a).GetComponent<OrderItem>().nameOfItem))
                {
                    SoundManager._instance.popDownSound(1f);
                    if (customerNumber == 2 || customerNumber == 3)
                    {
                        SoundManager._instance.femaleHappySound(1f);
                    }
                    else
                    {
                        SoundManager._instance.maleHappySound(1f);
                    }
                    // Renaming the slot stops a later tap from matching it again.
                    caption.transform.GetChild(0).GetChild(a).GetComponent<OrderItem>().nameOfItem = "Garbage";
                    caption.transform.GetChild(0).GetChild(a).gameObject.SetActive(false);
                    break;
                }
            }

            // Runs even when nothing matched, so this is also where a finished order is detected.
            checkIfCustomerCollectedAllITems();
        }

        /// <summary>
        /// Ticks once per second. With time = 10, the bar fills 10/10, 9/10 and so on. The face
        /// changes to state 1 from the tick where 5 seconds remain, and at 0 it shows state 2 and
        /// marks a timeout.
        /// </summary>
        IEnumerator runTimerOfPatienceBar()
        {
            float timeToDecrease = time;
            float halfTime = time / 2;
            float realTime = timeToDecrease;
            float ratioOfPatienceBar = timeToDecrease / realTime;
            int voiceCounter = 0;

            while (true)
            {
                // Plays a waiting voice line every 15 ticks.
                voiceCounter++;
                if (voiceCounter == 15)
                {
                    if (customerNumber == 2 || customerNumber == 3)
                    {
                        SoundManager._instance.femaleWaitSound(1f);

                    }
                    else
                    {
                        SoundManager._instance.maleWaitSound(1f);
                    }
                    voiceCounter = 0;
                }
                if (timeToDecrease <= halfTime)
                {
                    customerState = 1;
                    transform.GetComponent<Image>().sprite = expressions[customerState];
                }
                ratioOfPatienceBar = timeToDecrease / realTime;
                patienceBar.GetComponent<Image>().fillAmount = ratioOfPatienceBar;
                if (timeToDecrease <= 0)
                {
                    customerState = 2;
                    transform.GetComponent<Image>().sprite = expressions[customerState];
                    isTimeOut = true;
                    break;
                }
                timeToDecrease--;
                yield return new WaitForSeconds(1f);
            }
            // A timeout counts as a finished payment, so sendCustomerBack sends the customer away.
            LeanTween.cancel(this.transform.gameObject);
            isPaymentDone = true;
            customerIsReadToGo();



        }
        /// <summary>
        /// Starts the caption close tween and calls sendCustomerBack at once; the walk-out does not
        /// wait for the bubble to finish shrinking.
        /// </summary>
        public void customerIsReadToGo()
        {
            LeanTween.scale(caption, new Vector3(1.1f, 1.1f, 1.1f), 0.5f).setOnComplete(()=> {
                LeanTween.scale(caption, Vector3.zero, 0.3f).setOnComplete(()=> {
                    for (int a = 0; a < caption.transform.GetChild(0).childCount; a++)
                    {
                        caption.transform.GetChild(0).GetChild(a).gameObject.SetActive(false);
                        caption.SetActive(false);
                    }
                });
            });
            sendCustomerBack();
        }

        public void changeExpressionStateToHappy()
        {
            customerState = 1;
            if(isCustomerWaiting)
            this.transform.GetComponent<Image>().sprite = expressions[customerState];
        }
        public void changeExpressionStateToNormal()
        {
            customerState = 0;
            if (isCustomerWaiting)
            this.transform.GetComponent<Image>().sprite = expressions[customerState];
        }
        /// <summary>
        /// Does nothing until isPaymentDone is set. On timeout it plays the angry line and notifies
        /// GameManager. Otherwise it stops the patience timer so it cannot time out mid-exit.
        /// </summary>
        public void sendCustomerBack()
        {
           
            if (isPaymentDone)
            {
                if (isTimeOut)
                {
                    if (customerNumber == 2 || customerNumber == 3)
                    {
                        SoundManager._instance.femaleAngrySound(1f);
                    }
                    else
                    {
                        SoundManager._instance.maleAngrySound(1f);
                    }
                    gameManager.customerTimeOverManageThings();
                }
                else
                {
                    StopCoroutine(customerWaitCoroutine);
                }
                commonthingOnCustomerSend();
            }
        }

        public void commonthingOnCustomerSend()
        {
            isCustomerWaiting = false;
            SoundManager._instance.customerGoneSound(1f);
            patienceBar.transform.parent.gameObject.SetActive(false);
            // Waits 0.5 s, walks out to playerPositions[1] over 3 s, hides, then moves to
            // playerPositions[2] over 0.2 s. Only after that does GameManager learn whether to
            // count a served customer or a timeout.
            StartCoroutine(waitAndSendCustomer());
        }

        IEnumerator waitAndSendCustomer()
        {
            yield return new WaitForSeconds(0.5f);
            LeanTween.move(this.transform.gameObject, playerPositions[1].transform.position, 3).setOnComplete(()=> {
                this.transform.gameObject.SetActive(false);
                LeanTween.move(this.transform.gameObject, playerPositions[2].transform.position, 0.2f).setOnComplete(()=> {
                    resetThings();
                    if (!isTimeOut)
                    {
                        gameManager.customerSevedSendNextCustomer();
                    }
                    else
                    {
                        gameManager.customerTimeOutSendNext();
                    }
                });
            });
        }

        /// <summary>
        /// Slots are hidden when matched, so an order is complete once no slot is active.
        /// </summary>
        public void checkIfCustomerCollectedAllITems()
        {
            for (int a = 0; a < caption.transform.GetChild(0).childCount; a++)
            {
                if (caption.transform.GetChild(0).GetChild(a).gameObject.activeSelf)
                {
                    return;
                }
            }
            // From here stopTime, refreshTime and the expression setters act on this customer.
            isCustomerWaiting = true;
            customerCollectedAllItems();
        }

        public void customerCollectedAllItems()
        {
            LeanTween.scale(caption, new Vector3(1.1f, 1.1f, 1.1f), 0.5f).setOnComplete(()=> {
                LeanTween.scale(caption, Vector3.zero, 0.3f).setOnComplete(()=> {
                    for (int a = 0; a < caption.transform.GetChild(0).childCount; a++)
                    {
                        caption.transform.GetChild(0).GetChild(a).gameObject.SetActive(false);
                        caption.SetActive(false);
                    }
                });
            });
          
        }

        public void paymentDone()
        {
            if (!isTimeOut)
            {
                if (customerNumber == 2 || customerNumber == 3)
                {
                    SoundManager._instance.femaleHappySound(1f);
                }
                else
                {
                    SoundManager._instance.maleHappySound(1f);
                }
            }
            isPaymentDone = true;
            // For example, reward 30 pays 30 in state 0, 15 in state 1 and 10 in state 2.
            float priceToCalculate = customerState + 1;
            gameManager.giveRewardAndUpdateUI(reward / priceToCalculate);


            customerIsReadToGo();
        }


        public void stopTime()
        {
            if (isCustomerWaiting)
            {
                StopCoroutine(customerWaitCoroutine);
            }
        }

        /// <summary>
        /// Restarts the timer from full patience, but only once all items are collected.
        /// </summary>
        public void refreshTime()
        {
            if (isCustomerWaiting)
            {
                StopCoroutine(customerWaitCoroutine);
                customerWaitCoroutine = StartCoroutine(runTimerOfPatienceBar());
            }
        }

        public void resetThings()
        {
            // The coroutine is stopped only when isCustomerWaiting is set.
            stopTime();
            for (int a = 0; a < caption.transform.GetChild(0).childCount; a++)
            {
                caption.transform.GetChild(0).GetChild(a).gameObject.SetActive(false);
                // Overwrites the old name so no stale slot can match a tapped item on the next
                // visit.
                caption.transform.GetChild(0).GetChild(a).GetComponent<OrderItem>().nameOfItem = "Garbadge";
            }
        }

    }
}
