/*
 * Runs the payment step at the counter. It takes the amount owed and the customer's notes, chooses
 * cash or card, and animates the purse and the notes or card onto the counter. It then counts each
 * collected note and guides the player through giving change until none is left. The public fields
 * carry state between steps: cashGivenByCustomer, currencyNotes and noteRecievedCounter tie note
 * spawning to note collection, and cashShouldReturn is rewritten as each change note is handed
 * back. The expected order is setValuesOfCurrencyManager, then isAllNotesRecieved once per note,
 * enbaleReturnCurrency, returnCashUpdate once per change note, and finally putPurseBack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FarmCashier
{

    public class CurrencyManager : MonoBehaviour
    {
        public GameManager gameManager;
        /// <summary>
        /// Set by the first instance to run Awake. Other scripts reach this manager through it, so
        /// a second instance in the scene is never reached that way.
        /// </summary>
        public static CurrencyManager _instance;

        /// <summary>
        /// Indexed 0 to 6 in the order giveImagesToNotes uses (1, 2, 5, 10, 20, 50, 100), and
        /// shared with currencyNotesPositions, so both arrays need at least seven entries in that
        /// order.
        /// </summary>
        public Sprite[] currencyImages;
        public Sprite creditCardImage;

        public double totalCash;
        public double cashShouldReturn;

        /// <summary>
        /// Values of the notes the customer hands over. setValuesOfCurrencyManager appends to it,
        /// and it is emptied once all notes are collected or when the customer pays by card.
        /// </summary>
        public List<double> cashGivenByCustomer = new List<double>();

        public GameObject purse;
        public GameObject[] pursePositions;
        public GameObject parent;
        public GameObject cashierMachine;

        /// <summary>
        /// Clones spawned for the current customer's notes. Its length is the count
        /// noteRecievedCounter must reach, and collection walks it from the last index to the
        /// first.
        /// </summary>
        public GameObject[] currencyNotes;//instatiate notes
        public GameObject[] currencyNotesPositions;

        public GameObject creditCard;
        public GameObject creditCardMachine;
        public GameObject creditCardMachinePosition;
        /// <summary>
        /// Number of customer notes collected so far; reset to zero when change giving starts and
        /// in managerPayemnt.
        /// </summary>
        public int noteRecievedCounter;

        /// <summary>
        /// 0 for cash, 1 for card. It is set in activeMachineAccordingToPatern and read when the
        /// purse arrives and in managerPayemnt.
        /// </summary>
        public int paymentType;

        void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
            }

        }
        void Start()
        {
        }
       
        /// <summary>
        /// Called after each change note with the new remainder. At zero it ends the change step:
        /// the tray shrinks and hides, the receipt on the cashier machine appears and animates, and
        /// the hand hint points at it. Otherwise the hint moves to the next note the player may
        /// give.
        /// </summary>
        public void returnCashUpdate(double returnCash)
        {
            cashShouldReturn = returnCash;
            SMPOSMachine.Instance.changeEnteredText("Return Amount : " + cashShouldReturn);
            if (cashShouldReturn == 0)
            {
                Tutorial.instance.offTutorial();
                Tutorial.instance.MoveHandOnPositionAndClick(cashierMachine.transform.GetChild(0).gameObject);
                SMPOSMachine.Instance.changeTotalPriceOfItems(1000);
                SMPOSMachine.Instance.resetMachineOfCustomerServed();
                SoundManager._instance.drawerOpenSound(1f);
                // The tray is hidden only when the 0.3 s shrink finishes, and the receipt is shown
                // after that.
                LeanTween.scale(this.transform.GetChild(0).gameObject, new Vector3(0.4f, 0.4f, 0.4f), 0.3f).setOnComplete(() => {
                    this.transform.GetChild(0).gameObject.SetActive(false);
                    cashierMachine.transform.GetChild(0).gameObject.SetActive(true);
                    cashierMachine.transform.GetChild(0).GetComponent<Animation>().Play();
                    SoundManager._instance.reciptOutSound(1f);
                });
            }
            else
            {
                // Walks the tray slots from index 6 down and hints the first whose note value does
                // not exceed the remainder. If the slots ascend in value this is the largest
                // usable note: with 1, 2, 5, 10, 20, 50, 100 and a remainder of 37, the hint lands
                // on 20. No hint is shown when no note fits.
                for (int i = 6; i >= 0; i--)
                {
                    if (this.transform.GetChild(0).GetChild(i).GetChild(0).GetComponent<CurrencyValue>().currencyValue <= cashShouldReturn)
                    {
                        Tutorial.instance.MoveHandOnPositionAndClick(this.transform.GetChild(0).GetChild(i).gameObject);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Entry point for a new customer's payment. The list is appended to, not replaced, so the
        /// previous customer's values must already have been cleared.
        /// </summary>
        public void setValuesOfCurrencyManager(List<double> list, double cash, double returnCash)
        {
            for (int i = 0; i < list.Count; i++)
            {
                cashGivenByCustomer.Add(list[i]);
            }
            totalCash = cash;
            cashShouldReturn = returnCash;
            activeMachineAccordingToPatern();
            
        }
        public void activeMachineAccordingToPatern()
        {
            // Integer Random.Range excludes the upper bound, so this yields 0 or 1 with equal
            // chance.
            paymentType = Random.Range(0, 2);
            if (paymentType == 0)
            {
                generateCurrency();
            }
            else if (paymentType == 1 && PlayerPrefs.GetInt(GameConstants.unlockCrediteCardMachine, 0) == 1)
            {
                // Card is kept only while the card machine is unlocked in PlayerPrefs. The total
                // is cast to int, so 12.75 becomes 12.
                CreditCardMachine.Instance.assignTotalAmount((int)totalCash);
                generateCurrency();
            }
            else
            {
                // With the card machine locked, a draw of 1 falls back to cash, so paymentType
                // matches the path actually taken.
                paymentType = 0;
                generateCurrency();
            }
        }

        public void generateCurrency()
        {
            // The notes or card are spawned only once the purse reaches pursePositions[0], which
            // takes 0.5 s, the same as the scale tween.
            purse.SetActive(true);
            SoundManager._instance.purseOutSound(1f);
            LeanTween.scale(purse, new Vector3(0.6f, 0.6f, 0.6f), 0.5f);
            LeanTween.move(purse, pursePositions[0].transform.position, 0.5f).setOnComplete(()=> {
                if (paymentType == 0)
                {
                    instantiateNotes(cashGivenByCustomer);
                    SoundManager._instance.drawerOpenSound(1f);

                    // Before the customer's notes are collected, each tray note is put back on its
                    // slot and its click is turned off so change cannot be given yet.
                    // enbaleReturnCurrency turns the clicks back on.
                    for (int i = 0; i < this.transform.GetChild(0).childCount; i++)
                    {
                        this.transform.GetChild(0).GetChild(i).GetChild(0).position = this.transform.GetChild(0).GetChild(i).GetChild(0).GetComponent<ReturnCurrencyClick>().positionObject.transform.position;
                        this.transform.GetChild(0).GetChild(i).GetChild(0).GetComponent<ReturnCurrencyClick>().enabled = false;
                    }
                    this.transform.GetChild(0).gameObject.SetActive(true);
                    LeanTween.scale(this.transform.GetChild(0).gameObject, new Vector3(0.6f, 0.6f, 0.6f), 0.5f);
                }
                else
                {
                    // A card payment has no notes to count, so the values are dropped here.
                    cashGivenByCustomer.Clear();
                    instatiateCreditCard();
                }
            });
        }
        /// <summary>
        /// Clones purse child 4 as the card at child 0's position, turned 90 degrees. It slides to
        /// child 2 over a random 0.3 to 1 s. The coroutine waits the same time, then carries it on
        /// to child 3 and brings in the card machine.
        /// </summary>
        public void instatiateCreditCard()
        {
            purse.transform.GetChild(0).gameObject.SetActive(false);
            creditCard = Instantiate(purse.transform.GetChild(4).gameObject, purse.transform.GetChild(0).position, Quaternion.identity);
            creditCard.transform.SetParent(parent.transform);
            creditCard.GetComponent<Image>().sprite = creditCardImage;
            creditCard.GetComponent<Image>().SetNativeSize();
            creditCard.GetComponent<Image>().enabled = true;
            creditCard.SetActive(true);
            creditCard.transform.Rotate(0, 0, 90f);

            var randomWait = Random.Range(0.3f, 1f);
            creditCard.transform.localScale = new Vector3(1, 1, 1);
            LeanTween.move(creditCard, purse.transform.GetChild(2).position , randomWait);
            SoundManager._instance.creditCardOutSound(1f);
            StartCoroutine(moveCreditCardToNExtPosition(randomWait));
        }

        /// <summary>
        /// Spawns one clone of purse child 1 per value at child 0's position. Each clone travels to
        /// child 2 and, after its own random 0.3 to 1 s, on to child 3, so the notes arrive
        /// staggered. Expects at least one value, since the last note is read for the first hint.
        /// </summary>
        public void instantiateNotes( List<double> list)
        {
            purse.transform.GetChild(0).gameObject.SetActive(false);
            // Replaces the previous customer's array; managerPayemnt cleans up from this array.
            currencyNotes = new GameObject[list.Count];
            for (int i = 0; i < currencyNotes.Length; i++)
            {
                currencyNotes[i] = Instantiate(purse.transform.GetChild(1).gameObject, purse.transform.GetChild(0).position, Quaternion.identity);
                currencyNotes[i].transform.SetParent(parent.transform);
                giveImagesToNotes(currencyNotes[i], list[i]);
                currencyNotes[i].GetComponent<Image>().enabled = true;
                currencyNotes[i].SetActive(true);
                currencyNotes[i].transform.Rotate(0, 0, 0f);
                var randomWait = Random.Range(0.3f, 1f);
                currencyNotes[i].transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                LeanTween.move(currencyNotes[i], purse.transform.GetChild(2).position, randomWait);
                StartCoroutine(moveNotesToNExtPosition(i, randomWait));
            }
            SoundManager._instance.currencyNoteSound(1f);
            // The first hint goes to the last note, matching isAllNotesRecieved, which counts down
            // from the end. It is shown only if some tray note has the same value.
            for (int i = 0; i < this.transform.GetChild(0).childCount; i++)
            {
                if (currencyNotes[currencyNotes.Length - 1].GetComponent<CurrencyValue>().currencyValue == this.transform.GetChild(0).GetChild(i).GetChild(0).GetComponent<CurrencyValue>().currencyValue)
                {
                    Tutorial.instance.MoveHandOnPositionAndClick(currencyNotes[currencyNotes.Length - 1]);
                    break;
                }
            }
        }

        /// <summary>
        /// Maps a value to its slot index by exact equality. Any other value leaves the note's
        /// currencyValue, sprite and slot unset.
        /// </summary>
        public void giveImagesToNotes(GameObject currencyNote, double number)
        {
            if (number == 100)
            {
                currencyNote.GetComponent<CurrencyValue>().currencyValue = 100;
                asssignPositionAndSpriteToGeneratedNotes(currencyNote, 6);
            }
            else if (number == 50)
            {
                currencyNote.GetComponent<CurrencyValue>().currencyValue = 50;
                asssignPositionAndSpriteToGeneratedNotes(currencyNote, 5);
            }
            else if (number == 20)
            {
                currencyNote.GetComponent<CurrencyValue>().currencyValue = 20;
                asssignPositionAndSpriteToGeneratedNotes(currencyNote, 4);
            }
            else if (number == 10)
            {
                currencyNote.GetComponent<CurrencyValue>().currencyValue = 10;
                asssignPositionAndSpriteToGeneratedNotes(currencyNote, 3);
            }
            else if (number == 5)
            {
                currencyNote.GetComponent<CurrencyValue>().currencyValue = 5;
                asssignPositionAndSpriteToGeneratedNotes(currencyNote, 2);
            }
            else if (number == 2)
            {
                currencyNote.GetComponent<CurrencyValue>().currencyValue = 2;
                asssignPositionAndSpriteToGeneratedNotes(currencyNote, 1);
            }
            else if (number == 1)
            {
                currencyNote.GetComponent<CurrencyValue>().currencyValue = 1;
                asssignPositionAndSpriteToGeneratedNotes(currencyNote, 0);
            }
        }
        public void asssignPositionAndSpriteToGeneratedNotes(GameObject currencyNote,int number)
        {
            // The slot set here is where RecieveCurrencyClick flies the note when it is tapped.
            currencyNote.GetComponent<RecieveCurrencyClick>().positionObject = currencyNotesPositions[number];
            currencyNote.GetComponent<Image>().sprite = currencyImages[number];
        }
        public double getTotalCash()
        {
            return totalCash;
        }
        public double getReturnCash()
        {
            return cashShouldReturn;
        }

        /// <summary>
        /// Second leg for note number, started when its first move is due to finish. It turns the
        /// note 90 degrees as it settles at purse child 3.
        /// </summary>
        IEnumerator moveNotesToNExtPosition(int number, float wait)
        {
            yield return new WaitForSeconds(wait);
            var randomWait = Random.Range(0.3f, 1f);
            LeanTween.move(currencyNotes[number], purse.transform.GetChild(3).position, randomWait);
            LeanTween.rotate(currencyNotes[number], new Vector3(0, 0, 90), randomWait);
        }  
        
        IEnumerator moveCreditCardToNExtPosition(float wait)
        {
            yield return new WaitForSeconds(wait);
            var randomWait = Random.Range(0.3f, 1f);
            LeanTween.move(creditCard, purse.transform.GetChild(3).position, randomWait);
            LeanTween.rotate(creditCard, new Vector3(0, 0, 90), randomWait);
            // After the card's first leg, the card machine moves in and grows to 0.6 over 0.2 s,
            // and the hint points at the card.
            LeanTween.move(creditCardMachine, creditCardMachinePosition.transform.position,0.2f);
            LeanTween.scale(creditCardMachine,new Vector3(0.6f,0.6f,0.6f),0.2f);
            Tutorial.instance.MoveHandOnPositionAndClick(creditCard);
        }
        /// <summary>
        /// Each call counts one collected note, so callers must call it exactly once per note. With
        /// 3 notes: the hint goes to index 2 at spawn, to index 1 after one call and to index 0
        /// after two, and the third call reaches 3 and returns true.
        /// </summary>
        public bool isAllNotesRecieved()
        {
            noteRecievedCounter++;
            if(noteRecievedCounter == currencyNotes.Length)
            {
                Tutorial.instance.offTutorial();
                // Clearing here lets setValuesOfCurrencyManager append the next customer's values
                // onto an empty list.
                cashGivenByCustomer.Clear();
                return true;
            }
            else
            {
                SoundManager._instance.currencyNoteSound(1f);
            }
            for (int i = 0; i < this.transform.GetChild(0).childCount; i++)
            {
                if (currencyNotes[currencyNotes.Length - (noteRecievedCounter + 1)].GetComponent<CurrencyValue>().currencyValue == this.transform.GetChild(0).GetChild(i).GetChild(0).GetComponent<CurrencyValue>().currencyValue)
                {
                    Tutorial.instance.MoveHandOnPositionAndClick(currencyNotes[currencyNotes.Length - (noteRecievedCounter + 1)]);
                    break;
                }
            }
            return false;
            
        }
        /// <summary>
        /// Called once all customer notes are in. It starts the change step by showing the amount,
        /// hinting the first note and re-enabling the tray clicks that generateCurrency turned off.
        /// </summary>
        public void enbaleReturnCurrency()
        {
            noteRecievedCounter = 0;
            SMPOSMachine.Instance.changeEnteredText("Return Amount : " + cashShouldReturn);
            for (int i = 6; i >= 0; i--)
            {
                if (this.transform.GetChild(0).GetChild(i).GetChild(0).GetComponent<CurrencyValue>().currencyValue <= cashShouldReturn)
                {
                    Tutorial.instance.MoveHandOnPositionAndClick(this.transform.GetChild(0).GetChild(i).gameObject);
                    break;
                }
            }
            for (int i = 0; i < this.transform.GetChild(0).childCount; i++)
            {
               this.transform.GetChild(0).GetChild(i).GetChild(0).GetComponent<ReturnCurrencyClick>().enabled = true;
            }
        }
        /// <summary>
        /// The purse shrinks and leaves for pursePositions[1]. Only after the 0.5 s move does it
        /// hide and tell the game manager that payment is done.
        /// </summary>
        public void putPurseBack()
        {
            SoundManager._instance.purseInSound(1f);
            LeanTween.scale(purse, new Vector3(0.2f, 0.2f, 0.2f), 0.5f);
            Tutorial.instance.offTutorial();
            LeanTween.move(purse, pursePositions[1].transform.position, 0.5f).setOnComplete(() =>
            {
                purse.SetActive(false);
                SMPOSMachine.Instance.resetMachineOfCustomerServed();
                gameManager.paymentDoneOfCustomer();
            });
           
        }
        /// <summary>
        /// Cleans up the payment objects by type. Cash notes are destroyed; a card is destroyed and
        /// the machine scaled down; in any other state each note is animated into the purse through
        /// ReturnCurrency.
        /// </summary>
        public void managerPayemnt()
        {
            noteRecievedCounter = 0;
            ///if payment is cash than destroy the notes
            if (paymentType == 0)
            {
                for (int i = 0; i < currencyNotes.Length; i++)
                {
                    if (currencyNotes != null)
                    {
                        Destroy(currencyNotes[i]);
                    }
                }
            }
            //else if payment is card than just scale it down
            else if (paymentType == 1 && PlayerPrefs.GetInt(GameConstants.unlockCrediteCardMachine, 0) == 1)
            {
                if (creditCard != null)
                {
                    Destroy(creditCard);
                }
                CreditCardMachine.Instance.scalDownMachine();
            }
            else
            {
                for (int i = 0; i < currencyNotes.Length; i++)
                {
                    ReturnCurrency._instance.recieveceMoney(currencyNotes[i]);
                }
            }
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
