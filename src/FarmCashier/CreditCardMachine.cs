/*
 * Runs a card payment step: tapping the card hands it to the machine, which tweens it up to
 * upperLayer and down to lowerLayer, returns it through ReturnCurrency, shows the entry screen and
 * opens the keypad. Keys are accepted only when they match the next digit of totalPrice, so the
 * screen can hold only a prefix of the price; once every digit is in, OK is armed and comparePrice
 * pays the bill, sliding the machine away and playing the receipt animation. assignTotalAmount
 * must run before any key press, since digitEntered reads the digit array it builds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FarmCashier
{
    public class CreditCardClick : MonoBehaviour, IPointerClickHandler
    {
        public CreditCardMachine creditCardMachine;
        // Use this for initialization
        void Start()
        {

        }
        public void OnPointerClick(PointerEventData eventData)
        {
            SoundManager._instance.currencyNoteSound(1);

            LeanTween.rotate(gameObject, new Vector3(0, 0, 0), 0.3f);
            creditCardMachine.moveCreditCard(gameObject);
        }
    }



    public class CreditCardMachine : MonoBehaviour
    {

        public GameObject lowerLayer;
        public GameObject upperLayer;
        public bool canPressButtons;

        public static CreditCardMachine Instance;

        [Header("UI Stuff")]
        public Text wrongText;
        public Text enterAmountText;

        [Header("Other Variables")]
        public string value;
        /// <summary>
        /// Digits of totalPrice in order, e.g. 42 gives '4','2'; charArrayIdex is the position of
        /// the next digit expected and value holds the digits accepted so far.
        /// </summary>
        public char[] priceOfCurrentItemInCharString;
        public int totalPrice;
        public int charArrayIdex;
        public bool canPressOKbutton;
        private bool calculatorWasActive;
        public bool isSwapped;

        public GameObject CashRecipt;

        public GameObject creditCard;

        public GameObject machinePosition;

        public GameObject okButton;

        public Sprite frontView, slideView;
        
        private bool error = true;

        public Text screenText;

        bool isDecimal;

        int beforeDecimal, afterDecimal;
        void Start()
        {
            isDecimal = false;
            beforeDecimal = afterDecimal = 0;
            screenText.text = string.Empty;
        }

        void Awake()
        {
            // Only the first machine to wake becomes Instance; later ones leave it pointing at the
            // first.
            if (Instance == null)
            {
                Instance = this;
            }
        }

        public void assignTotalAmount(int amount)
        {
            totalPrice = amount;
            priceOfCurrentItemInCharString = totalPrice.ToString().ToCharArray();

            charArrayIdex = 0;
            value = string.Empty;
        }

        public void moveCreditCard(GameObject creditCardEnter)
        {

            creditCard = creditCardEnter;
            Tutorial.instance.offTutorial();
            // The swipe is two chained 1 s moves: up to upperLayer, then tilted and moved down to
            // lowerLayer, after which the keypad opens.
            LeanTween.move(creditCard, upperLayer.transform.position, 1f).setOnComplete(() =>
            {

                LeanTween.rotate(creditCard, new Vector3(-35, 67, 10), 0.1f);
                SoundManager._instance.creditCardswipSound(1f);
                // Disabling the click component stops further pointer clicks on the card from
                // reaching the machine once the swipe is under way.
                creditCard.GetComponent<CreditCardClick>().enabled = false;
                LeanTween.move(creditCard, lowerLayer.transform.position, 1f).setOnComplete(() =>
                {
                    LeanTween.rotate(creditCard, new Vector3(0, 0, 90), 0.2f);
                    ReturnCurrency._instance.recieveCreditCard(creditCard);
                    CardSwipped();
                    canPressButtons = true;
                    isSwapped = false;
                });

            });
        }
        


        /// <summary>
        /// Clears the entry back to the first digit and shows 0; the digits already typed must be
        /// entered again.
        /// </summary>
        public void clearButtonOfCreditCard()
        {
            canPressButtons = true;
            screenText.text = "0";
            beforeDecimal = 0;
            afterDecimal = 0;
            charArrayIdex = 0;
            value = string.Empty;
        }

        public void HideBigMachine()
        {

        }

        public void PayByCreditCard()
        {

        }

        public void CardSwipped()
        {

            transform.GetComponent<Image>().sprite = frontView;
            enterAmountText.enabled = true;
            screenText.text = string.Empty;
        }

        /// <summary>
        /// Reached from comparePrice after a match; it sends the machine back to machinePosition at
        /// 0.3 scale, blocks the keypad and plays the receipt, with the tutorial hand pointing at
        /// the receipt.
        /// </summary>
        public void billPaid()
        {
            LeanTween.move(transform.gameObject, machinePosition.transform.position, 0.3f);
            transform.GetComponent<Image>().sprite = slideView;
            LeanTween.scale(transform.gameObject, new Vector3(0.3f, 0.3f, 0.3f), 0.3f);

            if (calculatorWasActive)
            {
                calculatorWasActive = false;
            }

            Tutorial.instance.MoveHandOnPositionAndClick(CashRecipt);
            canPressButtons = false;
            SoundManager._instance.reciptOutSound(1f);
            CashRecipt.SetActive(true);
            CashRecipt.GetComponent<Animation>().Play();
        }

        /// <summary>
        /// Same slide back as billPaid, but it hides the receipt and leaves the keypad flags as
        /// they are.
        /// </summary>
        public void scalDownMachine()
        {
            LeanTween.move(transform.gameObject, machinePosition.transform.position, 0.3f);
            LeanTween.scale(transform.gameObject, new Vector3(0.3f, 0.3f, 0.3f), 0.3f);
            transform.GetComponent<Image>().sprite = slideView;
            CashRecipt.SetActive(false);
        }

        void Update()
        {

        }

        /// <summary>
        /// Parses the screen text, so it relies on canPressOKbutton being set only after a full
        /// entry, when the screen holds exactly the digits of totalPrice: "42" parses to 42 and
        /// matches.
        /// </summary>
        public void comparePrice()
        {
            if (canPressOKbutton)
            {
                var currentPriceToCompare = float.Parse(screenText.text);

                if (currentPriceToCompare == totalPrice)
                {
                    // On a match the entry state and screen are cleared before the bill is paid,
                    // and canPressOKbutton is dropped so OK works once per amount.
                    isDecimal = false;
                    beforeDecimal = afterDecimal = 0;
                    screenText.text = string.Empty;
                    Tutorial.instance.offTutorial();

                    billPaid();
                    canPressOKbutton = false;

                }
            }

        }

        public void digitEntered(string key)
        {
            if (canPressButtons)
            {
                SoundManager._instance.calculatorSound(1);
                var keyArray = key.ToCharArray();

                SoundManager._instance.calculatorSound(1.0f);
                for (int i = 0; i < keyArray.Length; i++)
                {
                    // Once every digit is in, charArrayIdex equals the length and further keys add
                    // nothing to the screen.
                    if (charArrayIdex < priceOfCurrentItemInCharString.Length)
                    {
                        // Trace for totalPrice 42: key "4" matches index 0 and the screen shows 4;
                        // key "7" is rejected with the wrong sound and text; key "2" completes 42,
                        // points the tutorial hand at OK and arms it.
                        if (priceOfCurrentItemInCharString[charArrayIdex] == keyArray[0])
                        {
                            enterAmountText.enabled = false;
                            value += keyArray[i];
                            screenText.text = value;
                            charArrayIdex++;
                            if (charArrayIdex == priceOfCurrentItemInCharString.Length)
                            {
                                Tutorial.instance.MoveHandOnPositionAndClick(okButton);
                                canPressOKbutton = true;
                            }
                        }

                        else
                        {
                            SoundManager._instance.wrongPickSound(1f);

                            wrongText.enabled = true;

                            // The wrong-key text is hidden again 0.1 s later.
                            StartCoroutine(doOffWrongText(0.1f));
                        }
                    }



                }
            }
        }

        IEnumerator doOffWrongText(float time)
        {
            yield return new WaitForSeconds(time);
            wrongText.enabled = false;
        }
    }




}
