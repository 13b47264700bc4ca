/*
 * When a customer note is tapped, it turns flat and flies over 0.3 s to the slot CurrencyManager
 * assigned it. Only after it arrives is it destroyed and counted, and the last count starts change
 * giving.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace FarmCashier
{
    public class RecieveCurrencyClick : MonoBehaviour, IPointerClickHandler
    {

        public GameObject positionObject;
        // Start is called before the first frame update
        void Start()
        {

        }

        public void OnPointerClick(PointerEventData eventData)
        {
            SoundManager._instance.currencyNoteSound(1f);
            LeanTween.rotate(this.gameObject, new Vector3(0, 0, 0), 0.3f);
            LeanTween.move(this.gameObject, positionObject.transform.position, 0.3f).setOnComplete(() =>
            {
                Destroy(this.gameObject);
                if (CurrencyManager._instance.isAllNotesRecieved())
                {
                    CurrencyManager._instance.enbaleReturnCurrency();
                } 
            });
        }
    }
}
