/*
 * Animates change notes and the card into the purse. Each object shrinks to 0.6, turns 90 degrees
 * and moves to child 2, then moves to child 1 in the same time while child 0 is shown, and is
 * finally turned flat. A card is destroyed at that point. A note goes invisible, slides back to
 * its tray slot in 0.1 s and regains full size and opacity, so the same tray note can be given
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FarmCashier
{
    public class ReturnCurrency : MonoBehaviour
    {
        public static ReturnCurrency _instance;



        /// <summary>
        /// Shared by every call, so the note's final scale tween uses whatever value the latest
        /// call stored.
        /// </summary>
        private float randomWait;
        // Start is called before the first frame update
        void Start()
        {

        }

        void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
            }

        }
        public void recieveceMoney(GameObject money)
        {
            SoundManager._instance.currencyNoteSound(1f);
            randomWait = Random.Range(0.2f, 0.3f);
            LeanTween.scale(money, new Vector3(0.6f, 0.6f, 0.6f), randomWait);
            LeanTween.rotate(money, new Vector3(0, 0, 90), randomWait);
            LeanTween.move(money, transform.GetChild(2).position, randomWait);
            StartCoroutine(moveMoneyInPurse(randomWait, money));
        }

        public void recieveCreditCard(GameObject creditCard)
        {
            // Cards take 1 to 1.3 s per leg, slower than the 0.2 to 0.3 s used for notes.
            randomWait = Random.Range(1f,1.3f);
            LeanTween.scale(creditCard, new Vector3(0.6f, 0.6f, 0.6f), randomWait);
            LeanTween.rotate(creditCard, new Vector3(0, 0, 90), randomWait);
            LeanTween.move(creditCard, transform.GetChild(2).position, randomWait);
            StartCoroutine(moveMoneyInPurse(randomWait, creditCard));
        }
        IEnumerator moveMoneyInPurse(float wait, GameObject money)
        {
            yield return new WaitForSeconds(wait);
            transform.GetChild(0).gameObject.SetActive(true);
            LeanTween.move(money, transform.GetChild(1).position, wait);

            yield return new WaitForSeconds(wait);

            LeanTween.rotate(money, new Vector3(0, 0, 0), 0.1f);

            // Objects with CreditCardClick are treated as cards; anything else must carry
            // ReturnCurrencyClick for its slot.
            if(money.GetComponent<CreditCardClick>() != null)
            {
                Destroy(money);
            }
            else
            {
                money.GetComponent<Image>().color = new Color(1f,1f,1f,0);
                LeanTween.move(money.gameObject, money.GetComponent<ReturnCurrencyClick>().positionObject.transform.position, 0.1f).setOnComplete(() =>
                {
                    LeanTween.scale(money, new Vector3(1f, 1f, 1f), randomWait);
                    money.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                });
            }
            
            
            // Child 0 is hidden as soon as the last leg starts, without waiting for the 0.1 s
            // slide.
            transform.GetChild(0).gameObject.SetActive(false);
        }
        // Update is called once per frame
        void Update()
        {

        }
    }
}
