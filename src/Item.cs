/*
 * An item built on Shelf: Start names it after its transform and gives it a random price of 5 to
 * 14; on reaching its destination it waits waitForNecessaryThingsDone seconds, then clones itself
 * and hands the clone to gameManager.tapOnItem.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Item : Shelf
{

    public GameObject itemClone;
    public float waitForNecessaryThingsDone;

    void Start()
    {
        nameOfItem = transform.name;
        priceOfItem = Random.Range(5, 15);
    }

    public override void onReachedDestination()
    {
        StartCoroutine(makeCloneIfPlayerHandsFree(waitForNecessaryThingsDone));
    }

    IEnumerator makeCloneIfPlayerHandsFree(float wait)
    {
        yield return new WaitForSeconds(wait);

        // The clone runs its own Start, so it takes a fresh random price, and its name gains the
        // "(Clone)" suffix Unity appends.
        itemClone = Instantiate(gameObject, transform.position, Quaternion.identity);
        itemClone.transform.localScale = new Vector3(1f, 1f, 1f);


        gameManager.tapOnItem(itemClone);

    }
}
