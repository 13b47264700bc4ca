/*
 * One lockable shop item, bound to its own GameObject by the manager's assignObject call. A click
 * opens the purchase dialogue only for items marked available in PlayerPrefs or flagged
 * isAlreadyAvaliable. unlockItem records the purchase under the object's name and plays a bump
 * with particles, while itemHasBeenUnlocked only applies the unlocked look.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FarmCashier
{
    public class UnlokingItem : MonoBehaviour
    {
        [Header("Manager")]
        public UnlockingItemManager unlockingItemManager;

        [Header("GameObjects")]
        public GameObject objectToUnlock;
        public GameObject objectNecessaryForRunScript;
        public GameObject particles;

        [Header("Other Variables")]
        public int itemOfPrice;
        public bool isUnlockAutometically;
        public bool isAlreadyAvaliable;
        public int parentNumber;

        // Start is called before the first frame update
        void Start()
        {

        }

        public void assignObject() 
        {
            objectToUnlock = gameObject;
        }

        public void unlockItem()
        {
            // Guarded by the stored key, so a second call for an item already bought does nothing.
            if (PlayerPrefs.GetInt(transform.name + "ItemUnlocked", 0) == 0) 
            {
                unlockingItemManager.enableParent(parentNumber);
                commonThings();
                // The particles are turned off and moved before the bump, then turned on again
                // when it ends, so the effect restarts at the item.
                particles.SetActive(false);
                SoundManager._instance.itemUnlockSound(1);
                PlayerPrefs.SetInt(transform.name + "ItemUnlocked", 1);
                particles.transform.position = objectToUnlock.transform.position;
                LeanTween.scale(objectToUnlock, new Vector3(1.2f, 1.2f, 1.2f), 0.3f).setOnComplete(() => 
                {
                    LeanTween.scale(objectToUnlock, Vector3.one, 0.3f);
                    particles.SetActive(true);
                });
            }
        }

        public void clickOnLockToUnlockItem()
        {
            if (PlayerPrefs.GetInt(transform.name + "ItemAvailabletoUnlock", 0) == 1 || isAlreadyAvaliable) 
            {
                SoundManager._instance.buttonSound(1);
                unlockingItemManager.selectedItemName = this.gameObject;
                unlockingItemManager.popInDialogueOfUnlockItem(itemOfPrice);
            }
        }

        public void itemHasBeenUnlocked()
        {
            commonThings();
        }

        public void commonThings() 
        {
            // The white colour and raycast target make the item look usable and receive clicks;
            // Item.isLocked is cleared and this component is disabled.
            objectToUnlock.GetComponent<Image>().color = new Color(1f, 1f, 1f);
            objectToUnlock.GetComponent<Image>().raycastTarget = true;
            objectToUnlock.GetComponent<Item>().isLocked = false;
            objectToUnlock.SetActive(true);
            GetComponent<UnlokingItem>().enabled = false;
        }

        void Update()
        {
            
        }
    }
}
