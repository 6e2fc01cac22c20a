/*
 * Runs the shop screen: it keeps the coin total in PlayerPrefs, starts in-app purchases and
 * rewarded videos, and applies what they return. Start reads the saved coins and purchase flags to
 * fill the label and grey out the unlock and remove-ads buttons if they were already bought. It
 * also subscribes to the rewarded-video completion event, and OnDestroy unsubscribes. Each buy
 * button sends a SKU key and this Shop to the purchase helper. PurchaseSuccessful matches the
 * returned SKU against both key sets and either saves a flag or grants coins through addCoins,
 * which saves first and then animates the label with countCoins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Shop : MonoBehaviour,IGSSInAppPurchases
{

    [Header("GameObject")]
    public GameObject unlockEverythingButton;
    public GameObject removeAdsButton;

    [Header("UI Stuff")]
    public Text coinsText;


    private void Start()
    {
        // The handler is added here and removed in OnDestroy, so the static event stops calling
        // this Shop once it is destroyed.
        ConsoliAds.onRewardedVideoAdCompletedEvent += rewardOnRewardedVideo;

        //set text of coins text
        coinsText.text = PlayerPrefs.GetInt(GameConstants.totalCoins, 0).ToString();


        //CHECK IF EVERYTHING IS UNLOCKED
        //makr the unlock everything button gray and disable 
        if (PlayerPrefs.GetInt(GameConstants.isunlockAll, 0) == 0)
        {
            // A flag of 0, which is also the default when the key was never saved, means not yet
            // bought, so the button stays white and usable.
            unlockEverythingButton.GetComponent<Image>().color = Color.white;

        }
        //else disable the unlock button
        else
        {
            unlockEverythingButton.GetComponent<Image>().color = Color.gray;
            // Only the Button component is disabled, so the grey image still shows but clicks do
            // nothing; PurchaseSuccessful repeats this same pair of steps right after a purchase.
            unlockEverythingButton.GetComponent<Button>().enabled = false;
        }





        //CHECK IF ADS ARE REMOVED
        //makr the remove ads button gray and disable 
        if (PlayerPrefs.GetInt(GameConstants.isRemoveAds, 0) == 0)
        {
            removeAdsButton.GetComponent<Image>().color = Color.white;
        }
        //else disable the remove ads button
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

    //unlock all items button
    public void clickonUnlockAllButton()
    {
        SoundManager.instance.buttonsSound();

        ConsoliGSSUtills.logScreen("Unlock Everything button Clicked");
        // Passes this Shop, which implements the purchase callback interface, so the outcome comes
        // back to PurchaseSuccessful or PurchaseCanceled here.
        PELDERIXInAppPurchases.PurchaseItem(GameConstants.unlockEverythingKey, this);
    }

    //buy small pakc of coins button
    public void clickonBuySmallPackButton()
    {
        SoundManager.instance.buttonsSound();

        ConsoliGSSUtills.logScreen("Buy Small pack of Coins button Clicked");
        PELDERIXInAppPurchases.PurchaseItem(GameConstants.buySmallPackOfCoinsKey, this);
    }


    //buy medium pakc of coins button
    public void clickonBuyMediumPackButton()
    {
        SoundManager.instance.buttonsSound();

        ConsoliGSSUtills.logScreen("Buy Small Medium pack of Coins button Clicked");
        PELDERIXInAppPurchases.PurchaseItem(GameConstants.buyMediumPackOfCoinsKey, this);
    }


    //buy large pakc of coins button
    public void clickonBuyLargePackButton()
    {

        SoundManager.instance.buttonsSound();

        ConsoliGSSUtills.logScreen("Buy Small Large pack of Coins button Clicked");
        PELDERIXInAppPurchases.PurchaseItem(GameConstants.buyLargePackOfCoinsKey, this);
    }


    //remove ads button
    public void clickOnRemoveAdsButton()
    {

        SoundManager.instance.buttonsSound();

        ConsoliGSSUtills.logScreen("Remove Ads button Clicked");
        PELDERIXInAppPurchases.PurchaseItem(GameConstants.removeAdsKey, this);
    }






    //watch video to get free coins;
    public void clickOnGetFreeCoins()
    {
        // This shared static flag is what rewardOnRewardedVideo checks, so a video started
        // elsewhere with a different value gives no shop coins when the completion event fires.
        GameConstants.checkForWatchVideo = "ShopCheck";
        SoundManager.instance.buttonsSound();

        ConsoliGSSUtills.logScreen("Watch Video button Clicked");

        Debug.Log("Reward Given after watch Video");

        ConsoliGSSUtills.showRewardedVideo();
    }

    public void rewardOnRewardedVideo()
    {
        Debug.Log("rewardOnRewardedVideo reward Given ");


        if (GameConstants.checkForWatchVideo == "ShopCheck")
        {
            // add coins to get coins 
            int currentCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
            // Example: 130 saved coins become 150, and the label is set straight away without the
            // countCoins animation.
            currentCoins += 20;
            coinsText.text = currentCoins.ToString();
            SoundManager.instance.coinsCountSound();

            PlayerPrefs.SetInt(GameConstants.totalCoins, currentCoins);

            Debug.Log("Reward Given " + currentCoins);
        }
    }

    //coins reward
    public void addCoins(int coins)
    {
        // The new total is saved before the animation starts, so leaving the screen during the
        // two-second count keeps the coins.
        int currentCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        //add coins
        currentCoins += coins;
        //save coins
        PlayerPrefs.SetInt(GameConstants.totalCoins, currentCoins);

        //start coroutine for text
        StartCoroutine(countCoins(currentCoins));
    }

    //instantly count coins
    public void showCoins()
    {
        // Reads the saved total and shows it at once, with no count animation.
        int currentCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        coinsText.text = currentCoins.ToString();
    }

    #region links for middle land

    //unlock all items button
    public void clickonUnlockAllButtonLM()
    {
        SoundManager.instance.buttonsSound();

        ConsoliGSSUtills.logScreen("Unlock Everything button Clicked");
        PELDERIXInAppPurchases.PurchaseItem(GameConstants.unlockEverythingKeyLM, this);
    }

    //buy small pakc of coins button
    public void clickonBuySmallPackButtonLM()
    {
        SoundManager.instance.buttonsSound();

        ConsoliGSSUtills.logScreen("Buy Small pack of Coins button Clicked");
        PELDERIXInAppPurchases.PurchaseItem(GameConstants.buySmallPackOfCoinsKeyLM, this);
    }


    //buy medium pakc of coins button
    public void clickonBuyMediumPackButtonLM()
    {

        SoundManager.instance.buttonsSound();

        ConsoliGSSUtills.logScreen("Buy Small Medium pack of Coins button Clicked");
        PELDERIXInAppPurchases.PurchaseItem(GameConstants.buyMediumPackOfCoinsKeyLM, this);
    }


    //buy large pakc of coins button
    public void clickonBuyLargePackButtonLM()
    {
        SoundManager.instance.buttonsSound();

        ConsoliGSSUtills.logScreen("Buy Small Large pack of Coins button Clicked");
        PELDERIXInAppPurchases.PurchaseItem(GameConstants.buyLargePackOfCoinsKeyLM, this);
    }


    //remove ads button
    public void clickOnRemoveAdsButtonLM()
    {
        SoundManager.instance.buttonsSound();

        ConsoliGSSUtills.logScreen("Remove Ads button Clicked");
        PELDERIXInAppPurchases.PurchaseItem(GameConstants.removeAdsKeyLM, this);
    }

    #endregion

    //-------------------------------------------------------------------------------------------

    #region IN-APP PURCHASES CALLBACKS


    IEnumerator countCoins(int coins)
    {


        // The loop runs for about twenty ticks of 0.1 s, and each tick shows a random value in [0,
        // coins). Example: 200 saved plus a 500 pack gives 700, so the label flickers below 700
        // and then settles on exactly 700.
        float time = 2;
        while (true)
        {
            // The int overload of Random.Range excludes its upper bound, and for coins of 0 it
            // returns 0.
            int randomCoins = UnityEngine.Random.Range(0, coins);
            coinsText.text = randomCoins.ToString();
            SoundManager.instance.coinsCountSound();
            time -= .1f;
            yield return new WaitForSeconds(.1f);

            if (time <= 0)
            {
                break;
            }
        }

        coinsText.text = coins.ToString();
    }


    /// <summary>
    /// Compares with sku.Equals, so the sku must not be null; a SKU that matches no key changes
    /// nothing.
    /// </summary>
    public void PurchaseSuccessful(string sku)
    {
        if (sku.Equals(GameConstants.unlockEverythingKey))
        {
            PlayerPrefs.SetInt(GameConstants.isunlockAll, 1);
            ConsoliGSSUtills.logScreen("Everything Unlocked");
            unlockEverythingButton.GetComponent<Image>().color = Color.gray;
            unlockEverythingButton.GetComponent<Button>().enabled = false;


            // When no GameManager instance exists, the item unlock in the game manager is skipped,
            // but the saved isunlockAll flag still records the purchase.
            if(GameManager.instance != null)
            {
                GameManager.instance.unlockAllItems();
            }

        }

        else if (sku.Equals(GameConstants.buySmallPackOfCoinsKey))
        {
            // Packs grant 500, 1100 and 2500 coins; the LM keys below grant the same amounts.
            addCoins(500);
        }
        else if (sku.Equals(GameConstants.buyMediumPackOfCoinsKey))
        {
            addCoins(1100);
        }

        else if (sku.Equals(GameConstants.buyLargePackOfCoinsKey))
        {
            addCoins(2500);
        }

        else if (sku.Equals(GameConstants.removeAdsKey))
        {
            // The flag is saved before the ad call, so Start greys out this button on later visits
            // even if the ad removal here does not take effect.
            PlayerPrefs.SetInt(GameConstants.isRemoveAds, 1);
            removeAdsButton.GetComponent<Image>().color = Color.gray;
            removeAdsButton.GetComponent<Button>().enabled = false;
            ConsoliGSSUtills.logScreen("Ads Removed");

            //Code for Removing ads

            ConsoliGSSUtills.removeAds();
        }

        //middle land links
        else if (sku.Equals(GameConstants.unlockEverythingKeyLM))
        {
            // The LM keys share the same saved flags and buttons as the plain keys, so buying
            // either one disables the same button.
            PlayerPrefs.SetInt(GameConstants.isunlockAll, 1);
            ConsoliGSSUtills.logScreen("Everything Unlocked");
            unlockEverythingButton.GetComponent<Image>().color = Color.gray;
            unlockEverythingButton.GetComponent<Button>().enabled = false;


            if (GameManager.instance != null)
            {
                GameManager.instance.unlockAllItems();
            }
        }

        else if (sku.Equals(GameConstants.buySmallPackOfCoinsKeyLM))
        {
            addCoins(500);
        }
        else if (sku.Equals(GameConstants.buyMediumPackOfCoinsKeyLM))
        {
            addCoins(1100);
        }

        else if (sku.Equals(GameConstants.buyLargePackOfCoinsKeyLM))
        {
            addCoins(2500);
        }

        else if (sku.Equals(GameConstants.removeAdsKeyLM))
        {
            PlayerPrefs.SetInt(GameConstants.isRemoveAds, 1);
            ConsoliGSSUtills.logScreen("Ads Removed");
            removeAdsButton.GetComponent<Image>().color = Color.gray;
            removeAdsButton.GetComponent<Button>().enabled = false;
            //Code for Removing ads

            ConsoliGSSUtills.removeAds();
        }
    }


    /// <summary>
    /// A cancelled purchase changes nothing, so the button stays enabled and coins stay as they
    /// were.
    /// </summary>
    public void PurchaseCanceled(string sku)
    {

    }


    #endregion

}
