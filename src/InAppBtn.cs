/*
 * Sets up OpenIAB in-app billing for the Google Play store and reacts to its events to grant hint
 * coins and turn off ads. Start maps the SKUs and calls init. The billing-supported event marks
 * the component ready and queries the inventory. That inventory result restores ad removal and
 * consumes any coin purchases still held. PurchaseCall starts a purchase, and the
 * purchase-succeeded event applies the reward. The handlers share the ready flag, the last
 * inventory and a status label.
 */
using UnityEngine;
using System.Collections.Generic;
using OnePF;

public class InAppBtn : MonoBehaviour
{
	#region Private consts
	private const string SKU = "sku";
	#endregion

	#region Consts
	/// <summary>
	/// These product ids are passed to PurchaseCall. Start maps each one to the same id on the
	/// Google store, and the purchase and inventory handlers switch on them.
	/// </summary>
	public const string SKU_10000_COINS = "buy_10000_coins";
	public const string SKU_50000_COINS = "buy_50000_coins";
	public const string SKU_100000_COINS = "buy_100000_coins";
	public const string SKU_1000000_COINS = "buy_1000000_coins";
	public const string SKU_PREMIUM_PACK = "premium_pack";
	public const string SKU_BUY_PRO = "buy_pro";
	#endregion
	
	#region Private fields
	/// <summary>
	/// Only the billing events set this flag. While it is false, PurchaseCall does nothing.
	/// </summary>
	private bool _isInitialized;
	private Inventory _inventory;
	private string _label = string.Empty;
	#endregion
	
