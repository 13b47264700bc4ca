/*
 * A single audio player kept alive across scene loads, exposing one method per sound effect or
 * voice line. Music plays through musicSource and is gated by the musicStatus preference. Effects
 * play through soundSource with PlayOneShot and are gated by soundStatus. Both preferences default
 * to 1, meaning on, when unset. Methods backed by an array pick a random clip on every call, so a
 * repeated action can sound different. Other scripts reach it only through the static _instance.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Assigned only in Awake by the first instance. It stays null until a scene containing this
    /// component has loaded, so calls such as the gameplay manager's changeTrack in Start depend on
    /// that order.
    /// </summary>
    public static SoundManager _instance;
    /// <summary>
    /// Shared by every effect method. PlayOneShot lets clips overlap on this one source, and
    /// stopSound silences whatever is playing on it.
    /// </summary>
    public AudioSource soundSource;
    /// <summary>
    /// Carries the current background track. changeTrack replaces its clip and playMusic starts it.
    /// </summary>
    public AudioSource musicSource;
    /// <summary>
    /// The gameplay manager picks one of these at random on scene start and hands it to
    /// changeTrack.
    /// </summary>
    public AudioClip[] GamePlay;
    public AudioClip[] MaimMenu;
    public AudioClip[] LevelSelection;
    public AudioClip coinsAdd;
    public AudioClip coinsDeduct;
    public AudioClip coinsCounting;
    /// <summary>
    /// Each array used with a random pick must hold at least one clip. With an empty array
    /// Random.Range(0, 0) returns 0, and index 0 is still read.
    /// </summary>
    public AudioClip[] button;
    public AudioClip[] pop_Up;
    public AudioClip[] pop_Down;
    public AudioClip[] levelComplete;
    public AudioClip levelFail;
    public AudioClip timerClock;
    public AudioClip wrongPick;
    public AudioClip currencyNote;
    public AudioClip drawerOpen;
    public AudioClip reciptOut;
    public AudioClip purseOut;
    public AudioClip purseIn;
    public AudioClip customerGone;
    /// <summary>
    /// Sampled at random by customerComeSound, the same way as the button and pop arrays.
    /// </summary>
    public AudioClip[] customerCome;
    public AudioClip ticketOut;
    public AudioClip calculator;
    public AudioClip creditCardswip;
    public AudioClip creditCardOut;
    public AudioClip mobileOut;
    public AudioClip mobileSwip;
    public AudioClip pickItems;
    public AudioClip stampPaste;
    public AudioClip timeStop;
    public AudioClip timeRefresh;
    public AudioClip[] itemRecieve;
    public AudioClip itemUnlock;

    public AudioClip thinking;

    /// <summary>
    /// The male and female voice arrays each back one method that picks a random entry per call.
    /// </summary>
    public AudioClip[] maleWait;
    public AudioClip[] maleAngry;
    public AudioClip[] maleHappy;
    public AudioClip[] femaleWait;
    public AudioClip[] femaleAngry;
    public AudioClip[] femaleHappy;
    public AudioClip[] femaleLoading;
    public AudioClip[] femaleOnClick;
    public AudioClip walk;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Awake runs before any Start in the scene, so the singleton is settled before other scripts
    /// use it.
    /// </summary>
    void Awake()
    {
        //Only the first sound manager is kept; a later one is destroyed.
        if (_instance == null)
        {
            // The first instance becomes the shared one and is moved out of scene lifetime.
            _instance = this;
            //It wont destroy when new scene is loaded.
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            // A later copy, for example one in a scene loaded again, is removed so only one music
            // and one effect source stay active.
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Starts the music only when the preference reads 1. Any other value leaves an already playing
    /// track running, because this method never stops it.
    /// </summary>
    public void playMusic()
    {
        // The preference is read on every call, so a settings change applies on the next track
        // change without restarting.
        if (PlayerPrefs.GetInt(GameConstants.musicStatus, 1) == 1)
        {
            musicSource.Play();
        }
    }

    //Used to change music track
    public void changeTrack(AudioClip track)
    {
        // The clip is assigned even when music is off. A later playMusic call after music is
        // enabled then plays this latest track.
        musicSource.clip = track;
        playMusic();
    }


    //Used to stop the music
    public void stopMusic()
    {
        // Stops only the music source. Effects on soundSource keep playing.
        musicSource.Stop();
    }


    public void stopSound()
    {
        // Stops the effect source, cutting every one-shot clip currently playing on it.
        soundSource.Stop();
    }

    /// <summary>
    /// The vloume value is the PlayOneShot volume scale, and the callers shown pass 1. The
    /// preference check comes first, so nothing is played or picked when sound is off.
    /// </summary>
    public void buttonSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            // The integer Range excludes its upper bound. With 3 button clips the index is 0, 1 or
            // 2.
            int randomIndex = Random.Range(0, button.Length);
            soundSource.PlayOneShot(button[randomIndex], vloume);
        }
    }

    public void popUpSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int randomIndex = Random.Range(0, pop_Up.Length);
            soundSource.PlayOneShot(pop_Up[randomIndex], vloume);
        }
    }

    /// <summary>
    /// The calculator shows and hides in the gameplay manager both use this with volume 1.
    /// </summary>
    public void popDownSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int randomIndex = Random.Range(0, pop_Down.Length);
            soundSource.PlayOneShot(pop_Down[randomIndex], vloume);
        }
    }
    /// <summary>
    /// Single-clip methods such as this one just gate on the sound preference and play their one
    /// clip.
    /// </summary>
    public void coinsAddSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundSource.PlayOneShot(coinsAdd, vloume);
        }
    }

    public void coinsDeductSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundSource.PlayOneShot(coinsDeduct, vloume);
        }
    }

    /// <summary>
    /// Picks a random completion clip, so repeated level wins can sound different.
    /// </summary>
    public void levelCompleteSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int randomIndex = Random.Range(0, levelComplete.Length);
            soundSource.PlayOneShot(levelComplete[randomIndex], vloume);
        }
    }

    public void levelFailSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundSource.PlayOneShot(levelFail, vloume);
        }
    }

    /// <summary>
    /// Each call starts a new overlapping copy, so a repeating timer caller stacks ticks rather
    /// than restarting one.
    /// </summary>
    public void timerClockSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundSource.PlayOneShot(timerClock, vloume);
        }
    }

    public void wrongPickSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundSource.PlayOneShot(wrongPick, vloume);
        }
    }

    public void currencyNoteSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundSource.PlayOneShot(currencyNote, vloume);
        }
    }

    public void drawerOpenSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundSource.PlayOneShot(drawerOpen, vloume);
        }
    }

    public void reciptOutSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundSource.PlayOneShot(reciptOut, vloume);
        }
    }

    public void purseOutSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundSource.PlayOneShot(purseOut, vloume);
        }
    }

    public void purseInSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundSource.PlayOneShot(purseIn, vloume);
        }
    }

    public void customerGoneSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundSource.PlayOneShot(customerGone, vloume);
        }
    }

    /// <summary>
    /// Random pick over customerCome, following the same rule as the other array-backed methods.
    /// </summary>
    public void customerComeSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int randomIndex = Random.Range(0, customerCome.Length);
            soundSource.PlayOneShot(customerCome[randomIndex], vloume);
        }
    }

    public void ticketOutSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundSource.PlayOneShot(ticketOut, vloume);
        }
    }

    public void calculatorSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundSource.PlayOneShot(calculator, vloume);
        }
    }

    public void creditCardswipSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundSource.PlayOneShot(creditCardswip, vloume);
        }
    }

    public void creditCardOutSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundSource.PlayOneShot(creditCardOut, vloume);
        }
    }

    public void mobileOutSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundSource.PlayOneShot(mobileOut, vloume);
        }
    }

    public void mobileSwipSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundSource.PlayOneShot(mobileSwip, vloume);
        }
    }

    public void pickItemsSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundSource.PlayOneShot(pickItems, vloume);
        }
    }

    public void stampPasteSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundSource.PlayOneShot(stampPaste, vloume);
        }
    }

    public void timeStopSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundSource.PlayOneShot(timeStop, vloume);
        }
    }

    public void timeRefreshSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundSource.PlayOneShot(timeRefresh, vloume);
        }
    }

    /// <summary>
    /// Random pick over itemRecieve, so items arriving one after another can vary in sound.
    /// </summary>
    public void itemRecieveSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int randomIndex = Random.Range(0, itemRecieve.Length);
            soundSource.PlayOneShot(itemRecieve[randomIndex], vloume);
        }
    }

    public void itemUnlockSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundSource.PlayOneShot(itemUnlock, vloume);
        }
    }

    public void coinsCountingSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundSource.PlayOneShot(coinsCounting, vloume);
        }
    }

    /// <summary>
    /// Plays the one thinking clip under the same sound gate.
    /// </summary>
    public void thinkingSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundSource.PlayOneShot(thinking, vloume);
        }
    }

    /// <summary>
    /// The male and female wait, angry and happy methods each draw from their own array. A caller
    /// chooses the gender by choosing the method.
    /// </summary>
    public void maleWaitSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int randomIndex = Random.Range(0, maleWait.Length);
            soundSource.PlayOneShot(maleWait[randomIndex], vloume);
        }
    }

    public void maleAngrySound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int randomIndex = Random.Range(0, maleAngry.Length);
            soundSource.PlayOneShot(maleAngry[randomIndex], vloume);
        }
    }

    public void maleHappySound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int randomIndex = Random.Range(0, maleHappy.Length);
            soundSource.PlayOneShot(maleHappy[randomIndex], vloume);
        }
    }

    public void femaleWaitSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int randomIndex = Random.Range(0, femaleWait.Length);
            soundSource.PlayOneShot(femaleWait[randomIndex], vloume);
        }
    }

    public void femaleAngrySound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int randomIndex = Random.Range(0, femaleAngry.Length);
            soundSource.PlayOneShot(femaleAngry[randomIndex], vloume);
        }
    }

    public void femaleHappySound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int randomIndex = Random.Range(0, femaleHappy.Length);
            soundSource.PlayOneShot(femaleHappy[randomIndex], vloume);
        }
    }

    /// <summary>
    /// Random pick over femaleOnClick. The array must not be empty when sound is on.
    /// </summary>
    public void femaleOnClickSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int randomIndex = Random.Range(0, femaleOnClick.Length);
            soundSource.PlayOneShot(femaleOnClick[randomIndex], vloume);
        }
    }

    /// <summary>
    /// Random pick over femaleLoading, gated like the rest.
    /// </summary>
    public void femaleLoadingSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int randomIndex = Random.Range(0, femaleLoading.Length);
            soundSource.PlayOneShot(femaleLoading[randomIndex], vloume);
        }
    }

    /// <summary>
    /// The walk clip is played once per call through PlayOneShot, so repeating it is left to the
    /// caller.
    /// </summary>
    public void walkSound(float vloume)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundSource.PlayOneShot(walk, vloume);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
