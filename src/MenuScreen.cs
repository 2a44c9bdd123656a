/*
 * Runs the game's menu screen: it swaps this object's camera with the base game camera, shows
 * payout stats and a rotating ad, and sells game credits through Google Play billing. Start calls
 * InitGoogleIAB, and the billing-supported event leads to GetValidSKUS. The inventory result
 * arrives in ItemDataReqCB, which sorts the SKUs and builds the purchase buttons in SetupIAPMenu.
 * A purchase button calls purchaseProduct, the success event consumes the product, and
 * ConsumePurchaseSuccessCB adds the credits to baseGameControlFSM. validPlayItemList and
 * iapButtonList share indexes, so button i buys SKU i.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuScreen : MonoBehaviour
{
    public CALRERARateMe rateMeDialog;
    public CALRERAGameCenter gameCenter;
    public ButtonScript returnToGame = null;
    public ButtonScript autoCasinoButton = null;
    public ButtonScript leaderBoardButton = null;
    public ButtonScript achievementButton = null;
    public ButtonScript helpPaysButton = null;
    public ButtonScript calreraWebsiteButton = null;
    public ButtonScript adButton = null;
    public SpriteGameObject adSGO = null;
    public ButtonScript addCredits = null;
    public ButtonScript cashoutCredits = null;
    public ReelControlFSM baseGameControlFSM = null;
    public ReelControlFSM bonusGameControlFSM = null;
    public HelpPaysMenu helpPaysMenu = null;
    public Bangup cashMeter = null;
    public ButtonScript fantasyModeButton = null;
    public TextMesh statsText = null;
    public GameObject iapMenuBG = null;
    public ButtonScript iapButtonPrefab = null;
    public TextMesh iapTextPrefab = null;
    public TextMesh iapTextShadPrefab = null;

    SoundMgr soundMgr = null;
    /// <summary>
    /// Count of menu openings, stored under AD_INDEX; its remainder by the ad array length picks
    /// which ad texture and URL are used.
    /// </summary>
    int adToggle = 0;
    /// <summary>
    /// When true, the purchase menu holds a single button that opens the PURCHASE_URL string
    /// instead of starting a store purchase.
    /// </summary>
    bool killIAP = false;
    bool waitForResponse = false;
    ServerCredits serverCreditAwards = null;

    #region Google IAP Practices
    /// <summary>
    /// Set by the billing support events; GetValidSKUS queries inventory only when this is true and
    /// otherwise calls init again.
    /// </summary>
    bool googlePlayBillingSupported = false;
    Dictionary<string, com.amazon.device.iap.cpt.ProductData> validAmazonItemDict =
        new Dictionary<string, com.amazon.device.iap.cpt.ProductData>();
    List<com.amazon.device.iap.cpt.ProductData> validAmazonItemList =
        new List<com.amazon.device.iap.cpt.ProductData>();
    /// <summary>
    /// SKUs from the last inventory query, sorted by price; index i matches iapButtonList[i].
    /// </summary>
    List<Prime31.GoogleSkuInfo> validPlayItemList =
        new List<Prime31.GoogleSkuInfo>();
    /// <summary>
    /// Purchases the inventory query reports as already owned; ConsumeRoutine pops and consumes
    /// them so their credits are granted.
    /// </summary>
    Stack<Prime31.GooglePurchase> alreadyPurchasedStack =
        new Stack<Prime31.GooglePurchase>();
    #endregion

    DialogPopupMgr dialogMgr = null;
    /// <summary>
    /// Price of the last purchase started, cached under PURCHASECACHE until its consume succeeds.
    /// </summary>
    float purchaseCost = 0;

    /// <summary>
    /// Whether the purchase menu is visible; the leaderboard, website and ad buttons do nothing
    /// while it is true.
    /// </summary>
    bool iapMenuActive = false;
    List<ButtonScript> iapButtonList = new List<ButtonScript>();
    /// <summary>
    /// Every object that ShowIAPMenu toggles: the background plus each button, text and shadow text
    /// that SetupIAPMenu creates.
    /// </summary>
    List<GameObject> iapMenuItems = new List<GameObject>();
    ButtonScript[] iapButtons = null;
    TextMesh[] iapTextDesc = null;

    /// <summary>
    /// Hides the stats text until DoMenu fills it, removes the auto casino button if one is
    /// assigned, restores the ad counter and finds the shared managers.
    /// </summary>
    void Awake()
    {
        if (statsText)
        {
            statsText.text = string.Empty;
            statsText.GetComponent<Renderer>().enabled = false;
        }

        if (autoCasinoButton)
        {
            DestroyImmediate(autoCasinoButton.gameObject);
            Destroy(autoCasinoButton);
            autoCasinoButton = null;
        }

        adToggle = PlayerPrefs.GetInt("AD_INDEX", 0);
        soundMgr = FindObjectOfType(typeof(SoundMgr)) as SoundMgr;
        serverCreditAwards = FindObjectOfType(typeof(ServerCredits)) as ServerCredits;

        // Any nonzero value turns on the URL purchase path in SetupIAPMenu and CheckIAPButtons.
        killIAP = (CALRERAGameCenter.GetInt32("KILL_IAP", 0) != 0);
        dialogMgr = gameObject.GetComponent<DialogPopupMgr>();
    }

    /// <summary>
    /// The same set of handlers is added here and removed in OnDisable, so a disabled menu gets no
    /// billing events and a re-enabled one is not subscribed twice.
    /// </summary>
    void OnEnable()
    {
        Prime31.GoogleIABManager.billingSupportedEvent += GooglePlayBillingSupported;
        Prime31.GoogleIABManager.billingNotSupportedEvent += GooglePlayBillingNotSupported;
        Prime31.GoogleIABManager.consumePurchaseFailedEvent += ConsumePurchaseFailedCB;
        Prime31.GoogleIABManager.consumePurchaseSucceededEvent += ConsumePurchaseSuccessCB;
        Prime31.GoogleIABManager.purchaseSucceededEvent += PurchaseSucceededCB;
        Prime31.GoogleIABManager.purchaseFailedEvent += PurchaseFailedCB;
        Prime31.GoogleIABManager.queryInventoryFailedEvent += ItemQueryFailedCB;
        Prime31.GoogleIABManager.queryInventorySucceededEvent += ItemDataReqCB;
        Prime31.GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += PurchaseCompleteAwaitingVerificationCB;
    }

    void OnDisable()
    {
        Prime31.GoogleIABManager.billingSupportedEvent -= GooglePlayBillingSupported;
        Prime31.GoogleIABManager.billingNotSupportedEvent -= GooglePlayBillingNotSupported;
        Prime31.GoogleIABManager.consumePurchaseFailedEvent -= ConsumePurchaseFailedCB;
        Prime31.GoogleIABManager.consumePurchaseSucceededEvent -= ConsumePurchaseSuccessCB;
        Prime31.GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceededCB;
        Prime31.GoogleIABManager.purchaseFailedEvent -= PurchaseFailedCB;
        Prime31.GoogleIABManager.queryInventoryFailedEvent -= ItemQueryFailedCB;
        Prime31.GoogleIABManager.queryInventorySucceededEvent -= ItemDataReqCB;
        Prime31.GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= PurchaseCompleteAwaitingVerificationCB;
    }

    /// <summary>
    /// The outcome arrives later through billingSupportedEvent or billingNotSupportedEvent, not as
    /// a return value.
    /// </summary>
    void InitGoogleIAB()
    {
        // Google fires events if billing is not supported.Check if billing is supported.
        Prime31.GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
    }

    /// <summary>
    /// Consuming right away lets the same product be bought again; credits are granted only when
    /// the consume succeeds.
    /// </summary>
    void PurchaseSucceededCB(Prime31.GooglePurchase pur)
    {
        Prime31.GoogleIAB.consumeProduct(pur.productId);
    }

    void PurchaseFailedCB(string reason, int code)
    {
        Debug.LogError("GOOGLE PURCHASE FAILED : " + reason + " code " + code);
    }

    void ItemQueryFailedCB(string reason)
    {
        Debug.LogError("ITEM QUERY FAILED: " + reason);
    }

    /// <summary>
    /// Turns off the plugin's signature check and starts the SKU query that builds the purchase
    /// menu.
    /// </summary>
    void GooglePlayBillingSupported()
    {
        googlePlayBillingSupported = true;

        Prime31.GoogleIAB.setAutoVerifySignatures(false);
        InitIAPMenu();

        Debug.LogError("GOOGLE BILLING SUPPORTED!");
    }

    void GooglePlayBillingNotSupported(string reason)
    {
        googlePlayBillingSupported = false;
        Debug.LogError("GOOGLE BILLING NOT SUPPORTED!");
    }


    void PurchaseCompleteAwaitingVerificationCB(string s1, string s2)
    {
        Debug.LogError("PURCHASE complete awaiting verification : " + s1 + " : " + s2);
    }

    /// <summary>
    /// A failed consume still moves on to the next owned purchase waiting on the stack.
    /// </summary>
    void ConsumePurchaseFailedCB(string reason)
    {
        Debug.LogError("PURCHASE Failed : " + reason);

        ConsumePurchaseStack();
    }

    /// <summary>
    /// Grants credits for a consumed product by reading the amount from the last dotted part of its
    /// product ID.
    /// </summary>
    void ConsumePurchaseSuccessCB(Prime31.GooglePurchase receipt)
    {
        Debug.LogError("PURCHASE SUCCESSFULL : " + receipt.productId);

        // Example: an ID ending in .2500 gives tailend 2500, so FantasyModeIAP grows by 2500 and,
        // after the times-100 step, credits grow by 250000. An ID with no dot or a non-numeric
        // tail grants nothing but still refreshes the SKUs.
        int extindex = receipt.productId.LastIndexOf('.');

        if (extindex != -1)
        {
            string tailend = receipt.productId.Substring(extindex + 1);
            int amt = 0;

            if (int.TryParse(tailend, out amt))
            {
                baseGameControlFSM.FantasyModeIAP += amt; // regardless of the fact that we are fantasy mode or not... we need this referenced for fantasy mode.

                //Convert Dollars to credits!
                amt *= 100;

                baseGameControlFSM.credits += amt;
                baseGameControlFSM.SaveCredits(true);
                baseGameControlFSM.UpdateCreditMeter();

                // Copies the price cached when the purchase started into PURCHASE now that the
                // credits are granted.
                purchaseCost = PlayerPrefs.GetFloat("PURCHASECACHE", 0);
                PlayerPrefs.SetFloat("PURCHASE", purchaseCost);
                PlayerPrefs.Save();

                cashMeter.SetCurrentCredits(baseGameControlFSM.credits);
                soundMgr.PlaySound("bling", false, 1.0f, 1.0f);

                iapMenuActive = false;
                ShowIAPMenu(iapMenuActive);

                string purchased = "Purchased " + amt + " game credits.  Good Luck!";
                dialogMgr.DoDialog(purchased, gameObject.transform.position + new Vector3(0.0f, 0.0f, -25.0f), 4.0f);
                // The server award is shown only while this menu's camera is off, which is when
                // the base game view is active.
                if ( serverCreditAwards != null && !GetComponent<Camera>().enabled )
                {
                    serverCreditAwards.DoServerCreditAward( purchased, 2.0f, true );
                }
            }
        }

        // Queries inventory again, which also picks up any further owned purchases through
        // ItemDataReqCB.
        GetValidSKUS();
    }


    /// <summary>
    /// Starts draining only when something is waiting.
    /// </summary>
    void ConsumePurchaseStack()
    {
        if (alreadyPurchasedStack.Count > 0)
        {
            StartCoroutine(ConsumeRoutine());
        }
    }

    /// <summary>
    /// Consumes one owned purchase every half second; each result comes back through the consume
    /// events.
    /// </summary>
    IEnumerator ConsumeRoutine()
    {
        while (alreadyPurchasedStack.Count > 0)
        {
            Prime31.GooglePurchase pur = alreadyPurchasedStack.Pop();
            Prime31.GoogleIAB.consumeProduct(pur.productId);
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Handles the inventory result: it stores and sorts the SKUs, builds the menu when SKUs arrive
    /// for the first time, and queues owned purchases for consumption.
    /// </summary>
    void ItemDataReqCB(List<Prime31.GooglePurchase> purchaseList, List<Prime31.GoogleSkuInfo> skuList)
    {
        // True when SKUs were already known before this call, so later refreshes do not rebuild
        // the menu; while the stored list is empty, each result runs SetupIAPMenu.
        bool skuUpdated = (validPlayItemList.Count > 0);

        validPlayItemList = skuList;

        /// sort the list by cost!!
        validPlayItemList.Sort((skuA, skuB) =>
                               {
                                   // Orders SKUs by ascending price; a price string that
                                   // double.TryParse cannot read counts as 0, and equal prices
                                   // compare as 0.
                                   double priceA = 0;
                                   double priceB = 0;
                                   double.TryParse(skuA.price, out priceA);
                                   double.TryParse(skuB.price, out priceB);

                                   int ret = 0;

                                   if (priceA < priceB)
                                   {
                                       ret = -1;
                                   }

                                   if (priceB < priceA)
                                   {
                                       ret = 1;
                                   }

                                   return ret;
                               }
        );

        if (!skuUpdated)
            SetupIAPMenu();

        Debug.LogError("ItemDataReqCB CALLBACK!!! " + purchaseList.Count + "/" + skuList.Count);

        foreach (Prime31.GoogleSkuInfo sku in validPlayItemList)
        {
            Debug.LogError("Item sku" + sku.productId + " : " + sku.title + ":" + sku.price + ":" + sku.description);
        }

        foreach (Prime31.GooglePurchase pur in purchaseList)
        {
            Debug.LogError("====> ALREADY PURCHASED: " +
                           pur.originalJson + "," + pur.productId + "," + pur.purchaseState + "," + pur.purchaseTime);

            // Pushed here and consumed by ConsumeRoutine, which starts right after the loop.
            alreadyPurchasedStack.Push(pur);
        }

        ConsumePurchaseStack();
    }

    /// <summary>
    /// Builds one SKU per credit amount from the game name, .play and the amount; with game name G
    /// the first is G.play.1000. Without billing support it calls init instead, and once support is
    /// confirmed the flow comes back here.
    /// </summary>
    void GetValidSKUS()
    {
        string commonname = gameCenter.GameName;

        if (googlePlayBillingSupported)
        {
            commonname += ".play";
            
            int[] revunit = 
            {
                 1000,
                 2500,
                 5000,
                10000,
                25000,
                50000,
               100000,
               500000,
              1000000,
              5000000,
             10000000
            };
            string[] skus = new string[revunit.Length];

            com.amazon.device.iap.cpt.SkusInput input = new com.amazon.device.iap.cpt.SkusInput();
            input.Skus = new List<string>();
            
            for ( int idx = 0; idx < revunit.Length; idx++ )
            {
                skus[idx] = commonname + "." + revunit[idx];
                input.Skus.Add(skus[idx]);
            }
            
            Prime31.GoogleIAB.queryInventory(skus);
        }
        else
            InitGoogleIAB();
    }

    /// <summary>
    /// Dispatches a press by comparing the pressed button with each assigned button; any other
    /// button is treated as a purchase button. Every path ends by refreshing the credit meter.
    /// </summary>
    void ButtonPressed(ButtonScript bs)
    {
        if (bs == addCredits)
        {
            // No SKUs means the query failed or has not returned yet, so it retries and shows a
            // message instead of opening an empty menu.
            if (validPlayItemList.Count == 0)
            {
                GetValidSKUS();
                dialogMgr.DoDialog("Internet connection issue, try later.", gameObject.transform.position + new Vector3(0.0f, 0.0f, -20.0f), 4.0f);
            }
            else
            {
                iapMenuActive = !iapMenuActive;
                ShowIAPMenu(iapMenuActive);
            }
        }
        else if (bs == cashoutCredits)
        {
            //Cash out the credits!
            baseGameControlFSM.credits = 0;
            // Credits were set to zero just above; saving and updating the meter keep the stored
            // and shown values in step.
            baseGameControlFSM.SaveCredits(true);
            cashMeter.SetCurrentCredits(baseGameControlFSM.credits);
        }
        else if (bs == returnToGame)
        {
            iapMenuActive = false;
            ShowIAPMenu(iapMenuActive);
            SwitchCameras(false);
        }
        else if (bs == helpPaysButton)
        {
            iapMenuActive = false;
            ShowIAPMenu(iapMenuActive);
            GotoHelpPays();
        }
        else if (bs == fantasyModeButton)
        {
            // The fantasy mode flag follows the button's toggle state.
            baseGameControlFSM.FantasyMode = fantasyModeButton.ButtonState;
            Debug.LogWarning("fantasyMode = " + baseGameControlFSM.FantasyMode);
        }
        else if (bs == leaderBoardButton)
        {
            if (iapMenuActive == false && gameCenter && gameCenter.IsPlayerLoggedIn() && AGSClient.IsServiceReady() == true)
            {
                AGSLeaderboardsClient.ShowLeaderboardsOverlay();
            }
        }
        else if (bs == calreraWebsiteButton)
        {
            if (iapMenuActive == false)
            {
                Application.OpenURL("market://search?q=pub:Example Publisher");
            }
        }
        else if (bs == adButton)
        {
            if (iapMenuActive == false && gameCenter && gameCenter.adURLs != null)
            {
                // Example: adToggle 7 with three URLs opens adURLs[1].
                int idx = adToggle % gameCenter.adURLs.Length;

                if (idx < gameCenter.adURLs.Length)
                {
                    string url = gameCenter.adURLs[adToggle % gameCenter.adURLs.Length];

                    Application.OpenURL(url);
                }
            }
        }
        else
        {
            // assume its part of the IAP BUTTONS...
            CheckIAPButtons(bs);
        }

        baseGameControlFSM.UpdateCreditMeter();
    }

    void GotoHelpPays()
    {
        helpPaysMenu.DoMenu();
    }

    /// <summary>
    /// Passing true shows the menu through this object's camera and turns off the base game camera;
    /// false does the reverse.
    /// </summary>
    void SwitchCameras(bool activateOurs)
    {
        if (activateOurs)
        {
            if (cashMeter)
            {
                cashMeter.SetCurrentCredits(baseGameControlFSM.credits);
            }

            GetComponent<Camera>().enabled = true;

            if (baseGameControlFSM && baseGameControlFSM.baseCam)
            {
                baseGameControlFSM.baseCam.enabled = false;
            }
        }
        else
        {
            GetComponent<Camera>().enabled = false;

            if (baseGameControlFSM && baseGameControlFSM.baseCam)
            {
                baseGameControlFSM.baseCam.enabled = true;
            }
        }
    }

    /// <summary>
    /// Opens the menu: it fills the stats, swaps the cameras, shows the rate dialog, advances and
    /// stores the ad counter, and then shows the next ad and the optional buttons.
    /// </summary>
    public void DoMenu()
    {
        float payOutPer = 0.0f;

        if (baseGameControlFSM != null && baseGameControlFSM.coinIn > 0)
        {
            // Example: coinIn 200 and coinOut 190 give 0.95, shown as payout = 95%. With nothing
            // bet, the stats text keeps its previous value.
            payOutPer = baseGameControlFSM.coinOut / (float)baseGameControlFSM.coinIn;

            if (statsText)
            {
                statsText.text = "Credits bet: " + baseGameControlFSM.coinIn +
                    " Credits won: " + baseGameControlFSM.coinOut +
                    " payout = " + payOutPer * 100.0f + "%";
            }
        }

        SwitchCameras(true);

        if (rateMeDialog)
        {
            rateMeDialog.Show();
        }

        // The counter advances before the texture is chosen, so each opening shows the next ad.
        adToggle++;
        PlayerPrefs.SetInt("AD_INDEX", adToggle);

        if (adButton)
        {
            adButton.Enable(false, false);
            adButton.GetComponent<Renderer>().enabled = false;
        }

        if (adSGO)
        {
            adSGO.GetComponent<Renderer>().enabled = false;
        }

        // The ad stays hidden unless the sprite, the button and both ad arrays exist; example:
        // adToggle 5 with two textures shows texture 1.
        if (adSGO && gameCenter && gameCenter.adURLs != null && adButton != null && gameCenter.adTextures != null && gameCenter.adTextures.Length > 0)
        {

            int idx = adToggle % gameCenter.adTextures.Length;

            if (idx < gameCenter.adTextures.Length)
            {
                Texture2D ad = gameCenter.adTextures[idx];

                adSGO.ReplaceTexture(ad);
            }

            adSGO.GetComponent<Renderer>().enabled = true;
            adButton.GetComponent<Renderer>().enabled = true;
            adButton.Enable(true, false);
        }

        if (gameCenter)
        {
            // The leaderboard button is usable only for a logged-in player when IsNook returns
            // false.
            bool buttonVisible = (gameCenter.IsPlayerLoggedIn() && gameCenter.IsNook() == false);

            if (leaderBoardButton)
            {
                leaderBoardButton.Enable(buttonVisible, false);
            }
        }

        if (gameCenter && gameCenter.IsNook() && calreraWebsiteButton)
        {
            calreraWebsiteButton.Enable(false, false);
            calreraWebsiteButton.GetComponent<Renderer>().enabled = false;
        }

        // When the game asks for the purchase menu and SKUs are known, it opens at once, and the
        // website and help buttons stay disabled for two seconds.
        if (baseGameControlFSM.showIAP)
        {
            if (validPlayItemList.Count > 0)
            {
                iapMenuActive = true;
                ShowIAPMenu(iapMenuActive);
                calreraWebsiteButton.Enable(false, false);
                helpPaysButton.Enable(false, false);
                StartCoroutine(EnableButtonsOverTime(2f));
            }
        }
    }

    /// <summary>
    /// Starts billing setup and registers this object as listener on the menu buttons.
    /// </summary>
    void Start()
    {
        InitGoogleIAB();

        returnToGame.AddListener(gameObject);

        // The leaderboard button is hidden and its collider turned off on either branch; DoMenu
        // later sets only its enabled state.
        if (leaderBoardButton)
        {
            if (gameCenter.IsNook())
            {
                leaderBoardButton.GetComponent<Collider>().enabled = false;
                leaderBoardButton.gameObject.SetActive(false);
            }
            else
            {
                leaderBoardButton.GetComponent<Collider>().enabled = false;
                leaderBoardButton.gameObject.SetActive(false);
            }
        }

        helpPaysButton.AddListener(gameObject);

        if (calreraWebsiteButton)
        {
            calreraWebsiteButton.AddListener(gameObject);
        }

        if (adButton)
        {
            adButton.AddListener(gameObject);
        }

        if (fantasyModeButton)
        {
            fantasyModeButton.AddListener(gameObject);
        }

        addCredits.AddListener(gameObject);
        cashoutCredits.AddListener(gameObject);
        cashoutCredits.Enable(false, false);
        addCredits.pressAudioClip = null;
    }

    void InitIAPMenu()
    {
        GetValidSKUS();
    }

    /// <summary>
    /// Button i in iapButtonList buys validPlayItemList[i]; the indexes match because SetupIAPMenu
    /// adds one button per SKU in list order.
    /// </summary>
    void CheckIAPButtons(ButtonScript bs)
    {
        for (int i = 0; i < iapButtonList.Count; i++)
        {
            if (bs == iapButtonList[i])
            {
                if (killIAP)
                {
                    string url = CALRERAGameCenter.GetString("PURCHASE_URL");
                    Application.OpenURL(url);
                }
                else
                {
                    Prime31.GoogleIAB.purchaseProduct(validPlayItemList[i].productId);
                    
                    // Example: a price of $4.99 is trimmed to 4.99 and cached under PURCHASECACHE,
                    // and ConsumePurchaseSuccessCB later copies it to PURCHASE.
                    string priceString = validPlayItemList[i].price.TrimStart("$".ToCharArray());
                    purchaseCost = float.Parse(priceString);
                    PlayerPrefs.SetFloat("PURCHASECACHE", purchaseCost);
                    PlayerPrefs.Save();

                    iapMenuActive = false;
                    ShowIAPMenu(iapMenuActive);
                }
            }
        }
    }


    // Determine mesh width and height.
    void GetMeshWH(GameObject go, out float width, out float height)
    {
        // Width and height stay 0 when the object has no MeshFilter.
        width = height = 0;

        MeshFilter meshFilter = go.GetComponent<MeshFilter>();

        if (meshFilter)
        {
            float minx = float.MaxValue;
            float maxx = float.MinValue;
            float miny = float.MaxValue;
            float maxy = float.MinValue;

            // Determine smallest and largest x and y coordinates.
            for (int i = 0; i < meshFilter.mesh.vertices.Length; i++)
            {

                if (meshFilter.mesh.vertices[i].x < minx) minx = meshFilter.mesh.vertices[i].x;
                if (meshFilter.mesh.vertices[i].x > maxx) maxx = meshFilter.mesh.vertices[i].x;
                if (meshFilter.mesh.vertices[i].y < miny) miny = meshFilter.mesh.vertices[i].y;
                if (meshFilter.mesh.vertices[i].y > maxy) maxy = meshFilter.mesh.vertices[i].y;

            }

            // Example: vertices with x from -5 to 5 and y from -2 to 2 give width 10 and height 4,
            // in local units before scaling.
            width = maxx - minx;
            height = maxy - miny;
        }
    }

    /// <summary>
    /// Rebuilds the purchase menu: it destroys the earlier items except the background, then lays
    /// out one button, text and shadow text per SKU in a column over the background.
    /// </summary>
    void SetupIAPMenu()
    {
        if (iapMenuItems.Count > 0)
        {
            List<GameObject> removeObjectList = new List<GameObject>();

            for (int i = 0; i < iapMenuItems.Count; i++)
            {
                if (iapMenuBG != iapMenuItems[i])
                {
                    removeObjectList.Add(iapMenuItems[i]);
                    iapMenuItems[i].gameObject.SetActive(false);
                    Destroy(iapMenuItems[i]);
                }
            }

            foreach (GameObject removeObj in removeObjectList)
            {
                iapMenuItems.Remove(removeObj);
            }
        }

        if (iapButtonList.Count > 0)
        {
            for (int i = 0; i < iapButtonList.Count; i++)
            {
                iapButtonList[i].RemoveListener(iapButtonList[i].gameObject);
                Destroy(iapButtonList[i]);
            }

            iapButtonList.Clear();
        }

        SpriteGameObject sgo = iapButtonPrefab.GetComponent<SpriteGameObject>();

        float width = 0;
        float height = 0;

        GetMeshWH(iapMenuBG, out width, out height);

        // Scaling turns the local mesh size into the size the layout offsets below are based on.
        width *= iapMenuBG.transform.localScale.x;
        height *= iapMenuBG.transform.localScale.y;

        // The first button sits 46% of the scaled width left and 40% of it up from the background
        // centre, moved 12 units along negative z; example: a width of 100 puts it 46 units left.
        Vector3 buttonPlacement = iapMenuBG.transform.position + Vector3.left * (width * (0.46f)) + Vector3.up * (height * (0.4f)) + Vector3.back * 12.0f;
        // Text starts 0.9 sprite widths right of the button and half a scaled sprite height lower;
        // each row moves down 0.85 sprite heights, and the shadow copy sits 4 right, 4 down and 1
        // further along z.
        Vector3 iapMenuOffsetRight = buttonPlacement + Vector3.right * (sgo.width * 0.9f) + Vector3.down * (sgo.height * sgo.transform.localScale.y * 0.5f);
        Vector3 iapMenuOffsetDown = Vector3.down * (sgo.height * 0.85f);
        Vector3 shadowOffset = Vector3.forward * 1.0f + Vector3.right * 4.0f + Vector3.down * 4.0f;

        iapMenuBG.gameObject.active = true;
        iapMenuBG.GetComponent<Renderer>().enabled = true;
        iapMenuItems.Add(iapMenuBG);

        // In URL mode only one button is made, and CheckIAPButtons opens the URL for it without
        // indexing the SKU list.
        if (killIAP)
        {
            //Take them to our site to purchase credits!
            ButtonScript bts = Instantiate(iapButtonPrefab) as ButtonScript;
            bts.gameObject.transform.position = buttonPlacement;
            bts.AddListener(gameObject);
            iapButtonList.Add(bts);

            SpriteGameObject btsgo = bts.GetComponent<SpriteGameObject>();
            btsgo.Visible = true;
            iapMenuItems.Add(btsgo.gameObject);

            string desc = "Purchase Game";

            TextMesh text = Instantiate(iapTextPrefab) as TextMesh;
            text.gameObject.transform.position = iapMenuOffsetRight;
            text.anchor = TextAnchor.MiddleLeft;
            text.text = "\n" + desc;
            text.GetComponent<Renderer>().enabled = true;
            text.gameObject.active = true;
            iapMenuItems.Add(text.gameObject);

            TextMesh shad = Instantiate(iapTextShadPrefab) as TextMesh;
            shad.gameObject.transform.position = iapMenuOffsetRight + shadowOffset;
            shad.anchor = TextAnchor.MiddleLeft;
            shad.text = "\n" + desc;
            shad.GetComponent<Renderer>().enabled = true;
            shad.gameObject.active = true;
            iapMenuItems.Add(shad.gameObject);
        }
        else
        {
            // Rows follow the sorted SKU order, cheapest at the top.
            for (int i = 0; i < validPlayItemList.Count; i++)
            {
                ButtonScript bts = Instantiate(iapButtonPrefab) as ButtonScript;
                bts.gameObject.SetActive(true);
                bts.gameObject.transform.position = buttonPlacement + (iapMenuOffsetDown * (float)i);
                bts.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
                bts.AddListener(gameObject);
                iapButtonList.Add(bts);


                SpriteGameObject btsgo = bts.GetComponent<SpriteGameObject>();
                btsgo.Visible = true;
                iapMenuItems.Add(btsgo.gameObject);
                string desc = validPlayItemList[i].description + " for " + validPlayItemList[i].price;
                TextMesh text = Instantiate(iapTextPrefab) as TextMesh;
                text.gameObject.transform.position = iapMenuOffsetRight + (iapMenuOffsetDown * (float)i);
                text.anchor = TextAnchor.MiddleLeft;
                text.text = "\n" + desc;
                text.GetComponent<Renderer>().enabled = true;
                text.gameObject.SetActive(true);
                iapMenuItems.Add(text.gameObject);

                TextMesh shad = Instantiate(iapTextShadPrefab) as TextMesh;
                shad.gameObject.transform.position = iapMenuOffsetRight + shadowOffset + (iapMenuOffsetDown * (float)i);
                shad.anchor = TextAnchor.MiddleLeft;
                shad.text = "\n" + desc;
                shad.GetComponent<Renderer>().enabled = true;
                shad.gameObject.SetActive(true);
                iapMenuItems.Add(shad.gameObject);
            }
        }

        // New items take the current visibility, so a rebuild while the menu is hidden stays
        // hidden.
        ShowIAPMenu(iapMenuActive);
    }

    /// <summary>
    /// Toggles the active state and renderer of every menu item and the enabled state of each
    /// purchase button.
    /// </summary>
    void ShowIAPMenu(bool show)
    {
        foreach (GameObject go in iapMenuItems)
        {
            go.SetActive(show);
            go.GetComponent<Renderer>().enabled = show;
        }

        foreach (ButtonScript ap in iapButtonList)
        {
            ap.Enable(show, false);
        }
    }

    /// <summary>
    /// Re-enables the website and help buttons after the given delay, which DoMenu sets to two
    /// seconds.
    /// </summary>
    IEnumerator EnableButtonsOverTime(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        if (calreraWebsiteButton)
        {
            calreraWebsiteButton.Enable(true, false);
        }

        if (helpPaysButton)
        {
            helpPaysButton.Enable(true, false);
        }
    }

}
