/*
 * Represents one shelf product and its copies on the counter. Clicking a shelf original, one that
 * can still make clones, spawns a priced copy and hands it to ItemManager for the counter. A copy
 * that can go to the basket flies there on click. A copy that is neither able to clone nor scanned
 * can be dragged, and it snaps back to originalPsoition when released.
 */
namespace FarmCashier
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.EventSystems;

    public class Item : MonoBehaviour, IPointerClickHandler, IDragHandler, IEndDragHandler
    {

        [Header("Manager")]
        public ItemManager itemManager;

        [Header("UI")]
        public Sprite spriteOfItem;
        /// <summary>
        /// Smaller picture shown in a customer's order bubble.
        /// </summary>
        public Sprite spriteForOrderBox;

        [Header("GameObject")]
        public GameObject itemClone;
        public GameObject originalPsoition;

        [Header("Other Variables")]
        public string nameOfItem;
        public int priceOfItem;
        /// <summary>
        /// True only on shelf originals. Copies have it cleared, so clicking them never clones
        /// again and dragging applies only to them.
        /// </summary>
        public bool canMakeClone;
        public bool sendItemInBasket;

        public bool isLocked;
        public bool isScanned;

        public TypeOfItem typeOfITem;

        void Start()
        {

        }

        public void generatePrices()
        {
            // The int overload excludes the upper bound, giving a price from 5 to 19.
            priceOfItem = Random.Range(5, 20);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            SoundManager._instance.buttonSound(1f);
            if (itemManager.isTableCounterFree() && canMakeClone)
            {
                Tutorial.instance.offTutorial();
                itemClone = Instantiate(this.gameObject, this.transform.position, Quaternion.identity);
                GameObject priceTag = Instantiate(itemManager.priceTag, this.transform.position, Quaternion.identity);

                itemClone.transform.SetParent(itemManager.parentOfItems.transform);

                priceTag.SetActive(true);
                priceTag.transform.SetParent(itemClone.transform);
                priceTag.transform.localScale = Vector3.one;
                priceTag.transform.GetChild(0).GetComponent<Text>().text = "$" + priceOfItem.ToString();


                itemClone.GetComponent<Image>().sprite = spriteOfItem;
                itemClone.GetComponent<Image>().SetNativeSize();
                itemClone.transform.localScale = Vector3.one;
                itemClone.transform.position = this.transform.position;
                // Instantiate copies the original's fields, so the copy would also clone itself if
                // this flag were not cleared.
                itemClone.GetComponent<Item>().canMakeClone = false;
                itemManager.sendItemOnCounter(itemClone);
            }
            else if (sendItemInBasket)
            {
                Tutorial.instance.offTutorial();
                LeanTween.scale(this.gameObject, new Vector3(0.7f, 0.7f, 0.7f), 0.6f);
                // The first basket point is the entry point. The item shrinks on the way, then
                // moves on to its slot.
                LeanTween.move(this.gameObject, itemManager.positionsOfBasket[0].position, 0.6f).setOnComplete(() =>
                {
                    itemManager.itemWentInToBaaket(this.gameObject);
                    LeanTween.scale(this.gameObject, new Vector3(0.5f, 0.5f, 0.5f), 0.6f);
                    // Adds 1 because index 0 is the entry point, so slots start at index 1.
                    int positionNumber = itemManager.getNumberForPosition() + 1;
                    LeanTween.move(this.gameObject, itemManager.positionsOfBasket[positionNumber].position, 0.6f);
                    itemManager.counterOfBasketPosition++;
                });


            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (!canMakeClone && !isScanned)
            {
                LeanTween.move(this.gameObject, originalPsoition.transform.position, 0.3f);
            }

        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!canMakeClone && !isScanned)
            {
                // Follows the pointer in world space. z is set to 100.
                Vector3 vec = new Vector3(Camera.main.ScreenToWorldPoint(eventData.position).x, Camera.main.ScreenToWorldPoint(eventData.position).y, 0);
                vec.z += 100;
                this.transform.position = vec;
            }
        }


    }

}
