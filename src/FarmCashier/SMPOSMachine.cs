/*
 * Drives the cashier's calculator for one customer's basket. assignItemToCalculator loads an
 * item's price as a string of digits, and ButtonPressed accepts only the next expected digit. Once
 * every digit is typed, the plus key (OperatorPressed 1) adds the price to the running total and
 * flags the item for the basket. Scanned items skip typing: scannedInformation adds their price
 * directly. When canPressTotal is set, no item is pending and the total matches totalPriceOfItem,
 * the total key (14) works out the notes the customer hands over and the change, and passes them
 * to the CurrencyManager. The clear key (3) and ResetMachine restore the typing state.
 */
namespace FarmCashier
{
    // this is the cashier machine

    using UnityEngine;
    using UnityEngine.UI;
    using System.Collections.Generic;
    using System.Collections;

    public class SMPOSMachine : MonoBehaviour
    {
        /// <summary>
        /// Set by the first instance to wake; a later instance leaves it pointing at the first.
        /// </summary>
        public static SMPOSMachine Instance;

        /// <summary>
        /// Filled by GetCustomerCash with the notes the customer pays with, largest first.
        /// </summary>
        public List<double> cashGivenByCustomer = new List<double>();
        public Text totalPrice;
        public Text enteredPrice;

        public Text cashierMachineText;

        bool decimalPoint = false;

        [HideInInspector]
        int beforeDecimal, afterDecimal;

        public float totalPriceOfItem;

        public GameObject currentItem;
        public GameObject plusButton, equalToButton;

        /// <summary>
        /// The expected price as characters, matched one at a time against key presses;
        /// charArrayIdex is the position of the next expected character.
        /// </summary>
        public char[] priceOfCurrentItemInCharString;
        public int priceOfCurrentItem;

        /// <summary>
        /// Kept in descending order: CurrencyBreakDownList takes the largest notes first, and
        /// FindImediateGreater reads the list backwards as ascending.
        /// </summary>
        public List<float> currencyNotes = new List<float>()
    {  100f,
        50f,
        20f,
        10f,
        5f,
        2f,
        1f };

        public bool canPressTotal, canPressPlus;

        [Header("UI Stuff")]
        public Text wrongText;

        [Header("Other Variables")]
        public string value;

        public int charArrayIdex;

        public bool isButtonsOn = true;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
        }

        public void changeTextOfCalculatorScreen(string textToShow)
        {
            enteredPrice.text = textToShow;
        }

        /// <summary>
        /// Maps 0 to 9 to their digit characters and 10 to the decimal point; any other number
        /// gives 'x'.
        /// </summary>
        public char ConvertToChar(int digit)
        {
            switch (digit)
            {
                case 0:
                    return '0';

                case 1:
                    return '1';

                case 2:
                    return '2';

                case 3:
                    return '3';

                case 4:
                    return '4';

                case 5:
                    return '5';

                case 6:
                    return '6';

                case 7:
                    return '7';

                case 8:
                    return '8';

                case 9:
                    return '9';

                case 10:
                    return '.';

                default:
                    return 'x';
            }
        }

        public void assignItemToCalculator(GameObject itemToAssign)
        {
            currentItem = itemToAssign;
            priceOfCurrentItem = currentItem.GetComponent<Item>().priceOfItem;

            // An int price has no decimal point, so only digits are expected; a price of 25
            // becomes {'2','5'}.
            priceOfCurrentItemInCharString = priceOfCurrentItem.ToString().ToCharArray();
            charArrayIdex = 0;
            enteredPrice.text = "Enter Price of Item!";
            value = string.Empty;
            // Both operator keys stay blocked until this item's price has been typed in full.
            canPressPlus = false;
            canPressTotal = false;
        }

        private IEnumerator doOffWrongText(float time)
        {
            yield return new WaitForSeconds(time);
            wrongText.enabled = false;
        }

        public void ButtonPressed(string key)
        {
            if (isButtonsOn)
            {
                SoundManager._instance.calculatorSound(1);

                char[] temp = key.ToCharArray();

                SoundManager._instance.calculatorSound(1);

                for (int i = 0; i < temp.Length; i++)
                {
                    // Presses after the full price has been typed do nothing, since the index has
                    // reached the end.
                    if (charArrayIdex < priceOfCurrentItemInCharString.Length)
                    {
                        // Only the first character of key is compared with the next expected
                        // digit. Example: for price 25, pressing "2" then "5" shows 25 and enables
                        // plus; pressing "3" first leaves the text unchanged and flashes wrongText
                        // for 0.1 seconds.
                        if (priceOfCurrentItemInCharString[charArrayIdex] == temp[0])
                        {
                            value += temp[i];
                            enteredPrice.text = value;
                            charArrayIdex++;

                            if (charArrayIdex == priceOfCurrentItemInCharString.Length)
                            {
                                Tutorial.instance.MoveHandOnPositionAndClick(plusButton);
                                canPressPlus = true;
                            }
                        }
                        else
                        {
                            SoundManager._instance.wrongPickSound(1);
                            wrongText.enabled = true;
                            StartCoroutine(doOffWrongText(0.1f));
                        }
                    }
                }
            }
        }

