/*
 * Gives one tray note as change when it is tapped, as long as its value does not exceed the
 * remainder CurrencyManager holds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace FarmCashier
{
    public class ReturnCurrencyClick : MonoBehaviour, IPointerClickHandler
    {
        [Header("Managers")]
        public CurrencyManager currencyManager;
        public GameObject positionObject;
        public double noteValue;
        public double cashToReturn;
        // Start is called before the first frame update
        void Start()
        {

        }
        public void OnPointerClick(PointerEventData eventData)
        {
            noteValue = transform.GetComponent<CurrencyValue>().currencyValue;
            cashToReturn = CurrencyManager._instance.getReturnCash();
            Debug.Log(cashToReturn);
            // A note larger than the remainder is ignored. With a remainder of 37, a 20 note
            // leaves 17, which returnCashUpdate stores and uses to hint the next note, or to
            // finish once it reaches 0.
            if ( cashToReturn >= noteValue)
            {
                double cash = cashToReturn - noteValue;
                CurrencyManager._instance.returnCashUpdate(cash);
                // Scale and colour are reset before ReturnCurrency animates the note into the
                // purse and back to its slot.
                transform.localScale = Vector3.one;
                SoundManager._instance.pickItemsSound(1f);
                GetComponent<Image>().color = new Color(1f, 1f, 1f);
                currencyManager.purse.GetComponent<ReturnCurrency>().recieveceMoney(this.gameObject);
                
            }
        }
        // Update is called once per frame
        void Update()
        {

        }
    }
}
