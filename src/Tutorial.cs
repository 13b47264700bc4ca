/*
 * Drives the tutorial overlay, switched on or off through the PlayerPrefs key "IsTutoRialOn",
 * which defaults to 1 so new players see it. Other scripts reach it through instance to make the
 * hand tap a target in an endless loop, drag between two objects, or type a line of dialogue.
 * offTutorial cancels the hand's tweens and any unfinished typing coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    public static Tutorial instance;
    [Header("GameObject")]
    public GameObject hand;
    public GameObject dummy;
    public GameObject toObject;
    public GameObject fromObject;
    public GameObject objectToActive;
    public GameObject categoryForTutorial;

    public Text textOfCharecter;

    [Header("UI Stuff")]
    public Sprite[] handsImages;

    [Header("Other Variables")]
    public bool isTextTyped;
    public bool isCoroutineStarted;
    public int activeBg;

    public Sprite[] tutrialImages;

    public Image turialImagel;

    public Coroutine textCorutine;

    private void Start()
    {
        if (PlayerPrefs.GetInt("IsTutoRialOn", 1) == 1)
        {
            turialImagel.GetComponent<Image>().sprite = tutrialImages[0];
            transform.gameObject.SetActive(true);
        }
        else
        {
            turialImagel.GetComponent<Image>().sprite = tutrialImages[1];
            transform.gameObject.SetActive(false);

        }

    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void OnDestroy()
    {
    }

    public void MoveHandOnPositionAndClick(GameObject position)
    {
        // Does nothing while the tutorial object is inactive, so callers need no check of their
        // own.
        if (position != null &&  transform.gameObject.activeSelf)
        {
            hand.SetActive(true);
            hand.transform.position = position.transform.position;
            startClicking(position);
        }
    }

    void startClicking(GameObject position) 
    {
        hand.GetComponent<Image>().sprite = handsImages[0];
            // The dummy's scale tweens serve only as 0.3 s timers; cancelling first keeps a second
            // call from running two loops at once. Each cycle takes 0.6 s, swapping from
            // handsImages[0] to [1], and repeats until the dummy's tweens are cancelled.
            LeanTween.cancel(dummy);
            LeanTween.scale(dummy, Vector3.one, 0.3f).setOnComplete(() => 
            {
                if (position != null) 
                {
                    // The target's position is read on every cycle so the hand follows it; the
                    // null check covers a target that has been destroyed.
                    hand.transform.position = position.transform.position;
                }
                hand.GetComponent<Image>().sprite = handsImages[1];
                LeanTween.scale(dummy, Vector3.one, 0.3f).setOnComplete(() => 
                {
                    startClicking(position);
                });
            });
    }

    public void draggingHand(GameObject from, GameObject to) 
    {
        fromObject = from;
        toObject = to;
        hand.transform.position = fromObject.transform.position;
        startMovingHand();
    }

    void startMovingHand() 
    {
        // Checked once per round trip: the hand moves out in 0.5 s, hides, returns hidden in 0.5
        // s, and starts again while the tutorial stays active.
        if (transform.gameObject.activeSelf) 
        {
            hand.SetActive(true);
            hand.GetComponent<Image>().sprite = handsImages[0];
        LeanTween.move(hand, toObject.transform.position, 0.5f).setOnComplete(() => 
        {
                hand.SetActive(false);
                LeanTween.move(hand, fromObject.transform.position, 0.5f).setOnComplete(() => 
                {
                    startMovingHand();
                });
        });
        }
    }

    public void typeWordOnDialogueOfCharacter(string text)
    {
        if (transform.gameObject.activeSelf) 
        {
            objectToActive.SetActive(true);
            isCoroutineStarted = true;
            textCorutine = StartCoroutine(typeText(text));
        }
    }

    public void offTutorial() 
    {
        LeanTween.cancel(hand);
        LeanTween.cancel(dummy);
        hand.SetActive(false);
        // Stopped only while typing is underway; once isTextTyped is set, the coroutine has
        // already ended.
        if (!isTextTyped && isCoroutineStarted) {
            StopCoroutine(textCorutine);
        }
        isCoroutineStarted = false;
    }

    IEnumerator typeText(string textOfCharacter)
    {
        textOfCharecter.enabled = true;
        string typedText = string.Empty;
        textOfCharecter.text = string.Empty;
        isTextTyped = false;
        char[] textToType = textOfCharacter.ToCharArray();
        for (int i = 0; i < textToType.Length; i++)
        {
            SoundManager._instance.calculatorSound(0.3f);
            typedText += textToType[i];
            textOfCharecter.text = typedText;
            // 0.05 s per character, so a 20-character line takes about 1 s.
            yield return new WaitForSeconds(0.05f);
        }
        isTextTyped = true;
    }

    public void toggleTutorial()
    {
        SoundManager._instance.buttonSound(1);
        if (PlayerPrefs.GetInt("IsTutoRialOn", 1) == 1)
        {
            PlayerPrefs.SetInt("IsTutoRialOn", 0);
            turialImagel.GetComponent<Image>().sprite = tutrialImages[1];
            // Deactivating this GameObject also stops any coroutine running on it, such as
            // typeText.
            transform.gameObject.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt("IsTutoRialOn", 1);
            turialImagel.GetComponent<Image>().sprite = tutrialImages[0];
            transform.gameObject.SetActive(true);
        }
    }

    public void clickOnOnButton(GameObject objectToOff) 
    {
        SoundManager._instance.buttonSound(1);
        objectToOff.SetActive(false);
        MoveHandOnPositionAndClick(categoryForTutorial);
    }
}