        public void OperatorPressed(int press)
        {
            // Key codes handled here: 1 is plus, 14 is total and 3 is clear.
            if (press == 1 && canPressPlus)
            {
                SoundManager._instance.calculatorSound(1);

                float firstValue = priceOfCurrentItem;
                float secondValue;

                // float.Parse throws on text that is not a number, such as the prompt written by
                // assignItemToCalculator.
                secondValue = float.Parse(enteredPrice.text);

                if (secondValue == firstValue) // The Price of Item is correct
                {
                    /* Reseting value of these two variables are important */
                    beforeDecimal = 0;
                    afterDecimal = 0;
                    decimalPoint = false; // Reset the decimal place to none
                    canPressPlus = false; // The next plus waits for the next item's price

                    enteredPrice.text = "0";
                    if (currentItem != null)
                    {
                        currentItem.GetComponent<Item>().sendItemInBasket = true;
                    }

                    Tutorial.instance.offTutorial();
                    Tutorial.instance.MoveHandOnPositionAndClick(currentItem);
                }

                // The typed price is added to the running total shown in totalPrice; a total of 30
                // and an item of 25 show 55.
                float totalPriceTemp = float.Parse(totalPrice.text);
                totalPriceTemp = totalPriceTemp + secondValue;
                totalPrice.text = totalPriceTemp.ToString();
            }
            else
            {
                // Every press other than an allowed plus lands here, including total and clear,
                // and only schedules wrongText to be switched off.
                StartCoroutine(doOffWrongText(0.1f));
            }

            // Total needs every item processed (currentItem null), canPressTotal set, and the
            // displayed total equal to the bill set through changeTotalPriceOfItems.
            if (press == 14 && canPressTotal && currentItem == null && float.Parse(totalPrice.text) == totalPriceOfItem)
            {
                /* Validate customer has put all items on POS Machine, then allow to get money from customer */
                canPressTotal = false;
                isButtonsOn = true;
                SoundManager._instance.calculatorSound(1);

                Tutorial.instance.offTutorial();

                float calculatorValue = float.Parse(enteredPrice.text);
                float totalPriceValue = float.Parse(totalPrice.text);
                // Builds the customer's payment for the bill; the change is the sum of those notes
                // minus the bill, so a bill of 45 is paid with 20, 20, 10 and gets 5 back.
                GetCustomerCash(totalPriceOfItem, 0, true);
                float remainingBalance = totalPriceValue - calculatorValue;

                enteredPrice.text = "BALANCE : " + remainingBalance.ToString();
                cashierMachineText.text = "BALANCE : " + remainingBalance.ToString();

                double sumOfCustomerCash = GetSum(cashGivenByCustomer);
                double returnAmmount = sumOfCustomerCash - totalPriceOfItem;

                CurrencyManager._instance.setValuesOfCurrencyManager(cashGivenByCustomer, totalPriceOfItem, returnAmmount);

                // The keypad stays locked after a total until ResetMachine, directly or through
                // the clear key, turns it back on.
                isButtonsOn = false;
            }

            // press = clear
            if (press == 3)
            {
                SoundManager._instance.calculatorSound(1);
                ResetMachine();
            }
        }

        /// <summary>
        /// Restores the typing state but keeps the running total; resetMachineOfCustomerServed also
        /// zeroes the total for the next customer.
        /// </summary>
        public void ResetMachine()
        {
            isButtonsOn = true;
            enteredPrice.text = "0";
            cashierMachineText.text = string.Empty;
            beforeDecimal = 0;
            afterDecimal = 0;
            decimalPoint = false;
            canPressPlus = false;
            canPressTotal = false;
            charArrayIdex = 0;
            value = string.Empty;
        }

        public void resetMachineOfCustomerServed()
        {
            totalPrice.text = "0";
            ResetMachine();
        }

        #region Logic for getting cash

