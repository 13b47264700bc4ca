/*
 * Shows a purchase dialogue for a locked machine, comparing the player's stored coins with
 * CostOfCreditCardMachine. When the player can afford it, the confirm handlers save an unlock
 * flag, reveal the machine, play a pulse and subtract the coins. Every close path restores time
 * and shrinks the dialogue before hiding it. The unlock methods read the flags, so machines can be
 * restored at scene start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockMachines : MonoBehaviour {

	/// <summary>
	/// This holds the first UnlockMachines that wakes, and GameBoutiqueManager.Start uses it.
	/// </summary>
	public static UnlockMachines _instance;

	/// <summary>
	/// This one cost is checked and charged by both the credit card and the scanner confirm
	/// handlers.
	/// </summary>
	public int CostOfCreditCardMachine;
	public GameObject creditCardMAchine;
	public GameObject dialogue;
	public GameObject lockOfMachine;
	public Text coinsText;
	public Text priceText;
	// Use this for initialization
	void Start () {
		
	}
	void Awake()
	{
		if (_instance == null) {
			_instance = this;
		}
	}
	public void buyMachine()
	{
		dialogue.transform.parent.gameObject.SetActive (true);
		int myCoins = PlayerPrefs.GetInt (GameConstants.totalCoins, 0);
		coinsText.text = "You have <color=blue> " + myCoins.ToString () + "</color> coins";
		// Coins equal to the cost are enough: with cost 100, 100 coins shows the unlock prompt and
		// 99 shows the not-enough message.
		if (CostOfCreditCardMachine <= myCoins) {
			priceText.text = "You can be unlocked this machine by <color=yellow>" + CostOfCreditCardMachine.ToString () + "</color>  Coins. Do you Want to unlock?";
		} else {
			priceText.text = "You can be unlocked this machine by <color=yellow>" + CostOfCreditCardMachine.ToString () + "</color>  Coins. You don't have enough coins";
		}
		dialogue.SetActive (true);
		// Time is frozen only after the dialogue has scaled in.
		LeanTween.scale (dialogue, new Vector3 (1f, 1f, 1f), 0.3f).setOnComplete (stopGame);
		SoundManager._instance.popUpSound (1.0f);
		SoundManager._instance.buttonSound (1.0f);
	}
	public void stopGame()
	{
		Time.timeScale = 0;
	}


	public void clickOnScannerOK()
	{
		SoundManager._instance.buttonSound (1.0f);
		int myCoins = PlayerPrefs.GetInt (GameConstants.totalCoins, 0);
		if (CostOfCreditCardMachine <= myCoins) {
			// The flag is saved before unlockScannerMachine, which does nothing unless the flag
			// reads 1.
			PlayerPrefs.SetInt (GameConstants.unlockScannerMachine, 1);
			unlockScannerMachine ();
			lockOfMachine.SetActive (false);

			// The machine grows to 1.1 and then settles back to 1 as an unlock pulse.
			LeanTween.scale (creditCardMAchine, new Vector3 (1.1f, 1.1f, 1.1f), 0.2f).setOnComplete (() => {
				LeanTween.scale (creditCardMAchine, new Vector3 (1, 1, 1), 0.2f);

			});
					
						Coins._instance.SubtractCoins (CostOfCreditCardMachine);
						SoundManager._instance.itemUnlockSound (1.0f);
				}

		// With too few coins nothing is unlocked or charged; the dialogue only closes.
		Time.timeScale = 1;
		SoundManager._instance.popDownSound (1.0f);
		LeanTween.scale (dialogue, new Vector3 (0.3f, 0.3f, 0.3f), 0.3f).setOnComplete (runGame);
	}

	public void clickOnOK()
	{
		SoundManager._instance.buttonSound (1.0f);
		int myCoins = PlayerPrefs.GetInt (GameConstants.totalCoins, 0);
		if (CostOfCreditCardMachine <= myCoins) {
			// The flag is saved before unlockCreditCardMachine, which does nothing unless the flag
			// reads 1.
			PlayerPrefs.SetInt (GameConstants.unlockCrediteCardMachine, 1);
			unlockCreditCardMachine ();
			lockOfMachine.SetActive (false);

			// This pulse goes from 0.4 back to 0.3, unlike the scanner path's 1.1 to 1.
			LeanTween.scale (creditCardMAchine, new Vector3 (0.4f, 0.4f, 0.4f), 0.2f).setOnComplete (() => {
				LeanTween.scale (creditCardMAchine, new Vector3 (0.3f, 0.3f, 0.3f), 0.2f);

			});

			Coins._instance.SubtractCoins (CostOfCreditCardMachine);
			SoundManager._instance.itemUnlockSound (1.0f);
		}

		Time.timeScale = 1;
		SoundManager._instance.popDownSound (1.0f);
		LeanTween.scale (dialogue, new Vector3 (0.3f, 0.3f, 0.3f), 0.3f).setOnComplete (runGame);
	}
	public void clickOnNotOk()
	{
		// Time is restored before the shrink, and runGame then hides the dialogue and its parent.
		Time.timeScale = 1;
		SoundManager._instance.popDownSound (1f);
		LeanTween.scale (dialogue, new Vector3 (0.3f, 0.3f, 0.3f), 0.3f).setOnComplete (runGame);
	}
	public void runGame()
	{
		dialogue.transform.parent.gameObject.SetActive (false);
		dialogue.SetActive (false);
	}
	public void unlockCreditCardMachine()
	{
		// When the flag is 1, the machine is set fully opaque and the lock is hidden.
		if (PlayerPrefs.GetInt (GameConstants.unlockCrediteCardMachine, 0) == 1) {
			Color myColor = creditCardMAchine.GetComponent<Image> ().color;
			myColor.a = 1;
			creditCardMAchine.GetComponent<Image> ().color = myColor;
			lockOfMachine.SetActive (false);
		}
	}
	public void unlockScannerMachine()
	{
		if (PlayerPrefs.GetInt (GameConstants.unlockScannerMachine, 0) == 1) {
			Color myColor = creditCardMAchine.GetComponent<Image> ().color;
			myColor.a = 1;
			// The scanner path also enables the machine's 2D collider, which the credit card path
			// does not.
			creditCardMAchine.GetComponent<BoxCollider2D> ().enabled = true;
			creditCardMAchine.GetComponent<Image> ().color = myColor;
			lockOfMachine.SetActive (false);
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
