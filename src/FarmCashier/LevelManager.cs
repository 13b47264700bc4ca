using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

namespace FarmCashier
{
    /// <summary>
    /// Level map: scrolls the map to a level, plays the truck animation for it, and loads the
    /// gameplay scene.
    /// </summary>
    public class LevelManager : MonoBehaviour
    {
        [Header("GameObjects")]
        //Truck which for show truck animation
        public GameObject truck;
        public GameObject scrollView;
        public GameObject[] animationPositionsOfTruck;
        //the loading screen from this will start.
        public GameObject loadingScreen;
        //the loading truck animation.
        public GameObject loadingTruck;
        //the bar of loading screen.
        public GameObject loadingBar;
        //The object of truckStoppingPosition.
        public GameObject truckStoppingPosition;

        [Header("Scripts")]
        //The levell which are containing scripts which are ins the level folder.
        public Level[] level;

        [Header("Other Variables")]
        //The previosValue of scroll if start from where to end.
        public float previosValueOfScroll;
        //The isPress value for check the loading screen is already loading or not.
        public bool isPressed;


        void Start()
        {
        }

        //Call the play animation on every level.
        public void playAnimationsOfLevel()
        {
            for (int i = 0; i < level.Length; i++)
            {
                level[i].playAnimations();
            }
        }

        //Runs the Trock animation when level animation select from this function.
        public void runTruckAnimation(int number, float valueOfScroll)
        {
            // Level numbers start at 1, so level n uses truck position n - 1; z is kept from the
            // truck.
            truck.transform.position = new Vector3(animationPositionsOfTruck[number - 1].transform.position.x, animationPositionsOfTruck[number - 1].transform.position.y, truck.transform.position.z);
            // The scroll starts from where the last run left it, so the map moves up from the
            // previous level.
            previosValueOfScroll = PlayerPrefs.GetFloat("PreviosValueOfScrollLevel", 0.0f);
            scrollView.GetComponent<Scrollbar>().value = previosValueOfScroll;
            Debug.Log(number);
            StartCoroutine(scrollTheViewOfLevel(1, valueOfScroll, number));

        }


        /// <summary>
        /// Raises the scroll by 0.01 every 0.1 s until it reaches the target and at least the given
        /// time has passed. A move from 0.2 to 0.5 takes 30 steps, about 3 seconds.
        /// </summary>
        IEnumerator scrollTheViewOfLevel(float time, float value, int levelNumber)
        {
            while (true)
            {
                if (previosValueOfScroll < value)
                {
                    previosValueOfScroll += 0.01f;
                    scrollView.GetComponent<Scrollbar>().value = previosValueOfScroll;
                }
                time -= 0.1f;
                yield return new WaitForSeconds(0.1f);
                if (time <= 0)
                {
                    if (previosValueOfScroll >= value)
                    {
                        break;
                    }
                }
            }
            // The target is saved so the next scroll starts from here.
            PlayerPrefs.SetFloat("PreviosValueOfScrollLevel", value);
            var truckAnimation = truck.GetComponent<Animation>();
            // The truck's animation clips are looked up by the level number as text, so each level
            // needs a clip named "1", "2", and so on.
            string animName = truckAnimation[levelNumber.ToString()].name;
            truckAnimation.Play(animName);
        }


        //This function shows the loading screen and loads the gameplay scene.
        public void LoadingScreen()
        {
            ConsoliGSSUtills.hideBanner();
            // isPressed keeps the loading screen and the scene load from running twice.
            if (!isPressed)
            {
                isPressed = true;
                loadingScreen.SetActive(true);
                // Build index 1 must be the gameplay scene.
                SceneManager.LoadScene(1);
            }
        }

    }
}
