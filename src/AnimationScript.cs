/*
 * Loops a UI object along a path and flips its Image through a sprite list: playAnimation places
 * it at the first point, tweens it to the second and, on arrival, calls itself again, while a
 * coroutine swaps sprites every timeTochangeimage seconds. stopAnimation cancels the move tween
 * and the coroutine last stored in corutineOfAnimation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnimationScript : MonoBehaviour
{
    public Transform[] positions;

    public Sprite[] spriteToChange;

    public float timeToReachPosition;

    public float timeTochangeimage;

    public Coroutine corutineOfAnimation;

    public int CounterOfImageAnimation;
    // Use this for initialization
    void Start()
    {
        playAnimation();
    }

    public void playAnimation()
    {
        startAnimation();
        corutineOfAnimation = StartCoroutine(changeImage());

    }

    public void startAnimation()
    {
        // With fewer than two positions nothing moves and no new lap is started.
        if (positions.Length > 1)
        {
            // Deactivating the object stops every coroutine running on it, so the sprite loop from
            // the previous lap ends before playAnimation starts a new one.
            gameObject.SetActive(false);

            transform.position = positions[0].position;

            gameObject.SetActive(true);

            LeanTween.cancel(gameObject);

            LeanTween.move(gameObject, positions[1].position, timeToReachPosition).setOnComplete(() =>
            {
                playAnimation();
            });
        }
    }

    IEnumerator changeImage()
    {
        CounterOfImageAnimation = spriteToChange.Length;
        int Counter = 0;

        // With four sprites the Image shows 1, 1, 2, 2, 3, 0 and repeats, each for
        // timeTochangeimage seconds, so the first sprite appears only after the last; with one
        // sprite or none the coroutine ends at once.
        if (CounterOfImageAnimation > 1)
        {
            while (true)
            {

                yield return new WaitForSeconds(timeTochangeimage);
                Counter = Counter + 1;
                transform.GetComponent<Image>().sprite = spriteToChange[Counter];
                yield return new WaitForSeconds(timeTochangeimage);

                if (Counter == CounterOfImageAnimation - 1)
                {
                    Counter = 0;
                }

                transform.GetComponent<Image>().sprite = spriteToChange[Counter];
                yield return new WaitForSeconds(timeTochangeimage);
            }
        }
    }

    public void stopAnimation()
    {
        LeanTween.cancel(gameObject);

        StopCoroutine(corutineOfAnimation);
    }

}