	#region Monobehaviour callbacks
	/// <summary>
	/// Each handler added here is removed in OnDisable, so a disabled component stops receiving
	/// billing callbacks. The two lists must stay in step.
	/// </summary>
	void OnEnable() 
	{ 
	    OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	} 
	
	
	void OnDisable() 
	{
        OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

void Awake()
	{
		// Keeps this object across scene loads so the billing handlers stay subscribed.
		DontDestroyOnLoad(gameObject);
	}
	#endregion


	// Use this for initialization
	void Start ()
	{

		OpenIAB.mapSku(SKU_10000_COINS, OpenIAB_Android.STORE_GOOGLE, SKU_10000_COINS);
		OpenIAB.mapSku(SKU_50000_COINS, OpenIAB_Android.STORE_GOOGLE, SKU_50000_COINS);
		OpenIAB.mapSku(SKU_100000_COINS, OpenIAB_Android.STORE_GOOGLE, SKU_100000_COINS);
		OpenIAB.mapSku(SKU_1000000_COINS, OpenIAB_Android.STORE_GOOGLE, SKU_1000000_COINS);
		OpenIAB.mapSku(SKU_PREMIUM_PACK, OpenIAB_Android.STORE_GOOGLE, SKU_PREMIUM_PACK);
		OpenIAB.mapSku(SKU_BUY_PRO, OpenIAB_Android.STORE_GOOGLE, SKU_BUY_PRO);

		string key1 = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		
		// The inventory is not checked during init, and verification uses the key stored for the
		// Google store.
		var googleOptions = new Options {
			checkInventory = false,
			verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING,
			prefferedStoreNames = new[] {OpenIAB_Android.STORE_GOOGLE},
			availableStoreNames = new[] {OpenIAB_Android.STORE_GOOGLE},
			storeKeys = new Dictionary<string, string> { { OpenIAB_Android.STORE_GOOGLE, key1 } },
			storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT
		};
		
		// Initialization finishes asynchronously, and the outcome arrives through
		// billingSupportedEvent or billingNotSupportedEvent.
		OpenIAB.init(googleOptions);
	}


	public void PurchaseCall(string productType)
	{ 
 		if( _isInitialized )
		{
			OpenIAB.purchaseProduct(productType);
		}
	}

	private void billingSupportedEvent() 
	{
		_isInitialized = true;
		Debug.Log("billingSupportedEvent");
		// Only the pro SKU is passed to the inventory query.
		OpenIAB.queryInventory(new[] {SKU_BUY_PRO});
	}
	
	private void billingNotSupportedEvent( string error ) 
	{
 		_isInitialized = false;
		Debug.Log("billingNotSupportedEvent: " + error);
	}

	private void queryInventorySucceededEvent( Inventory inventory )
	{
		Debug.Log("queryInventorySucceededEvent: " + inventory);
		if( inventory != null )
		{
			_label = inventory.ToString();
			_inventory = inventory;

			Purchase purch1 = inventory.GetPurchase(SKU_PREMIUM_PACK);
			bool isPurchased1 = purch1 != null;
			Debug.Log("User " + (isPurchased1 ? "HAS" : "HAS NOT") + " purchased premium pack");
			if(isPurchased1)
			{
				PlayerPrefs.SetInt("RemoveAds",1);
				PlayerPrefs.Save();
				// This needs an active object named AdMob that carries GoogleMobileAdsDemoScript,
				// because GameObject.Find returns null if no such object exists.
				GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().HideAd();
			}
			else
			{
				PlayerPrefs.SetInt("RemoveAds",0);
				PlayerPrefs.Save();
			}
			
			
			// The pro check runs after the premium check, so a user who owns only pro still ends
			// with RemoveAds set to 1 even though the premium branch just wrote 0.
			Purchase purch2 = inventory.GetPurchase(SKU_BUY_PRO);
			bool isPurchased2 = purch2 != null;
			Debug.Log("User " + (isPurchased2 ? "HAS" : "HAS NOT") + " purchased pro");
			if(isPurchased2)
			{
				PlayerPrefs.SetInt("RemoveAds",1);
				PlayerPrefs.Save();
				GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().HideAd();
			}
			
			// Coin purchases still held in the inventory are consumed here without adding hints.
			// The result is reported through the consume events.
			Purchase purch = inventory.GetPurchase(SKU_10000_COINS);
			if( purch != null )
			{
				OpenIAB.consumeProduct(inventory.GetPurchase(SKU_10000_COINS));
			}

			Purchase purch3 = inventory.GetPurchase(SKU_50000_COINS);
			if( purch3 != null )
			{
				OpenIAB.consumeProduct(inventory.GetPurchase(SKU_50000_COINS));
			}

			Purchase purch4 = inventory.GetPurchase(SKU_100000_COINS);
			if( purch4 != null )
			{
				OpenIAB.consumeProduct(inventory.GetPurchase(SKU_100000_COINS));
			}

			Purchase purch5 = inventory.GetPurchase(SKU_1000000_COINS);
			if( purch5 != null )
			{
				OpenIAB.consumeProduct(inventory.GetPurchase(SKU_1000000_COINS));
			}
		}
	}

	private void queryInventoryFailedEvent( string error )
	{
		Debug.Log("queryInventoryFailedEvent: " + error );
		_label = error;
	}

	private void purchaseSucceededEvent( Purchase purchase )
	{
		Debug.Log("purchaseSucceededEvent: " + purchase );
		_label = "PURCHASED:" + purchase.ToString();

		// Each coin SKU adds AppController.inAppCoinsAdded to the current hint count and is then
		// consumed; for example, a count of 5 and an amount of 100 stores 105. The premium pack
		// adds the same amount and removes ads but is not consumed, and pro only removes ads.
		switch(purchase.Sku)
		{
		case SKU_10000_COINS:
 			PlayerPreManager.SetNew_Hint(PlayerPreManager.GetNew_Hit()+AppController.inAppCoinsAdded);
			OpenIAB.consumeProduct(purchase);
			break;

		case SKU_50000_COINS:
 			PlayerPreManager.SetNew_Hint(PlayerPreManager.GetNew_Hit()+AppController.inAppCoinsAdded);
			OpenIAB.consumeProduct(purchase);
			break;

		case SKU_100000_COINS:
 			PlayerPreManager.SetNew_Hint(PlayerPreManager.GetNew_Hit()+AppController.inAppCoinsAdded);
			OpenIAB.consumeProduct(purchase);
			break;

		case SKU_1000000_COINS:
 			PlayerPreManager.SetNew_Hint(PlayerPreManager.GetNew_Hit()+AppController.inAppCoinsAdded);
			OpenIAB.consumeProduct(purchase);
			break;

		case SKU_PREMIUM_PACK:
 			PlayerPreManager.SetNew_Hint(PlayerPreManager.GetNew_Hit()+AppController.inAppCoinsAdded);
			PlayerPrefs.SetInt("RemoveAds",1);
			PlayerPrefs.Save();
			GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().HideAd();
			break;

		case SKU_BUY_PRO:
			PlayerPrefs.SetInt("RemoveAds",1);
			PlayerPrefs.Save();
			GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().HideAd();
			break;
			
			default:
			Debug.LogWarning("Unknown SKU: " + purchase.Sku );
			break;
		}
	}

	private void purchaseFailedEvent( int errorCode, string errorMessage )
	{
		Debug.Log("purchaseFailedEvent: " + errorMessage );
		_label = "Purchase Failed: " + errorMessage;
	}
	
	/// <summary>
	/// This fires both for consumes started after a purchase and for held coin purchases found in
	/// the inventory.
	/// </summary>
	private void consumePurchaseSucceededEvent( Purchase purchase )
	{
		Debug.Log("consumePurchaseSucceededEvent: " + purchase );
		_label = "CONSUMED: " + purchase.ToString();
	}
	
	private void consumePurchaseFailedEvent( string error )
	{
		Debug.Log("consumePurchaseFailedEvent: " + error );
		_label = "Consume Failed: " + error;
	}
}
