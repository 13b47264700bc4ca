/*
 * Runs the in-game shop: the coin display, the in-app purchase buttons, and a rewarded video for
 * free coins. Purchase buttons pass this object to GSSInAppPurchases.PurchaseItem, and results
 * come back through the IGSSInAppPurchases callbacks, where PurchaseSuccessful applies the reward
 * for each sku. Coins, the unlock-everything flag and the remove-ads flag are kept in PlayerPrefs.
 * One-time items that have been bought are greyed out with their buttons disabled, both in Start
 * and on purchase. The rewarded-video event is subscribed in Start and removed in OnDestroy.
 */
namespace FarmCashier
{
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;

    public class Shop : MonoBehaviour, IGSSInAppPurchases
    {
        [Header("GameObject")]
        public GameObject unlockEverythingButton;

        public GameObject removeAdsButton;

        public GameManager gameManager;

        [Header("UI Stuff")]
        public Text coinsText;

        private void Start()
        {
            ConsoliAds.onRewardedVideoAdCompletedEvent += rewardOnRewardedVideo;

            int totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
            coinsText.text = "" + totalCoins;

            // Unset flags default to 0, which leaves the buttons white and usable.
            if (PlayerPrefs.GetInt(GameConstants.isunlockAll, 0) == 0)
            {
                unlockEverythingButton.GetComponent<Image>().color = Color.white;
            }
            else
            {
                unlockEverythingButton.GetComponent<Image>().color = Color.gray;
                unlockEverythingButton.GetComponent<Button>().enabled = false;
            }

            if (PlayerPrefs.GetInt(GameConstants.isRemoveAds, 0) == 0)
            {
                removeAdsButton.GetComponent<Image>().color = Color.white;
            }
            else
            {
                removeAdsButton.GetComponent<Image>().color = Color.gray;
                removeAdsButton.GetComponent<Button>().enabled = false;
            }
        }

        private void OnDestroy()
        {
            ConsoliAds.onRewardedVideoAdCompletedEvent -= rewardOnRewardedVideo;
        }

        public void clickonUnlockAllButton()
        {
            SoundManager._instance.buttonSound(1);
            ConsoliGSSUtills.logScreen("Unlock Everything button Clicked");
            GSSInAppPurchases.PurchaseItem(GameConstants.unlockEverything, this);
        }

        public void clickonBuySmallPackButton()
        {
            SoundManager._instance.buttonSound(1);
            ConsoliGSSUtills.logScreen("Buy Small pack of Coins button Clicked");
            GSSInAppPurchases.PurchaseItem(GameConstants.coinPackOf300, this);
        }

        public void clickonBuyMediumPackButton()
        {
            SoundManager._instance.buttonSound(1);
            ConsoliGSSUtills.logScreen("Buy Small Medium pack of Coins button Clicked");
            GSSInAppPurchases.PurchaseItem(GameConstants.coinPackOf1000, this);
        }

        public void clickonBuyLargePackButton()
        {
            SoundManager._instance.buttonSound(1);
            ConsoliGSSUtills.logScreen("Buy Small Large pack of Coins button Clicked");
            GSSInAppPurchases.PurchaseItem(GameConstants.coinPackOf1500, this);
        }

        public void clickOnRemoveAdsButton()
        {
            SoundManager._instance.buttonSound(1);
            ConsoliGSSUtills.logScreen("Remove Ads button Clicked");
            GSSInAppPurchases.PurchaseItem(GameConstants.removeAds, this);
        }

        public void clickOnGetFreeCoins()
        {
            // This shared static tag marks the video as the shop's; rewardOnRewardedVideo pays out
            // only while it reads "ShopCheck".
            GameConstants.checkForWatchVideo = "ShopCheck";
            SoundManager._instance.buttonSound(1);
            ConsoliGSSUtills.logScreen("Watch Video button Clicked");
            Debug.Log("Reward Given after watch Video");
            ConsoliGSSUtills.showRewardedVideo();
        }

        public void rewardOnRewardedVideo()
        {
            Debug.Log("rewardOnRewardedVideo reward Given ");
            if (GameConstants.checkForWatchVideo == "ShopCheck")
            {
                // Cleared so a later video from another button pays nothing here.
                GameConstants.checkForWatchVideo = string.Empty;
                int totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
                // A shop video pays a fixed 20 coins, shown at once without the count-up
                // animation.
                totalCoins += 20;
                coinsText.text = "" + totalCoins;
                SoundManager._instance.coinsAddSound(1);
                PlayerPrefs.SetInt(GameConstants.totalCoins, totalCoins);
                Debug.Log("Reward Given " + totalCoins);
            }
        }

        /// <summary>
        /// The new total is saved before the animation starts, so the coins are kept even if the
        /// count-up is cut short.
        /// </summary>
        public void addCoins(int coins)
        {
            int totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
            totalCoins += coins;
            PlayerPrefs.SetInt(GameConstants.totalCoins, totalCoins);
            StartCoroutine(countCoins(totalCoins));
        }

        public void showCoins()
        {
            int totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
            coinsText.text = "" + totalCoins;
        }

        /// <summary>
        /// Shows random values below the final total every 0.1 seconds for about two seconds
        /// (around 20 ticks), then shows the true total. Random.Range with ints excludes the upper
        /// bound, and returns 0 when the total is 0.
        /// </summary>
        private IEnumerator countCoins(int coins)
        {
            int randomCoins;
            float time = 2;

            while (true)
            {
                randomCoins = Random.Range(0, coins);
                coinsText.text = "" + randomCoins;
                SoundManager._instance.coinsAddSound(1);
                time = time - 0.1f;
                yield return new WaitForSeconds(0.1f);

                if (time <= 0)
                {
                    break;
                }
            }

            coinsText.text = "" + coins;
        }

        /// <summary>
        /// Matches the sku against each product constant: the three coin packs add 500, 1000 and
        /// 1500 coins in that order, and an unknown sku does nothing.
        /// </summary>
        public void PurchaseSuccessful(string sku)
        {
            if (sku.Equals(GameConstants.unlockEverything))
            {
                PlayerPrefs.SetInt(GameConstants.isunlockAll, 1);
                // gameManager is optional; the saved flag alone records the unlock.
                if (gameManager != null)
                {
                    gameManager.unlockAll();
                }

                ConsoliGSSUtills.logScreen("Everything Unlocked");
                unlockEverythingButton.GetComponent<Image>().color = Color.gray;
                unlockEverythingButton.GetComponent<Button>().enabled = false;
            }
            else if (sku.Equals(GameConstants.coinPackOf300))
            {
                addCoins(500);
            }
            else if (sku.Equals(GameConstants.coinPackOf1000))
            {
                addCoins(1000);
            }
            else if (sku.Equals(GameConstants.coinPackOf1500))
            {
                addCoins(1500);
            }
            else if (sku.Equals(GameConstants.removeAds))
            {
                PlayerPrefs.SetInt(GameConstants.isRemoveAds, 1);
                removeAdsButton.GetComponent<Image>().color = Color.gray;
                removeAdsButton.GetComponent<Button>().enabled = false;
                ConsoliGSSUtills.logScreen("Ads Removed");
                ConsoliGSSUtills.removeAds();
            }
        }

        /// <summary>
        /// Canceled and failed purchases leave coins, flags and buttons unchanged.
        /// </summary>
        public void PurchaseCanceled(string sku)
        {
        }

        public void PurchaseFailed(string sku)
        {
        }
    }
}
