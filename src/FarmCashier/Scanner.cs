/*
 * Acts as the checkout scanner once isunlocked is set: any Item entering its 2D trigger is marked
 * scanned, its price is sent to the GameManager, and the item slides back to its originalPsoition
 * over 0.3 seconds. The first child is shown while the item moves and switched off when the tween
 * completes.
 */
namespace FarmCashier
{
    using UnityEngine;

    public class Scanner : MonoBehaviour
    {
        public bool isunlocked;

        public GameManager gameManager;

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (isunlocked)
            {
                if (other.GetComponent<Item>() != null)
                {
                    transform.GetChild(0).gameObject.SetActive(true);
                    other.GetComponent<Item>().isScanned = true;
                    gameManager.scannedInformation(other.GetComponent<Item>().priceOfItem);
                    LeanTween.move(other.gameObject, other.GetComponent<Item>().originalPsoition.transform.position, 0.3f).setOnComplete(() =>
                    {
                        transform.GetChild(0).gameObject.SetActive(false);
                    });
                }
            }
        }
    }
}
