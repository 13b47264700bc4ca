/*
 * Drives a character's idle talking loop in the UI. moveBody tweens the character to its first
 * body position and starts the loop only if the object is still active when the tween ends.
 * stopAnimation tweens it to the second position and stops the loop. The animationStart flag
 * records whether the coroutine is running, so the two calls can be made in either order.
 */
using FarmCashier;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CharacterAnimation : MonoBehaviour
{
    /// <summary>
    /// Needs at least two sprites: index 0 and 1 are swapped to flap the mouth.
    /// </summary>
    public Sprite[] mouthImages;
    /// <summary>
    /// Index 0 is the talking spot reached by moveBody; index 1 is the spot stopAnimation returns
    /// to.
    /// </summary>
    public Transform[] bodyPosition;

    public GameObject hand;
    public GameObject mouth;

    public bool animationStart;
    public Coroutine animationCoroutine;

    public void moveBody()
    {
        LeanTween.move(this.gameObject, bodyPosition[0].position, 1f).setOnComplete(()=> {
            if (this.gameObject.activeSelf)
            {
                animationCoroutine = StartCoroutine(startAnimation());
                animationStart = true;
            }
        });

    }

    public void stopAnimation()
    {
        LeanTween.move(this.gameObject, bodyPosition[1].position, 1f);
        // Guards StopCoroutine so it is only called once moveBody's tween has completed and stored
        // a coroutine.
        if (animationStart)
        {
            StopCoroutine(animationCoroutine);
        }
        animationStart = false;

    }

    /// <summary>
    /// Runs until stopped. Each cycle lowers the hand, flaps twice (2 × 0.8 s = 1.6 s), raises it,
    /// flaps four times (3.2 s), then rests 1.5 s, so one cycle is about 6.3 s.
    /// </summary>
    IEnumerator startAnimation()
    {
        // Raises the hand quickly before the first cycle lowers it again.
        LeanTween.rotateZ(hand, 30f, 0.1f);
        float time = 0;
        while (true)
        {
            LeanTween.rotateZ(hand, 0f, 0.5f);
             time = 2;
            while (true)
            {
                mouth.GetComponent<Image>().sprite = mouthImages[0];
                yield return new WaitForSeconds(0.4f);
                mouth.GetComponent<Image>().sprite = mouthImages[1];
                yield return new WaitForSeconds(0.4f);
                time--;
                if (time <= 0)
                {
                    break;
                }
            }

            LeanTween.rotateZ(hand, 30f, 0.5f);
             time = 4;
            while (true)
            {
                mouth.GetComponent<Image>().sprite = mouthImages[0];
                yield return new WaitForSeconds(0.4f);
                mouth.GetComponent<Image>().sprite = mouthImages[1];
                yield return new WaitForSeconds(0.4f);
                time--;
                if (time <= 0)
                {
                    break;
                }
            }

            yield return new WaitForSeconds(1.5f);
        }
    }
}
