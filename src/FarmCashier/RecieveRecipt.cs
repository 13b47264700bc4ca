/*
 * Animates a tapped receipt into the purse, then ends the payment. The receipt flies to child 2
 * over 0.2 to 0.3 s, and the coroutine shows child 0 and moves it on to child 1 in the same time.
 * It then turns invisible while it snaps to its own positionObject, and after 0.2 s gets its
 * opacity back, is deactivated, and CurrencyManager.putPurseBack is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FarmCashier
{
    public class RecieveRecipt : MonoBehaviour
    {
        public static RecieveRecipt _instance;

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
        public void recieveceRecipt(GameObject reciept)
        {
            Tutorial.instance.offTutorial();
            var randomWait = Random.Range(0.2f, 0.3f);
            SoundManager._instance.popUpSound(1f);
            LeanTween.move(reciept, transform.GetChild(2).position, randomWait);
            StartCoroutine(moveMoneyInPurse(randomWait, reciept));
        }
        IEnumerator moveMoneyInPurse(float wait, GameObject recipt)
        {
            yield return new WaitForSeconds(wait);
            transform.GetChild(0).gameObject.SetActive(true);
            LeanTween.move(recipt, transform.GetChild(1).position, wait);

            yield return new WaitForSeconds(wait);

            LeanTween.rotate(recipt, new Vector3(0, 0, 0), 0.1f);
            // Color is a struct, so the copy is changed and assigned back. Alpha is restored
            // before deactivation so the receipt is visible the next time it is shown.
            Color opacityOfImage = recipt.GetComponent<Image>().color;
            opacityOfImage.a = 0;
            recipt.GetComponent<Image>().color = opacityOfImage;
            LeanTween.move(recipt.gameObject, recipt.GetComponent<RecieptClick>().positionObject.transform.position, 0.1f);

            yield return new WaitForSeconds(0.2f);
            opacityOfImage.a = 1;
            recipt.GetComponent<Image>().color = opacityOfImage;
            recipt.SetActive(false);
            Tutorial.instance.offTutorial();
            CurrencyManager._instance.putPurseBack();
        }
        // Update is called once per frame
        void Update()
        {

        }
    }
}
