/*
 * Drives menu transitions with LeanTween: a section click shrinks and slides the sections list and
 * then reveals the level number list, while the mode and play buttons grow the next panel into
 * view; each of the three handlers also hides the car smoke object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class AnimationOnSectionClick : MonoBehaviour
{
    public GameObject sectionsScroll;
    public GameObject levelSelection;
    public GameObject modeSelection;
    public Transform  newPosition;
    public GameObject levelNumberScroll;
    public Scrollbar scrollValue;
    public GameObject levelSelectionScene;
    public GameObject mainMenuScene;
    public GameObject carSmoke;
    public void onSectionClick()
    {
        LeanTween.scale(sectionsScroll, new Vector3(0.75f, 0.75f, 0.75f), .3f).setOnComplete(() =>
        {
            LeanTween.move(sectionsScroll, newPosition.position, 0.3f);
            // The coroutine starts when the 0.3 s shrink ends, so with its 0.9 s wait the level
            // list appears 1.2 s after the click, 0.6 s after the 0.3 s move has finished.
            StartCoroutine(showLevelNumberScroll());
        });
    }
    IEnumerator showLevelNumberScroll()
    {
        yield return new WaitForSeconds(0.9f);
        levelNumberScroll.SetActive(true);
        carSmoke.SetActive(false);

    }
    public void modeSelectionClicked()
    {
        carSmoke.SetActive(false);
        LeanTween.scale(modeSelection, new Vector3(0, 0, 0), 0.5f);
        LeanTween.scale(levelSelection, new Vector3(1f, 1f, 1f), 0.7f);
    }
    public void playBtnClicked()
    {
        carSmoke.SetActive(false);
        LeanTween.scale(levelSelectionScene, new Vector3(1f, 1f, 1f), 0.5f);
    }
}
