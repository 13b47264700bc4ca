/*
 * Runs one level of the boutique: it reads the chosen category, mode and level settings from
 * PlayerPrefs, fills the item pool for that category and shows either the shelf part or the
 * cashier. Orders are drawn from that pool, items get price tags and go to the CashCounter, and
 * served or timed-out customers lead to a delayed end-of-level check. It also scores stars, shows
 * a rate dialogue once until it is answered, and pulses an ad button on a random timer. It
 * subscribes to Shelf.onMachineClicked in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameBoutiqueManager : MonoBehaviour
{
		[Header ("Manager")]
		public CashCounter cashCounter;
		[Header ("Game Objects")]
		public GameObject[] menSelectionArray;
		public GameObject[] womenSelectionArray;
		public GameObject[] babySelectionArray;
		public GameObject[] kidsSelectionArray;
		public GameObject[] activePartOfMode;


		public GameObject rateDialogue;
		public GameObject textForTutorial;
		public GameObject cashierModule;

		public GameObject womenSection;

		public GameObject priceTag;
		[Header ("Other Variables")]
		public int serveCustomers;
		public int totalCustomersOfLevel;
		public int customerCounter;
		public int targetCustomers;
		public int levelNumber;
		public int numberForLoadOrder;
		public int itemsMaximumCanOrder;
		public int randomNumber;
		public int categoryNumber;
		public int earnedCoins;
		public int activeMode;
		public int timeOfCustomer;
		public string textToType;
		public Text tutorialText;
		public Animation adButton;
		[Header ("Lists")]
		public List<GameObject> selectedModeItemsList = new List<GameObject> ();
		public List<GameObject> selectedItemsList = new List<GameObject> ();

		void OnDestroy ()
		{
				// This removes the handler added in Start, so a destroyed manager is not called by
				// Shelf's static event.
				Shelf.onMachineClicked -= onItem_Clicked;
		}

		void Start ()
		{
				categoryNumber = PlayerPrefs.GetInt (GameConstants.categoryNumber, 0);
				activeMode = PlayerPrefs.GetInt (GameConstants.modeNumber, 0);
				// Per-level keys end with category then mode, so category 2 in mode 0 reads
				// GameConstants.levelNumber followed by "20".
				levelNumber = PlayerPrefs.GetInt (GameConstants.levelNumber + categoryNumber.ToString () + activeMode.ToString (), 0);

				timeOfCustomer = PlayerPrefs.GetInt (GameConstants.selectedLevelTimeOfCustomer + categoryNumber.ToString () + activeMode.ToString (), 0);
				totalCustomersOfLevel = PlayerPrefs.GetInt (GameConstants.selectedLevelTotalCustomers + categoryNumber.ToString () + activeMode.ToString (), 0);
				targetCustomers = PlayerPrefs.GetInt (GameConstants.selectedLevelTargetCustomers + categoryNumber.ToString () + activeMode.ToString (), 0);

				// Mode 0 shows the shelf part for this category, indexed by categoryNumber; any
				// other mode opens the cashier straight away.
				if (activeMode == 0) {
						activePartOfMode [categoryNumber].SetActive (true);          
				} else {
						cashierModule.SetActive (true);
				}

				// Categories map to pools as 0 baby, 1 kids, 2 women and 3 men; any other value
				// leaves selectedModeItemsList empty.
				if (categoryNumber == 0) {
						for (int i = 0; i < babySelectionArray.Length; i++) {
								selectedModeItemsList.Add (babySelectionArray [i]);
						}
				} else if (categoryNumber == 1) {
						for (int i = 0; i < kidsSelectionArray.Length; i++) {
								selectedModeItemsList.Add (kidsSelectionArray [i]);
						}
				} else if (categoryNumber == 2) {
						for (int i = 0; i < womenSelectionArray.Length; i++) {
								selectedModeItemsList.Add (womenSelectionArray [i]);
						}
				} else if (categoryNumber == 3) {
						for (int i = 0; i < menSelectionArray.Length; i++) {
								selectedModeItemsList.Add (menSelectionArray [i]);
						}
				}
				SoundManager._instance.changeTrack (SoundManager._instance.GamePlay [Random.Range (0, SoundManager._instance.GamePlay.Length)]);
				Shelf.onMachineClicked += onItem_Clicked;

				// The credit card unlock key must be written before unlockCreditCardMachine runs,
				// because that method reads the key to decide whether to reveal the machine.
				if (PlayerPrefs.GetInt (GameConstants.isunlockAll, 0) == 1) {
						PlayerPrefs.SetInt (GameConstants.unlockCrediteCardMachine, 1);

				}
				UnlockMachines._instance.unlockCreditCardMachine ();
		}

		public void startGame ()
		{
				sendCustomerToShop ();
				// This starts the first customer and the looping ad button pulse.
				StartCoroutine (playAnimationOfAdButton ());
		}

		public void prePareOrder ()
		{
				selectedItemsList.Clear ();
				// The integer Random.Range excludes its upper bound, so this gives 2 to 4 pick
				// attempts.
				itemsMaximumCanOrder = Random.Range (2, 5);

				for (int i = 0; i < itemsMaximumCanOrder; i++) {
						randomNumber = Random.Range (0, selectedModeItemsList.Count);
						// Only free items are moved, and each pick is removed from the pool so it
						// cannot repeat. A non-free pick uses up an attempt, so an order holds
						// from 0 to 4 items. For example, 3 attempts on free items shrink the pool
						// by 3.
						if (selectedModeItemsList [randomNumber].GetComponent<Item> ().isFree) {
								selectedItemsList.Add (selectedModeItemsList [randomNumber]);
								selectedModeItemsList.RemoveAt (randomNumber);
						}
				}
		}

		public void tapOnItem (GameObject itemClone)
		{
		}

		public void sendCustomerToShop ()
		{
				prePareOrder ();
		}

		public void enableCashierModule ()
		{
				cashierModule.SetActive (true);
				// Only mode 0 has a shelf part to hide, and it is restored in doOffCashierModule.
				if (activeMode == 0) {
						activePartOfMode [categoryNumber].SetActive (false);
				}
		}

		public void doOffCashierModule ()
		{
				// Items on the counter are cleared first so the next customer starts with an empty
				// counter.
				cashCounter.items.Clear ();
				if (activeMode == 0) {
						activePartOfMode [categoryNumber].SetActive (true);  
						cashierModule.SetActive (false);
				} else {
						cashierModule.SetActive (true);
				}
		}

		public void paymentDoneOfCustomer ()
		{
		}

		public void customerTimeOverManageThings ()
		{
		}

		public void addTagAndSendItemsToCashCounter (GameObject parentOfItems)
		{
				for (int i = 0; i < parentOfItems.transform.childCount; i++) {
						GameObject priceCloneTag = Instantiate (priceTag, parentOfItems.transform.GetChild (i).position, Quaternion.identity);
						// Each tag shows "$" plus that child's Item.priceOfItem, for example
						// "$12".
						priceCloneTag.transform.GetChild (0).GetComponent <Text> ().text = "$" + parentOfItems.transform.GetChild (i).GetComponent<Item> ().priceOfItem.ToString ();
						priceCloneTag.transform.SetParent (parentOfItems.transform.GetChild (i));            
						// Scale is reset after parenting so the tag's local scale is one whatever
						// the child's scale.
						priceCloneTag.transform.localScale = Vector3.one;
						// A zero-length tween applies the 180-degree Y turn at once.
						LeanTween.rotateLocal (priceCloneTag, new Vector3 (0, 180, 0), 0f);
				}
				// The counter gets the parent only after every child has a tag.
				cashCounter.assignItemsToCashCounter (parentOfItems);
		}

		public void playerReachedOnDestinition (GameObject destinitionOfPlayer)
		{
				destinitionOfPlayer.GetComponent<Item> ().onReachedDestination ();

		}

		public void onItem_Clicked (GameObject instanceOfMachine, int destinitionIndex)
		{
				SoundManager._instance.pickItemsSound (1f);
		}

		public void customerTimeOutSendNext ()
		{
				commonThingsOnCustomerSend ();
				StartCoroutine (commonThingsOnGameComplete (1));
		}

		public void customerSevedSendNextCustomer ()
		{
				// Only the served path raises serveCustomers; a timeout sends the next customer
				// without credit.
				serveCustomers++;
				commonThingsOnCustomerSend ();
				StartCoroutine (commonThingsOnGameComplete (1));
		}

		public void sendNextItemOnRollingBelt ()
		{
				cashCounter.sendItemOnRollingBelt ();
		}

		public void changeStateToNormal ()
		{
		}

		public void commonThingsOnCustomerSend ()
		{
		}

		IEnumerator commonThingsOnGameComplete (int time)
		{
				yield return new WaitForSeconds (time);
				// This check runs after the given delay in seconds, with 1 passed by both
				// send-next paths.
				if (totalCustomersOfLevel <= customerCounter) {
						print ("Yes");
				}
		}

		public void commonThingsOnGameComplete ()
		{
				int starsOut = 0;

				// Branches are tested in order. With target 3 and total 5: 2 served gives 0 stars,
				// 3 gives 1, 4 gives 2 and 5 gives 3. Because equality is checked first, when
				// target equals total and total isn't 1, serving all gives 1 star.
				if (serveCustomers < targetCustomers) {
						starsOut = 0;
				} else if (serveCustomers == targetCustomers && totalCustomersOfLevel != 1) {
						starsOut = 1;
				} else if (serveCustomers >= targetCustomers && serveCustomers != totalCustomersOfLevel) {
						starsOut = 2;
				} else if (serveCustomers >= targetCustomers && serveCustomers == totalCustomersOfLevel) {
						starsOut = 3;
				}
		}

		public void giveRewardAndUpdateUI (float reward)
		{
				print ("Request Send");
		}

		public void callRateDialogue ()
		{
				// A stored 0 means neither like nor dislike has been pressed yet. Otherwise the
				// dialogue is skipped and scoring runs at once.
				if (PlayerPrefs.GetInt ("callRateDialogue", 0) == 0) {
						rateDialogue.transform.parent.gameObject.SetActive (true);
						rateDialogue.SetActive (true);
						LeanTween.scale (rateDialogue, Vector3.one, 0.3f).setOnComplete (() => {
								// Time is frozen only after the pop-in finishes, so the scale
								// animation can play.
								Time.timeScale = 0;
				
						});
				} else {
						commonThingsOnGameComplete ();
				}
		}

		public void clickOnLikeButton ()
		{
				// Setting the flag to 1 stops the dialogue from showing again; "Not now" leaves it
				// unset so it will show next time.
				PlayerPrefs.SetInt ("callRateDialogue", 1);
				commonThingsOnRateDialogue ("Like Button Pressed from Rate Dialogue");          
				Application.OpenURL ("https://play.google.com/store/apps/details?id=com.melrovik.fashion.store.manager.cashier.girl");
		}

		public void clickOnDontLikeButton ()
		{
				PlayerPrefs.SetInt ("callRateDialogue", 1);
				commonThingsOnRateDialogue ("Don't Like Button Pressed from Rate Dialogue");
				ConsoliGSSUtills.sendFeedbackEmail ();
		}

		public void clickOnNotNow ()
		{
				commonThingsOnRateDialogue ("Not Now Button Pressed from Rate Dialogue");
		}

		public void commonThingsOnRateDialogue (string text)
		{
				// Time is restored before the shrink tween, and scoring runs only once the
				// dialogue is hidden.
				Time.timeScale = 1;
				ConsoliGSSUtills.logScreen (text);
				SoundManager._instance.buttonSound (1f);
				LeanTween.scale (rateDialogue, new Vector3 (0.5f, 0.5f, 0.5f), 0.3f).setOnComplete (() => {
						rateDialogue.SetActive (false);
						commonThingsOnGameComplete ();
			
				});
		}

		IEnumerator startTyping ()
		{
				textForTutorial.SetActive (true);
				char[] textChangeInCharArray = textToType.ToCharArray ();
				string value = string.Empty;
				// Each character adds one sound and a 0.1 s wait, so 20 characters take about 2
				// seconds.
				for (int i = 0; i < textChangeInCharArray.Length; i++) {
						SoundManager._instance.calculatorSound (1f);
						value = value + textChangeInCharArray [i];
						tutorialText.text = value;
						yield return new WaitForSeconds (0.1f);
				}


		}


		IEnumerator playAnimationOfAdButton ()
		{
				// The integer range gives a wait of 30 to 49 seconds.
				int randTime = Random.Range (30, 50);
				yield return new WaitForSeconds (randTime);
				// Stop before Play makes the animation restart from the beginning.
				adButton.Stop ();
				adButton.Play ();
				// The coroutine starts itself again, so the pulse repeats while this object is
				// alive.
				StartCoroutine (playAnimationOfAdButton ());
		}

		public void clickOnAdButton ()
		{
				ConsoliGSSUtills.logScreen ("Ad Button Clicked of Gameplay");

				ConsoliGSSUtills.showAd (1);
				SoundManager._instance.buttonSound (1f);
		}
}
