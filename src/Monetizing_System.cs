/*
 * A single persistent component runs rewarded ads, interstitial ads and in-app purchases of flag
 * items. Awake keeps the first copy alive across scene loads and destroys any later copy. Start
 * begins AdMob setup and Unity IAP setup, and both finish later through callbacks. A rewarded
 * view, from AdMob or from the Unity Ads fallback, ends in RewardUser, which applies reward_Type
 * to the scene's Canvas or to saved gold. A purchase goes from BuyNonConsumable to BuyProductID to
 * the store, then to ProcessPurchase, which sets a "PI_*" PlayerPrefs flag and refreshes the main
 * menu market; Check_Product rebuilds those flags from store receipts.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

public class Monetizing_System : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so its value survives scene loads and is shared by every copy of this component.
    /// Awake reads it to let only the first copy persist.
    /// </summary>
    static bool created = false;
    /// <summary>
    /// Must be set before Button_ShowRewardedAd is called, because RewardUser reads it only when
    /// the reward callback arrives later.
    /// </summary>
    public rewardType reward_Type;
    /// <summary>
    /// Gold added to the saved "Gold" total when an extraGold reward is granted.
    /// </summary>
    public int rewarded_Gold;
    /// <summary>
    /// Selects the branch RewardUser runs. extraCannon resumes an out-of-ammo level; extraGold adds
    /// saved gold and doubles the level's gold.
    /// </summary>
    public enum rewardType
    {
        extraCannon,
        extraGold
    }

    /// <summary>
    /// AdMob's singleton rewarded-video object, fetched in Initialize_Admob. Button_ShowRewardedAd
    /// dereferences it, so Start must have run before the button is used.
    /// </summary>
    private RewardBasedVideoAd rewardBasedVideo;
    /// <summary>
    /// Replaced on each RequestInterstitial_Admob call, which first destroys the previous instance.
    /// </summary>
    public InterstitialAd interstitial;


    /// <summary>
    /// Passed to MobileAds.Initialize before any ad is loaded.
    /// </summary>
    private string appId = "YOUR_ADMOB_APP_ID";
    /// <summary>
    /// Ad unit used by every rewarded video load in RequestRewardBasedVideo_Admob.
    /// </summary>
    private string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";
    /// <summary>
    /// Ad unit given to each new InterstitialAd.
    /// </summary>
    private string interstitialId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

    public static int interstitialCounter;

    void Awake()
    {
        // The first instance marks its GameObject to survive scene changes. Any later instance,
        // such as one in a scene that is loaded again, destroys its own GameObject, so only one
        // set of ad handlers and store listeners stays registered.
        if (!created)
        {
            DontDestroyOnLoad(this.gameObject);
            created = true;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        // Both setups start asynchronous work. Ads become showable only after a load completes,
        // and purchases work only after OnInitialized stores the controller.
        Initialize_Admob();

        Initialize_Purchase_System();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Called from the AdMob rewarded event and from a finished Unity Ads view. Each branch finds
    /// objects by name, so the active scene must contain a "Canvas" with the components used and
    /// the matching reward button. If one is missing, GameObject.Find returns null and the member
    /// access throws.
    /// </summary>
    private void RewardUser()
    {
        if (reward_Type == rewardType.extraCannon)
        {
            // Counts the extra ball taken and adds one ball to the current ammo.
            GameObject.Find("Canvas").GetComponent<Game_Engine>().extra_Cannonball_Taken += 1;

            GameObject.Find("Canvas").GetComponent<Game_Engine>().ammo_Count += 1;


            // Puts the level back into a playable state: result goes back to success, the result
            // and out-of-ammo panels are hidden, the game panel is shown, and the no-ammo timer
            // restarts at 15 with its countdown text cleared.
            GameObject.Find("Canvas").GetComponent<Game_Engine>().result = Game_Engine.LevelResult.success;
            GameObject.Find("Canvas").GetComponent<UI_Ingame>().Result_Panel.SetActive(false);
            GameObject.Find("Canvas").GetComponent<UI_Ingame>().panel_No_Ball_Defeat.SetActive(false);
            GameObject.Find("Canvas").GetComponent<UI_Ingame>().Game_Panel.SetActive(true);
            GameObject.Find("Canvas").GetComponent<Game_Engine>().no_Ammo_Timer = 15;
            GameObject.Find("Canvas").GetComponent<UI_Ingame>().no_Ammo_Counter.text = string.Empty;

            // Hides the reward button so this reward cannot be requested again from the same
            // button.
            GameObject.Find("Reward_Button_ExtraCannon[SN]").SetActive(false);

            // Reports the level number through StaticField only in the "Level Play" scene, where
            // the Canvas carries a LevelMaker.
            if (SceneManager.GetActiveScene().name == "Level Play")
            {
                StaticField.Event_Ad_Watched_CannonBall(GameObject.Find("Canvas").GetComponent<LevelMaker>().level_No);
            }
        }

        if (reward_Type == rewardType.extraGold)
        {
            // GetInt returns 0 for a missing key, so the first reward starts from zero. For
            // example, a saved 120 with rewarded_Gold 50 becomes 170.
            PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + rewarded_Gold);

            GameObject.Find("Reward_Button_ExtraGold[SN]").SetActive(false);

            if (SceneManager.GetActiveScene().name == "Level Play")
            {
                StaticField.Event_Ad_Watched_ExtraGold(GameObject.Find("Canvas").GetComponent<LevelMaker>().level_No);
            }

            // Doubles the gold counted for this level, for example 30 becomes 60. Count_Coin is
            // then started as a coroutine owned by this persistent component rather than by the
            // Canvas.
            GameObject.Find("Canvas").GetComponent<Game_Engine>().gold = GameObject.Find("Canvas").GetComponent<Game_Engine>().gold * 2;

            StartCoroutine(GameObject.Find("Canvas").GetComponent<Game_Engine>().Count_Coin());
        }
    }

    /// <summary>
    /// Shows the AdMob ad if one is loaded. Otherwise it queues a new AdMob load for a later press
    /// and tries the Unity Ads "rewardedVideo" placement right away. If neither is ready, nothing
    /// is shown and no reward is given.
    /// </summary>
    public void Button_ShowRewardedAd()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            // The load runs asynchronously, so it cannot serve this press; it only prepares a
            // later one.
            Load_Ad_Admob();


            //Unity:
            if (Advertisement.IsReady("rewardedVideo"))
            {
                // The outcome is delivered to Unity_Rewarded_Ad_Event_Handler, which grants the
                // reward only for a finished view.
                Advertisement.Show("rewardedVideo", new ShowOptions() { resultCallback = Unity_Rewarded_Ad_Event_Handler });
            }
        }
    }





    //Admob

    private void Initialize_Admob()
    {
        // Must come before the first LoadAd call below.
        MobileAds.Initialize(appId);

        // Get singleton reward based video ad reference.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        // Loads the first rewarded video at startup so one may be ready by the first button press.
        Load_Ad_Admob();
    }

    /// <summary>
    /// Public entry point for reloading the rewarded video, also used by the Button_ShowRewardedAd
    /// fallback.
    /// </summary>
    public void Load_Ad_Admob()
    {
        RequestRewardBasedVideo_Admob();
    }

    private void RequestRewardBasedVideo_Admob()
    {
        // A plain request with no targeting. Success or failure is reported through the OnAdLoaded
        // and OnAdFailedToLoad handlers registered in Initialize_Admob.
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, adUnitId);
    }

    // Returns an ad request with custom ad targeting.
    private AdRequest CreateAdRequest()
    {
        // Builds a request carrying test-device, keyword, targeting and extra settings through the
        // same builder chain.
        return new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")
            .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
            .AddKeyword("game")
            .SetGender(Gender.Male)
            .SetBirthday(new DateTime(1985, 1, 1))
            .TagForChildDirectedTreatment(false)
            .AddExtra("color_bg", "9B30FF")
            .Build();
    }

    /// <summary>
    /// Destroys the old interstitial before replacing it, so only the newest instance is kept.
    /// </summary>
    private void RequestInterstitial_Admob()
    {
        if (interstitial != null)
        {
            interstitial.Destroy();
        }

        // Create an interstitial.
        interstitial = new InterstitialAd(interstitialId);

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }

    /// <summary>
    /// The first call only creates and loads an interstitial and returns without showing anything.
    /// Later calls show it once it reports loaded, or start a fresh load if not. For example, call
    /// one loads, and call two, made after loading finishes, shows it.
    /// </summary>
    private void Show_Interstitial_Admob()
    {
        if (interstitial == null)
        {
            RequestInterstitial_Admob();
            return;
        }

        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            RequestInterstitial_Admob();
        }
    }


    /// <summary>
    /// This handler and the other AdMob handlers below only print, except
    /// HandleRewardBasedVideoRewarded.
    /// </summary>
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print(
            "HandleRewardBasedVideoFailedToLoad event received with message: "
                             + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoClosed event received");
    }

    /// <summary>
    /// The only AdMob callback that changes game state. The Reward argument is not read; the
    /// reward's size comes from reward_Type and rewarded_Gold.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        RewardUser();
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLeftApplication event received");
    }



    //Unity
    void Unity_Rewarded_Ad_Event_Handler(ShowResult result)
    {
        // Only Finished grants a reward. Failed and Skipped only log.
        switch (result)
        {
            case ShowResult.Failed:
                Debug.Log("Failed: Internet?");
                break;
            case ShowResult.Skipped:
                Debug.Log("Player Didn't fully Watch AD");
                break;
            case ShowResult.Finished:
                Debug.Log("Grant Reward To Player");
                RewardUser();
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Each store id is paired with one "PI_LF_n" or "PI_RF_n" key of the same index in
    /// BuyNonConsumable, ProcessPurchase and Check_Product. Adding a flag means editing those three
    /// places and Initialize_Purchasing.
    /// </summary>
    public static string product_LeftFlag_5Star = "lf0";
    public static string product_LeftFlag_8Star = "lf1";
    public static string product_LeftFlag_cCcRed = "lf2";
    public static string product_LeftFlag_cCcGreen = "lf3";
    public static string product_LeftFlag_Kayi = "lf4";
    public static string product_LeftFlag_GoldenCrescent = "lf5";
    public static string product_LeftFlag_TripleGoldenCrescent = "lf6";
    public static string product_LeftFlag_Crimea = "lf7";
    public static string product_LeftFlag_GokTurk = "lf8";
    public static string product_LeftFlag_Selchuk = "lf9";
    public static string product_LeftFlag_Smiley = "lf10";
    public static string product_LeftFlag_DravelinRepublic = "lf11";
    /// <summary>
    /// Right-flag ids mirror the left set, index for index.
    /// </summary>
    public static string product_RightFlag_5Star = "rf0";
    public static string product_RightFlag_8Star = "rf1";
    public static string product_RightFlag_cCcRed = "rf2";
    public static string product_RightFlag_cCcGreen = "rf3";
    public static string product_RightFlag_Kayi = "rf4";
    public static string product_RightFlag_GoldenCrescent = "rf5";
    public static string product_RightFlag_TripleGoldenCrescent = "rf6";
    public static string product_RightFlag_Crimea = "rf7";
    public static string product_RightFlag_GokTurk = "rf8";
    public static string product_RightFlag_Selchuk = "rf9";
    public static string product_RightFlag_Smiley = "rf10";
    public static string product_RightFlag_DravelinRepublic = "rf11";

    /// <summary>
    /// Static, so it is shared across instances. It is assigned only in OnInitialized and stays
    /// null until the store finishes initializing.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    private static Dictionary<string, int> br;

    private void Initialize_Purchase_System()
    {
        if (m_StoreController == null)
        {
            Initialize_Purchasing();
        }
    }

    /// <summary>
    /// Purchases and receipt checks need both references, and both are set together in
    /// OnInitialized.
    /// </summary>
    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    private void Initialize_Purchasing()
    {
        // Repeats the guard so a direct call cannot start a second initialization once the store
        // is ready.
        if (IsInitialized())
        {
            return;
        }

        // Uses the standard purchasing module, which picks the store for the current platform.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.Configure<IGooglePlayConfiguration>().SetPublicKey(string.Empty);


        // All 24 products are registered as non-consumable, so the store keeps their ownership and
        // receipts that Check_Product can read later.
        builder.AddProduct(product_LeftFlag_5Star, ProductType.NonConsumable);
        builder.AddProduct(product_LeftFlag_8Star, ProductType.NonConsumable);
        builder.AddProduct(product_LeftFlag_cCcRed, ProductType.NonConsumable);
        builder.AddProduct(product_LeftFlag_cCcGreen, ProductType.NonConsumable);
        builder.AddProduct(product_LeftFlag_Kayi, ProductType.NonConsumable);
        builder.AddProduct(product_LeftFlag_GoldenCrescent, ProductType.NonConsumable);
        builder.AddProduct(product_LeftFlag_TripleGoldenCrescent, ProductType.NonConsumable);
        builder.AddProduct(product_LeftFlag_Crimea, ProductType.NonConsumable);
        builder.AddProduct(product_LeftFlag_GokTurk, ProductType.NonConsumable);
        builder.AddProduct(product_LeftFlag_Selchuk, ProductType.NonConsumable);
        builder.AddProduct(product_LeftFlag_Smiley, ProductType.NonConsumable);
        builder.AddProduct(product_LeftFlag_DravelinRepublic, ProductType.NonConsumable);

        builder.AddProduct(product_RightFlag_5Star, ProductType.NonConsumable);
        builder.AddProduct(product_RightFlag_8Star, ProductType.NonConsumable);
        builder.AddProduct(product_RightFlag_cCcRed, ProductType.NonConsumable);
        builder.AddProduct(product_RightFlag_cCcGreen, ProductType.NonConsumable);
        builder.AddProduct(product_RightFlag_Kayi, ProductType.NonConsumable);
        builder.AddProduct(product_RightFlag_GoldenCrescent, ProductType.NonConsumable);
        builder.AddProduct(product_RightFlag_TripleGoldenCrescent, ProductType.NonConsumable);
        builder.AddProduct(product_RightFlag_Crimea, ProductType.NonConsumable);
        builder.AddProduct(product_RightFlag_GokTurk, ProductType.NonConsumable);
        builder.AddProduct(product_RightFlag_Selchuk, ProductType.NonConsumable);
        builder.AddProduct(product_RightFlag_Smiley, ProductType.NonConsumable);
        builder.AddProduct(product_RightFlag_DravelinRepublic, ProductType.NonConsumable);



        // Passes this component as the listener. The result arrives in OnInitialized or
        // OnInitializeFailed, and purchases later arrive in ProcessPurchase or OnPurchaseFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Maps the UI item name, which is the same string as its PlayerPrefs key, to a store id. For
    /// example "PI_RF_3" buys "rf3". An unknown name reaches default and does nothing.
    /// </summary>
    public void BuyNonConsumable(string itemName)
    {
        switch (itemName)
        {
            case "PI_LF_0":
                BuyProductID(product_LeftFlag_5Star);
                break;

            case "PI_LF_1":
                BuyProductID(product_LeftFlag_8Star);
                break;

            case "PI_LF_2":
                BuyProductID(product_LeftFlag_cCcRed);
                break;

            case "PI_LF_3":
                BuyProductID(product_LeftFlag_cCcGreen);
                break;

            case "PI_LF_4":
                BuyProductID(product_LeftFlag_Kayi);
                break;

            case "PI_LF_5":
                BuyProductID(product_LeftFlag_GoldenCrescent);
                break;

            case "PI_LF_6":
                BuyProductID(product_LeftFlag_TripleGoldenCrescent);
                break;

            case "PI_LF_7":
                BuyProductID(product_LeftFlag_Crimea);
                break;

            case "PI_LF_8":
                BuyProductID(product_LeftFlag_GokTurk);
                break;

            case "PI_LF_9":
                BuyProductID(product_LeftFlag_Selchuk);
                break;

            case "PI_LF_10":
                BuyProductID(product_LeftFlag_Smiley);
                break;

            case "PI_LF_11":
                BuyProductID(product_LeftFlag_DravelinRepublic);
                break;

            case "PI_RF_0":
                BuyProductID(product_RightFlag_5Star);
                break;

            case "PI_RF_1":
                BuyProductID(product_RightFlag_8Star);
                break;

            case "PI_RF_2":
                BuyProductID(product_RightFlag_cCcRed);
                break;

            case "PI_RF_3":
                BuyProductID(product_RightFlag_cCcGreen);
                break;

            case "PI_RF_4":
                BuyProductID(product_RightFlag_Kayi);
                break;

            case "PI_RF_5":
                BuyProductID(product_RightFlag_GoldenCrescent);
                break;

            case "PI_RF_6":
                BuyProductID(product_RightFlag_TripleGoldenCrescent);
                break;

            case "PI_RF_7":
                BuyProductID(product_RightFlag_Crimea);
                break;

            case "PI_RF_8":
                BuyProductID(product_RightFlag_GokTurk);
                break;

            case "PI_RF_9":
                BuyProductID(product_RightFlag_Selchuk);
                break;

            case "PI_RF_10":
                BuyProductID(product_RightFlag_Smiley);
                break;

            case "PI_RF_11":
                BuyProductID(product_RightFlag_DravelinRepublic);
                break;


            default:
                break;
        }
    }

    private void BuyProductID(string productId)
    {
        // Before OnInitialized has run, this only logs and no purchase starts.
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            // WithID returns null for an id that was not registered. Both that case and an
            // unavailable product only log.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // Asynchronous; the outcome comes back through ProcessPurchase or
                // OnPurchaseFailed.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    /// <summary>
    /// Compares the purchased id ordinally with each of the 24 ids, sets the matching key to 1 and
    /// refreshes the market. For example "lf2" sets "PI_LF_2". Every path, including an
    /// unrecognized id, returns Complete, so the store treats the transaction as finished.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, product_LeftFlag_5Star, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("PI_LF_0", 1);
            RefreshMarket();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_LeftFlag_8Star, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("PI_LF_1", 1);
            RefreshMarket();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_LeftFlag_cCcRed, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("PI_LF_2", 1);
            RefreshMarket();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_LeftFlag_cCcGreen, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("PI_LF_3", 1);
            RefreshMarket();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_LeftFlag_Kayi, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("PI_LF_4", 1);
            RefreshMarket();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_LeftFlag_GoldenCrescent, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("PI_LF_5", 1);
            RefreshMarket();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_LeftFlag_TripleGoldenCrescent, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("PI_LF_6", 1);
            RefreshMarket();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_LeftFlag_Crimea, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("PI_LF_7", 1);
            RefreshMarket();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_LeftFlag_GokTurk, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("PI_LF_8", 1);
            RefreshMarket();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_LeftFlag_Selchuk, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("PI_LF_9", 1);
            RefreshMarket();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_LeftFlag_Smiley, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("PI_LF_10", 1);
            RefreshMarket();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_LeftFlag_DravelinRepublic, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("PI_LF_11", 1);
            RefreshMarket();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_RightFlag_5Star, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("PI_RF_0", 1);
            RefreshMarket();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_RightFlag_8Star, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("PI_RF_1", 1);
            RefreshMarket();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_RightFlag_cCcRed, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("PI_RF_2", 1);
            RefreshMarket();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_RightFlag_cCcGreen, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("PI_RF_3", 1);
            RefreshMarket();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_RightFlag_Kayi, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("PI_RF_4", 1);
            RefreshMarket();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_RightFlag_GoldenCrescent, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("PI_RF_5", 1);
            RefreshMarket();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_RightFlag_TripleGoldenCrescent, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("PI_RF_6", 1);
            RefreshMarket();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_RightFlag_Crimea, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("PI_RF_7", 1);
            RefreshMarket();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_RightFlag_GokTurk, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("PI_RF_8", 1);
            RefreshMarket();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_RightFlag_Selchuk, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("PI_RF_9", 1);
            RefreshMarket();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_RightFlag_Smiley, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("PI_RF_10", 1);
            RefreshMarket();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_RightFlag_DravelinRepublic, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("PI_RF_11", 1);
            RefreshMarket();
        }
        else
        {
            // An unrecognized id sets no flag and is only logged.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        return PurchaseProcessingResult.Complete;
    }


    /// <summary>
    /// Sets the key for every product the store holds a receipt for, then refreshes the market once
    /// at the end. It needs OnInitialized to have run, because Open_Product_If_Its_Receipt uses
    /// m_StoreController without checking it.
    /// </summary>
    public void Check_Product()
    {
        Open_Product_If_Its_Receipt(product_LeftFlag_5Star, "PI_LF_0");
        Open_Product_If_Its_Receipt(product_LeftFlag_8Star, "PI_LF_1");
        Open_Product_If_Its_Receipt(product_LeftFlag_cCcRed, "PI_LF_2");
        Open_Product_If_Its_Receipt(product_LeftFlag_cCcGreen, "PI_LF_3");
        Open_Product_If_Its_Receipt(product_LeftFlag_Kayi, "PI_LF_4");
        Open_Product_If_Its_Receipt(product_LeftFlag_GoldenCrescent, "PI_LF_5");
        Open_Product_If_Its_Receipt(product_LeftFlag_TripleGoldenCrescent, "PI_LF_6");
        Open_Product_If_Its_Receipt(product_LeftFlag_Crimea, "PI_LF_7");
        Open_Product_If_Its_Receipt(product_LeftFlag_GokTurk, "PI_LF_8");
        Open_Product_If_Its_Receipt(product_LeftFlag_Selchuk, "PI_LF_9");
        Open_Product_If_Its_Receipt(product_LeftFlag_Smiley, "PI_LF_10");
        Open_Product_If_Its_Receipt(product_LeftFlag_DravelinRepublic, "PI_LF_11");

        Open_Product_If_Its_Receipt(product_RightFlag_5Star, "PI_RF_0");
        Open_Product_If_Its_Receipt(product_RightFlag_8Star, "PI_RF_1");
        Open_Product_If_Its_Receipt(product_RightFlag_cCcRed, "PI_RF_2");
        Open_Product_If_Its_Receipt(product_RightFlag_cCcGreen, "PI_RF_3");
        Open_Product_If_Its_Receipt(product_RightFlag_Kayi, "PI_RF_4");
        Open_Product_If_Its_Receipt(product_RightFlag_GoldenCrescent, "PI_RF_5");
        Open_Product_If_Its_Receipt(product_RightFlag_TripleGoldenCrescent, "PI_RF_6");
        Open_Product_If_Its_Receipt(product_RightFlag_Crimea, "PI_RF_7");
        Open_Product_If_Its_Receipt(product_RightFlag_GokTurk, "PI_RF_8");
        Open_Product_If_Its_Receipt(product_RightFlag_Selchuk, "PI_RF_9");
        Open_Product_If_Its_Receipt(product_RightFlag_Smiley, "PI_RF_10");
        Open_Product_If_Its_Receipt(product_RightFlag_DravelinRepublic, "PI_RF_11");

        RefreshMarket();
    }

    /// <summary>
    /// Only raises a flag from 0 to 1. A flag is never cleared when there is no receipt, so
    /// ownership recorded by ProcessPurchase stays. The product found by WithID is used directly,
    /// so productId must be one of the registered ids.
    /// </summary>
    private void Open_Product_If_Its_Receipt(string productId, string product_Pref)
    {
        Product product = m_StoreController.products.WithID(productId);

        if (product.hasReceipt)
        {
            if (PlayerPrefs.GetInt(product_Pref) == 0)
            {
                PlayerPrefs.SetInt(product_Pref, 1);
            }
        }
    }

    private void RefreshMarket()
    {
        // ProcessPurchase and Check_Product both call this, so the active scene must have a
        // "Canvas" carrying UI_Main_Menu when they run.
        GameObject.Find("Canvas").GetComponent<UI_Main_Menu>().Refresh_Market();
    }

    /// <summery>
    /// interface implementations.
    /// </summery>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        // Storing both references makes IsInitialized true, which enables BuyProductID and
        // Check_Product.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    /// <summery>
    /// interface implementations.
    /// </summery>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // The controller stays null, so IsInitialized stays false and later buy attempts only log.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // No PlayerPrefs flag changes and the market is not refreshed.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }


    public void OnDestroy()
    {
    }

    /// <summary>
    /// Public entry for other scripts; see Show_Interstitial_Admob for why the first call shows
    /// nothing.
    /// </summary>
    public void Show_Interstitial()
    {
        Show_Interstitial_Admob();
    }

}
