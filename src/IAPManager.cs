/*
 * Sets up Unity IAP with one non-consumable remove-ads product, lets the player buy or restore it,
 * and unlocks ads only after the receipt passes local validation. Start begins initialization once
 * per process, because the store controller and extension provider are static and shared by every
 * instance. When the store reports ready, OnInitialized keeps both handles, requests a transaction
 * restore and copies the localized price into GameManager. A purchase or restore arrives in
 * ProcessPurchase, which runs ValidatePurchase. Only a receipt that passes reaches
 * onSucessFullValidation, which unlocks ads through MonatizationManager and reports the sale with
 * the receipt JSON and signature that GetReceipt and GetSignature pull out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
public class IAPManager : MonoBehaviour, IStoreListener
{

    /// <summary>
    /// Handed to the Google Play configuration as the app's public key when the builder is set up.
    /// </summary>
    public const string AndroidKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
    
    /// <summary>
    /// Static, so it outlives this component; Start skips initialization when an earlier instance
    /// already filled it.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    private bool canMakePayments;
    /// <summary>
    /// Localized price of the first store product, filled by getLocalPrizes once the store is ready
    /// and empty until then.
    /// </summary>
    public string priceRemoveAds;

    /// <summary>
    /// Store product ID used to define, buy and recognize the remove-ads product; Start overwrites
    /// it with the Android value, which is the same string.
    /// </summary>
    string ID_REMOVE_ADS = "ae.brivirio.bunnymare.removeads";

    string ID_REMOVE_ADS_Android = "ae.brivirio.bunnymare.removeads";


    // Use this for initialization
    void Start()
    {
        ID_REMOVE_ADS = ID_REMOVE_ADS_Android;

        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {

        // Returns early once both store handles exist, so a repeated call does not start a second
        // initialization.
        if (IsInitialized())
        {

            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Only one product is registered, and the IDs map gives it the same store-specific ID on
        // Google Play and the Mac App Store.
        builder.AddProduct(ID_REMOVE_ADS, ProductType.NonConsumable, new IDs()
                {
                    {ID_REMOVE_ADS_Android, GooglePlay.Name},
                    {ID_REMOVE_ADS, MacAppStore.Name}
                });

        builder.Configure<IGooglePlayConfiguration>().SetPublicKey(AndroidKey);



        // Asynchronous: the store answers later through OnInitialized or OnInitializeFailed on
        // this object.
        UnityPurchasing.Initialize(this, builder);
    }
    private bool IsInitialized()
    {

        // OnInitialized sets both handles together, so either one being null means the store has
        // not reported ready.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }



    private bool canMakePaymentsiOS()
    {
        return canMakePayments;
    }





    /// <summary>
    /// Logs every product's localized metadata and keeps only the first product's price string;
    /// with just the remove-ads product registered, that is its price. It needs m_StoreController,
    /// which OnInitialized assigns before calling here.
    /// </summary>
    public void getLocalPrizes()
    {
        int count = 0;
        foreach (var item in m_StoreController.products.all)
        {
            Debug.Log("IAP Title:" + item.metadata.localizedTitle);
            Debug.Log("IAP Description" + item.metadata.localizedDescription);
            Debug.Log("IAP Price:" + item.metadata.localizedPriceString);
            if (count == 0)
            {
                priceRemoveAds = item.metadata.localizedPriceString;

                // Mirrored into GameManager so MonatizationUI can show the price when it is
                // enabled, without reaching this component.
                GameManager.instance.priceForRemoveAd = item.metadata.localizedPriceString;

            }
            count++;
        }
    }
    void BuyProductID(string productId)
    {
        Debug.Log("Buying product " + productId);
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);

            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");

            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");

        }


    }

    public void BuyRemoveAds()
    {
        // Buys by the Android ID, which equals ID_REMOVE_ADS after Start, so
        // onSucessFullValidation recognizes the product when the purchase comes back.
        BuyProductID(ID_REMOVE_ADS_Android);
    }
 


    // Restore IAP
    // This should be called when player explicitly clicks on "Restore Transactions" button
    public void RestorePurchases()
    {

        // Without the extension provider there is no Apple extension to ask for a restore.
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Only Apple players restore explicitly; restored purchases come back through
        // ProcessPurchase, so the empty callback has nothing to handle.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) => {
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }




    /// <summary>
    /// Stores the handles first, so IsInitialized is true before the restore and the price lookup
    /// run.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {

        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

        //to unlock the ads
        extensions.GetExtension<IAppleExtensions>().RestoreTransactions((result)=>
            {
            });
        // Reads prices only after the controller is stored, because getLocalPrizes dereferences
        // it.
        getLocalPrizes();
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {

        // Only logged; InitializePurchasing stays callable afterwards because IsInitialized is
        // still false.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Only a purchase whose receipt passes the check is confirmed (Complete); a rejected one is
    /// left Pending.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        var product = args.purchasedProduct;
        return ValidatePurchase(product) ? PurchaseProcessingResult.Complete : PurchaseProcessingResult.Pending;
    }
    #region Purchase Validation

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {

        // Logs the store-specific ID and the reason; nothing is unlocked or rolled back.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

    }
    /// <summary>
    /// Returns false only when the validator throws IAPSecurityException. Otherwise it returns true
    /// even if no receipt entry matches the product, so ProcessPurchase completes the purchase.
    /// </summary>
    bool ValidatePurchase(Product _product)
    {
                    #region receipt validation
                    Debug.Log("IAP    PurchaseSUCCESSFUL .... next up verify");

                    // Checks the receipt against the Google Play and Apple tangle data and this
                    // app's bundle identifier.
                    var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

        try
        {
            // Throws IAPSecurityException for a receipt that fails the check; that path leaves the
            // purchase Pending.
            var result = validator.Validate(_product.receipt);
            Debug.Log("IAP    Receipt is valid...");

                            // Unlock the appropriate content here.
                            string currentStoreProductID = _product.definition.storeSpecificId;
                            int productNotFoundCounter = 0;

                            // A receipt can list several products, so entries for other
                            // store-specific IDs are skipped.
                            foreach (var productReceipt in result)
                            {
                                if (productReceipt.productID != currentStoreProductID)
                                {
                                    continue;
                                }

                                if (_product.definition.type == ProductType.Consumable)
                                {
                                    // A consumable is granted once per transaction: its
                                    // transaction ID becomes a PlayerPrefs key, so a replay of the
                                    // same transaction hits the HasKey check and is skipped.
                                    string transactionID = productReceipt.transactionID;

                                    if (PlayerPrefs.HasKey(transactionID))
                                    {
                                        // product already processed
                                        continue;
                                    }

                                    PlayerPrefs.SetInt(transactionID, 1);
                                    // Written to disk before the grant, so the marker survives a
                                    // quit right after it.
                                    PlayerPrefs.Save();
                                    onSucessFullValidation(_product);
                                    break;
                                }
                                else if (_product.definition.type == ProductType.NonConsumable)
                                {
                                    // Non-consumables have no such marker, so every validated
                                    // purchase or restore unlocks again.
                                    onSucessFullValidation(_product);
                                    break;
                                }

                                productNotFoundCounter++;
                            }
                            return true;
        }
        catch (IAPSecurityException)
        {
            Debug.Log("IAP    Invalid receipt, not unlocking content");
            return false;
        }
        #endregion

    }


    #endregion

    #region getPurchaseDetailsForiOS
    /// <summary>
    /// Parses the Unity IAP receipt. The outer JSON holds Store and Payload, Payload is itself a
    /// JSON string, and its signature field is returned. A missing key throws KeyNotFoundException
    /// from the dictionary indexer.
    /// </summary>
    string GetSignature(Product _product)
    {
        string localPrice = _product.receipt;


        Dictionary<string, object> deserialized = (Dictionary<string, object>)MiniJson.JsonDecode(localPrice);
        // A receipt that does not decode to a JSON object becomes InvalidReceiptDataException.
        if (deserialized == null)
            throw new InvalidReceiptDataException();

        string store = (string)deserialized["Store"];
        string payload = (string)deserialized["Payload"];


        Dictionary<string, object> payloadFields = (Dictionary<string, object>)MiniJson.JsonDecode(payload);
        string json = (string)payloadFields["json"];
        string signature = (string)payloadFields["signature"];

        return signature ;
    }


    /// <summary>
    /// Same parse as GetSignature, but returns the Payload's json field instead of its signature.
    /// </summary>
    string GetReceipt(Product _product)
    {
        string localPrice = _product.receipt;


        Dictionary<string, object> deserialized = (Dictionary<string, object>)MiniJson.JsonDecode(localPrice);
        if (deserialized == null)
            throw new InvalidReceiptDataException();

        string store = (string)deserialized["Store"];
        string payload = (string)deserialized["Payload"];


        Dictionary<string, object> payloadFields = (Dictionary<string, object>)MiniJson.JsonDecode(payload);
        string json = (string)payloadFields["json"];
        string signature = (string)payloadFields["signature"];

        return json;
    }

    #endregion

    /// <summary>
    /// Acts only on the remove-ads product: an ordinal match against ID_REMOVE_ADS decides, and any
    /// other ID is only logged.
    /// </summary>
    void onSucessFullValidation(Product _product)
    {



        if (String.Equals(_product.definition.id, ID_REMOVE_ADS, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", _product));
            //for remove ads
            
            GameManager.instance.GetComponent<MonatizationManager>().Unlock_Ads();

            // The analytics event that follows sends the price in minor units: a localizedPrice of
            // 2.99 becomes 299, and the cast truncates, so 2.999 also gives 299. GetReceipt and
            // GetSignature throw on a receipt without the expected fields.
            Debug.Log("Bought Remove Ads");

            // The store's currency and price, in cents.
            GAManager.instance.BussinessEvent(_product.metadata.isoCurrencyCode, (int)(_product.metadata.localizedPrice * 100), "removeAds", _product.definition.id, "RemoveAds", GetReceipt(_product), GetSignature(_product)); 


        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", _product));
        }
    }
}
