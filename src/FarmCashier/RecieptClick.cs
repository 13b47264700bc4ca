/*
 * Turns a tap on a receipt into a button sound and hands the receipt to the RecieveRecipt on the
 * manager's purse, which animates it in and closes the payment.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace FarmCashier
{
    public class RecieptClick : MonoBehaviour, IPointerClickHandler
    {
        public CurrencyManager currencyManager;
        public GameObject positionObject;
        // Start is called before the first frame update
        void Start()
        {

        }

        public void OnPointerClick(PointerEventData eventData)
        {
            SoundManager._instance.buttonSound(1f);
            currencyManager.purse.GetComponent<RecieveRecipt>().recieveceRecipt(this.gameObject);  
        }
    }
}
