/*
 * Keeps the coin balance, saved in PlayerPrefs under GameConstants.totalCoins, and a per-session
 * earnings count shown on the first child's Text label. Adding and subtracting both reread the
 * saved value, change it and write it back, then refresh the label and play its animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coins : MonoBehaviour
{
    public static Coins _instance;
    public int totalCoins;
    public int earnCoins;
    public Animation coinsAnimation;
    public ParticleSystem coinsParticles;

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    void Start()
    {
        totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        transform.GetChild(0).GetComponent<Text>().text = totalCoins.ToString();
        // The label starts at zero because it shows earnCoins for this session, not the saved
        // total.
        transform.GetChild(0).GetComponent<Text>().text = "0";
    }

    public void addCoins(int coins) 
    {
        Debug.Log("Added" + coins);
        SoundManager._instance.coinsAddSound(1);
        earnCoins += coins;
        // Reread before adding so that a total written elsewhere, such as by the unlock dialogue,
        // is not overwritten with a stale value.
        totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        totalCoins = totalCoins + coins;
        coinsParticles.gameObject.SetActive(true);
        coinsParticles.Play();
        PlayerPrefs.SetInt(GameConstants.totalCoins, totalCoins);
        showCoins();
    }

    /// <summary>
    /// Costs come out of session earnings for the label when they cover it; the saved total always
    /// pays the price.
    /// </summary>
    public void SubtractCoins(int coins) 
    {
        SoundManager._instance.coinsDeductSound(1);
        totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        // Example: with earnCoins 50, a cost of 30 leaves 20. A cost of 80 leaves earnCoins at 50,
        // while the saved total still drops by 80.
        if (coins <= earnCoins)
        {
            earnCoins -= coins;
        }
        totalCoins = totalCoins - coins;
        PlayerPrefs.SetInt(GameConstants.totalCoins, totalCoins);
        showCoins();
    }

    public void showCoins() 
    {
        transform.GetChild(0).GetComponent<Text>().text = earnCoins.ToString();
        coinsAnimation.Play();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
