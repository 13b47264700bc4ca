/*
 * Feeds items one at a time along an animated conveyor: assignItemsToCashCounter collects a
 * parent's children, totals their Item prices and sends the first. Each send grows the head item
 * and cycles belt sprites while it travels to stopPosition, then stops the belt, calls
 * changeStateToNormal, reveals the item's first child at the stop point and drops the head. The
 * next item moves only on a further sendItemOnRollingBelt call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CashCounter : MonoBehaviour
{
    public GameBoutiqueManager gameManager;

    [Header("List")]
    public List<GameObject> items = new List<GameObject>();

    [Header("GameObjects")]
    public GameObject stopPosition;
    public GameObject tagPosition;
    public int totalPriceOfItems;

    public Sprite[] beltImages;
    public Coroutine beltCoroutine;
    public int beltCounter;

    private void Start()
    {
        beltCounter = beltImages.Length - 1;
    }

    public void assignItemsToCashCounter(GameObject itemParent)
    {
        items.Clear();
        totalPriceOfItems = 0;

        // Every child must carry an Item component; three children priced 5, 9 and 14 give
        // totalPriceOfItems 28.
        for (int i = 0; i < itemParent.transform.childCount; i++)
        {
            items.Add(itemParent.transform.GetChild(i).gameObject);
            totalPriceOfItems = totalPriceOfItems + (items[i].GetComponent<Item>().priceOfItem);
        }

        sendItemOnRollingBelt();
    }

    public void sendItemOnRollingBelt()
    {
        if (items.Count > 0)
        {
            items[0].transform.localScale = new Vector3(2f, 2f, 2f);
            beltCoroutine = StartCoroutine(moveBelt());

            LeanTween.move(items[0], stopPosition.transform.position, 2f).setOnComplete(() =>
            {

                StopCoroutine(beltCoroutine);

                gameManager.changeStateToNormal();

                // items[0] is read again when the tween ends, so the head of the list must still
                // be the flying item at that point.
                items[0].transform.GetChild(0).transform.position = stopPosition.transform.position;
                items[0].transform.GetChild(0).localScale = new Vector3(0.5f, 0.5f, 0.5f);
                items[0].transform.GetChild(0).gameObject.SetActive(true);
                items.RemoveAt(0);
            });
        }

        else
        {
            StartCoroutine(onTutorialForPressEqualButton());
        }
    }

    IEnumerator onTutorialForPressEqualButton()
    {
        yield return new WaitForSeconds(2f);
    }

    public void moveB()
    {
        beltCoroutine = StartCoroutine(moveBelt());

    }
    
    IEnumerator moveBelt()
    {

        while (true)
        {

            // Counts down and wraps from 0 to the last index: with four sprites it shows 2, 1, 0,
            // 3, 2 and so on.
            if (beltCounter == 0)
            {
                beltCounter = beltImages.Length - 1;
            }
            else
            {
                beltCounter = beltCounter - 1;
            }

            yield return new WaitForSeconds(0.001f);

            transform.GetComponent<Image>().sprite = beltImages[beltCounter];

            yield return new WaitForSeconds(0.001f);

        }
    }
}