        /// <summary>
        /// Expects a bill of at least 1, so the breakdown has a last note to read. With
        /// shouldReturn, the smallest note is replaced by the next larger one so the customer
        /// overpays: 45 breaks into 20, 20, 5 and the 5 becomes 10. If the last note is already
        /// 100, the lookup gives 0.
        /// </summary>
        private void GetCustomerCash(float bill, int currentCurrency, bool shouldReturn)
        {
            cashGivenByCustomer = CurrencyBreakDownList(bill, currencyNotes);

            if (shouldReturn)
            {
                double difference = cashGivenByCustomer[cashGivenByCustomer.Count - 1];
                double imediateHigherAmount = FindImediateGreater(difference, currencyNotes);

                cashGivenByCustomer.RemoveAt(cashGivenByCustomer.Count - 1);
                cashGivenByCustomer.Add(imediateHigherAmount);
            }
        }

        private double GetSum(List<double> list)
        {
            double sum = 0;
            for (int i = 0; i < list.Count; i++)
            {
                sum += list[i];
            }
            return sum;
        }

        /// <summary>
        /// Greedy split of bill into the notes in currency, from largest to smallest, rounding each
        /// step to two decimals and taking whole notes only. Trace for 45: 100 and 50 give less
        /// than one note; 20 gives 2.25 with remainder 5, so two 20s are added and amount becomes
        /// 5; 10 gives 0.5; 5 gives one note and amount becomes 0. Result: 20, 20, 5. Any fraction
        /// below the smallest note is left out.
        /// </summary>
        public List<double> CurrencyBreakDownList(float bill, List<float> currency)
        {
            float amount = bill;
            List<double> notes = new List<double>();

            for (int i = 0; i < currency.Count; i++)
            {
                // Get the number of notes of the currency, as 45/50 = 0.9
                float numOfNote = (float)System.Math.Round(amount / currency[i], 2, System.MidpointRounding.ToEven);

                // Get remainder of the curreny as  45%50 = 45
                float remainder = (float)System.Math.Round(amount % currency[i], 2, System.MidpointRounding.ToEven);

                // For just checking if there is any Whole or not.
                if (numOfNote >= 1.0f)
                {
                    float notesWithoutRemainder = (float)System.Math.Round((amount - remainder) / currency[i], 2, System.MidpointRounding.ToEven);

                    for (int j = 0; j < notesWithoutRemainder; j++)
                    {
                        notes.Add(System.Math.Round(currency[i], 2, System.MidpointRounding.ToEven));
                    }

                    // Now, set the value of amount to remainder, as the numNote consumes all its amount of whole.
                    amount = (float)System.Math.Round(amount - (notesWithoutRemainder * currency[i]), 2, System.MidpointRounding.ToEven);
                }
            }

            return notes;
        }

        /// <summary>
        /// The notes are stored in descending order, so reading from the end visits them smallest
        /// first and the first one above amount is the smallest greater note: for 5 it checks 1, 2
        /// and 5, then returns 10. Returns 0 when no note is larger.
        /// </summary>
        private double FindImediateGreater(double amount, List<float> arr)
        {
            // It is also assumed that the greater element
            // exists in the array.

            for (int i = (arr.Count - 1); i >= 0; i--) // Find in reverse because we need it in descending order
            {
                if (arr[i] > amount)
                {
                    return arr[i];
                }
            }

            // Can't find
            return 0;
        }

        #endregion Logic for getting cash

        public void changeEnteredText(string text)
        {
            enteredPrice.text = text;
            cashierMachineText.text = text;
        }

        public void changeTotalPriceOfItems(float totalPrice)
        {
            totalPriceOfItem = totalPrice;
        }

        /// <summary>
        /// Scanner path: adds the price to the running total without typing and leaves plus
        /// disabled. After 0.3 seconds, scanneToturial flags the current item for the basket and
        /// points the tutorial hand at it.
        /// </summary>
        public void scannedInformation(int price)
        {
            canPressPlus = false;
            float firstValue = price;
            /* Reseting value of these two variables are important */
            beforeDecimal = 0;
            afterDecimal = 0;
            decimalPoint = false; // Reset the decimal place to none

            enteredPrice.text = "0";

            float totalPriceTemp = float.Parse(totalPrice.text);
            totalPriceTemp = totalPriceTemp + firstValue;
            totalPrice.text = totalPriceTemp.ToString();

            StartCoroutine(scanneToturial());
        }

        private IEnumerator scanneToturial()
        {
            yield return new WaitForSeconds(0.3f);
            if (currentItem != null)
            {
                currentItem.GetComponent<Item>().sendItemInBasket = true;
            }

            Tutorial.instance.offTutorial();
            Tutorial.instance.MoveHandOnPositionAndClick(currentItem);
        }
    }
}
