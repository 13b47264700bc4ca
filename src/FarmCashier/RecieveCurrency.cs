/*
 * Accepts a note dropped on this slot only when its value equals the slot's own CurrencyValue. It
 * then destroys the note and counts it with CurrencyManager; once every note is counted, change
 * giving starts.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace FarmCashier
{
    public class RecieveCurrency : MonoBehaviour
    {

        // Start is called before the first frame update
        void Start()
        {
            
        }

        public void recieveceMoney(GameObject money)
        {
            // Exact double comparison; a note whose value does not match is left untouched.
            if (money.GetComponent<CurrencyValue>().currencyValue == transform.GetComponent<CurrencyValue>().currencyValue)
            {
                SoundManager._instance.currencyNoteSound(1f);
                Destroy(money);
                if (CurrencyManager._instance.isAllNotesRecieved())
                {
                    CurrencyManager._instance.enbaleReturnCurrency();
                }
            }
        }
        // Update is called once per frame
        void Update()
        {
            
        }
    }
}
