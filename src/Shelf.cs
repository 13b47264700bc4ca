/*
 * Handles taps on shop objects in two modes: while isClickable it raises the static
 * onMachineClicked event with the object and its destinitionIndex; otherwise, if
 * itemOnCashCounterClickable is set, it flies the item from the counter to the trolley in two 1 s
 * legs, asks gameManager for the next belt item and destroys itself at the end.
 * onReachedDestination does nothing here and is overridden by Item.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class Shelf : MonoBehaviour, IPointerClickHandler
{
    public GameBoutiqueManager gameManager;

    public int priceOfItem;

    public Sprite spriteOfItem;

    public string nameOfItem;

    public int destinitionIndex;

    public bool isFree = true;

    public bool isClickable = true;

    public bool itemOnCashCounterClickable;


    public GameObject[] trollyPositions;
    public GameObject[] parent;

    public delegate void MachineEvent(GameObject instance, int destinition);
    /// <summary>
    /// Static, so one subscriber hears taps from every Shelf and Item; with no subscriber the tap
    /// is dropped.
    /// </summary>
    public static event MachineEvent onMachineClicked;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (isClickable)
        {
            //declares the event to the destinition position in the array destinition position. Destinition only means direction.
            if (onMachineClicked != null)
            {
                onMachineClicked(gameObject, destinitionIndex);
            }
        }
        else
        {
            if (itemOnCashCounterClickable)
            {
                // Cleared so a second click during the flight sends no further item.
                itemOnCashCounterClickable = false;
                SoundManager._instance.itemRecieveSound(1);
                Tutorial.instance.offTutorial();

                // Both parent and trollyPositions need at least two entries: index 0 for the first
                // leg, index 1 for the second.
                transform.SetParent(parent[0].transform);
                SoundManager._instance.popUpSound(1f);
                gameManager.sendNextItemOnRollingBelt();
                LeanTween.scale(gameObject, new Vector3(1.5f, 1.5f, 1.5f), 1f);
                LeanTween.move(gameObject, trollyPositions[0].transform.position, 1f).setOnComplete(() =>
                   {
                       transform.SetParent(parent[1].transform);
                       SoundManager._instance.popDownSound(1f);
                       LeanTween.scale(gameObject, new Vector3(1f, 1f, 1f), 1f);
                       LeanTween.move(gameObject, trollyPositions[1].transform.position, 1f).setOnComplete(() =>
                       {
                           // Clears any tween still on the object, such as the scale started with
                           // this move, before it is destroyed.
                           LeanTween.cancel(gameObject);
                           Destroy(gameObject);
                       });


                   });

            }



        }

    }

    public virtual void onReachedDestination()
    {

    }
}
