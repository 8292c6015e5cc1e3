/*
 * Handles purchases and restores of two products through the Prime31 Google Play billing plugin
 * and keeps their unlock flags in PlayerPrefs. The static MakePurchase and RestorePurchase reach
 * the instance stored in i, so that instance's Awake must have run before they are called. Each
 * call records the working product ID, shows a touch-absorbing menu and starts a coroutine that
 * checks reachability and billing readiness before sending the request. Billing events then show
 * an alert, and the alert's buttons raise OnPurchaseFinished or OnRestoreFinished with the working
 * ID, clear it and close the menu.
 */
using UnityEngine;
using System.Collections;
using System;
using Prime31;

public class IAPHandler : MonoBehaviour {

	// Item Store Codes
	public const string VR_MODE_UNLOCK = "com.telranix.solarchart.mode.vr";
	public const string FULL_MODE_UNLOCK = "com.telranix.solarchart.mode.full";

	public GameObject mLocalMenu; // Set Active to enable touch absorbing menu
	public GameObject alertProcessing;
	public GameObject alertCheckingPurchase;
	public GameObject alertCannotPurchase;
	public GameObject alertPurchaseFail;
	public GameObject alertPurchaseCancelled;
	public GameObject alertPurchaseSuccessful;
	public GameObject alertPurchaseRestored;
	public GameObject alertRestoreFailed;
	public GameObject alertPurchaseNotFound;
	public GameObject alertStoreListFail;

	#region Unlock Everything Codes
	/// <summary>
	/// Awake reads _AllUnlocked from the UNLOCKALL pref, and UNLOCKALL and NEVERMIND change it and
	/// save it at once.
	/// </summary>
	public static bool _AllUnlocked = false;
	
	/// <summary>
	/// When this is set in the inspector, Awake forces all three flags true in memory only and
	/// writes nothing to PlayerPrefs.
	/// </summary>
	public bool UNLOCK_EVERYTHING = false;
	
	public static void UNLOCKALL() {
		_AllUnlocked = true;
		PlayerPrefs.SetInt("UNLOCKALL", 1);
		PlayerPrefs.Save();
	}
	public static void NEVERMIND() {
		_AllUnlocked = false;
		PlayerPrefs.SetInt("UNLOCKALL", 0);
		PlayerPrefs.Save();
	}
	#endregion


	// Singleton object
	public static IAPHandler i = null;
	
	// Public accessor variables
	private static bool _isVRModeUnlocked = false;
	private static bool _isFullModeUnlocked = false;
	public static bool isVRModeUnlocked {get {return _isVRModeUnlocked;}}
	public static bool isFullModeUnlocked {get {return _isFullModeUnlocked;}}
	
	#region not unity methods
	
	// Product Management
	private void UnlockProduct(string productID) {
		// The pref key is "UNLOCK_" plus the product ID, the same key Awake reads and the
		// inventory callback resets. An unknown ID still gets its pref written but sets no flag.
		PlayerPrefs.SetInt("UNLOCK_" + productID, 1);
		PlayerPrefs.Save();
		if (productID == VR_MODE_UNLOCK) {
			_isVRModeUnlocked = true;
		} else if (productID == FULL_MODE_UNLOCK) {
			_isFullModeUnlocked = true;
		} else {
			Debug.Log("product ID not found:\n" + productID);
		}
	}

	private bool IsProductUnlocked(string productID) {
		if (productID == VR_MODE_UNLOCK) {
			return _isVRModeUnlocked;
		} else if (productID == FULL_MODE_UNLOCK) {
			return _isFullModeUnlocked;
		} else {
			Debug.Log("IsProductUnlocked: couldn't find : " + productID);
			return false;
		}
	}
	#endregion
	
	

	/// <summary>
	/// Awake sets the singleton first, so any later instance's Awake would replace it. It then
	/// loads the flags from PlayerPrefs, where a missing key reads as 0 and so as locked.
	/// </summary>
	void Awake() {
		i = this;
		mLocalMenu.SetActive(false);
		
		// Load Unlock Flags
		_AllUnlocked = PlayerPrefs.GetInt("UNLOCKALL") == 1;
		_isVRModeUnlocked  = PlayerPrefs.GetInt("UNLOCK_" + VR_MODE_UNLOCK) == 1;
		_isFullModeUnlocked = PlayerPrefs.GetInt("UNLOCK_" + FULL_MODE_UNLOCK) == 1;
		
		// Unlock all IAP's if dev mode
		if (UNLOCK_EVERYTHING) {
			_isVRModeUnlocked = _isFullModeUnlocked = _AllUnlocked = true;
		}
	}
	
	// If disabled, hide the local menu.
	void OnDisable() {
		if (mLocalMenu.activeSelf) {
			mLocalMenu.SetActive(false);
		}
		
		HideAlertMenus();
	}

	// Hide all alert menus
	private void HideAlertMenus() {
		if (alertPurchaseFail.activeSelf)		alertPurchaseFail.SetActive(false);

		if (alertPurchaseCancelled.activeSelf)	alertPurchaseCancelled.SetActive(false);

		if (alertPurchaseSuccessful.activeSelf)	alertPurchaseSuccessful.SetActive(false);
		if (alertPurchaseRestored.activeSelf)	alertPurchaseRestored.SetActive(false);

		if (alertRestoreFailed.activeSelf)		alertRestoreFailed.SetActive(false);
		
		if (alertPurchaseNotFound.activeSelf)	alertPurchaseNotFound.SetActive(false);

		if (alertCannotPurchase.activeSelf)		alertCannotPurchase.SetActive(false);
		
		if (alertStoreListFail.activeSelf)		alertStoreListFail.SetActive(false);
	}
	
	// Attempt a purchase
	public static void MakePurchase(string productID) {
		// An ID not in productIDS is logged and dropped: no menu is shown and no
		// OnPurchaseFinished is raised.
		if (!productIDS.HasString(productID)) {
			Debug.Log("BADID: " + productID);
			return;
		}

		i.HideAlertMenus();
		i.mLocalMenu.SetActive(true);
		i.workingPurchaseID = productID;
		i.StartCoroutine(i.MakePurchaseCo(productID));
	}

	//  Attempt a restore
	public static void RestorePurchase(string productID) {
		// The ID is stored before the coroutine runs so that the inventory callback can choose
		// between the restored and not-found alerts for it.
		i.workingPurchaseID = productID;
		i.HideAlertMenus();
		i.mLocalMenu.SetActive(true);
		i.StartCoroutine(i.RestorePurchaseCo(productID));
	}


	#region Button Messages

	/// <summary>
	/// Alert buttons call these methods. Each raises its event with the working ID before clearing
	/// it, because handlers receive that ID as their second argument.
	/// </summary>
	public void ButtonPurchaseGood() {
		if (OnPurchaseFinished != null) {
			OnPurchaseFinished(true, workingPurchaseID);
		}
		workingPurchaseID = string.Empty;
		mLocalMenu.SetActive(false);
		HideAlertMenus();
	}

	public void ButtonPurchaseBad()
	{
		if (OnPurchaseFinished != null)
		{
			OnPurchaseFinished(false, workingPurchaseID);
		}
		workingPurchaseID = string.Empty;
		mLocalMenu.SetActive(false);
		HideAlertMenus();
	}

	public void ButtonRestoreGood() {
		if (OnRestoreFinished != null) {
			OnRestoreFinished(true, workingPurchaseID);
		}
		workingPurchaseID = string.Empty;
		mLocalMenu.SetActive(false);
		HideAlertMenus();
	}

	public void ButtonRestoreBad()
	{
		if (OnRestoreFinished != null)
		{
			OnRestoreFinished(false, workingPurchaseID);
		}
		workingPurchaseID = string.Empty;
		mLocalMenu.SetActive(false);
		HideAlertMenus();
	}
	
	// Used to make alerts closable without affecting anything
	public void ButtonOtherBad() {
		// This clears every subscriber of both events without raising them, so any waiting handler
		// is discarded rather than told of a result.
		OnPurchaseFinished = null;
		OnRestoreFinished = null;
		workingPurchaseID = string.Empty;
		mLocalMenu.SetActive(false);
		HideAlertMenus();
	}
	#endregion

	public delegate void PurchaseFinished(bool wasSuccessful, string productID);
	public static event PurchaseFinished OnPurchaseFinished = null;

	public delegate void RestoreFinished(bool wasSuccessful, string productID);
	public static event RestoreFinished OnRestoreFinished = null;


	#region Play Billing Implementation

	// Private variables
	private string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

	// Defaults to false on Operation Failure
	private bool canMakeRequests = false; 

	// Array of Product IDs
	private static string[] productIDS = new string[]{
		VR_MODE_UNLOCK, 
		FULL_MODE_UNLOCK
	};
	/// <summary>
	/// Empty means no purchase or restore is pending, and the inventory callback shows a restore
	/// result only when it is non-empty.
	/// </summary>
	private string workingPurchaseID = string.Empty;

	/// <summary>
	/// Start subscribes the billing listeners before calling init, so whichever support event init
	/// leads to has a handler. The processing alert stays up until then.
	/// </summary>
	void Start() {
		SetupListeners();
		alertProcessing.SetActive(true);
		GoogleIAB.init(key);
	}

	private void SetupListeners() {
		GoogleIABManager.billingSupportedEvent += () =>
		{ // Yay
			alertProcessing.SetActive(false);
			alertCheckingPurchase.SetActive(true);

			// Only this event sets canMakeRequests. Until it is true, the coroutines re-run init
			// instead of sending a request.
			canMakeRequests = true;
			// If nothing is pending when this startup query runs, workingPurchaseID is empty, so
			// the query unlocks owned products without showing a result alert.
			GoogleIAB.queryInventory(productIDS);
		};
		
		GoogleIABManager.billingNotSupportedEvent += (error) =>
		{ // Boo
			alertCheckingPurchase.SetActive(false);
			alertCannotPurchase.SetActive(true);
		};

		GoogleIABManager.queryInventorySucceededEvent += (purchases, skus) =>
		{ // Purchases store data appropriately in IAP Prefs
			alertCheckingPurchase.SetActive(false);
			for (int i = 0; i < purchases.Count; i++) {
				var purchase = purchases[i];
				var sku = skus[i];
				Debug.Log("PURCHASE STATUS:\n" + purchase.productId + " " + purchase.purchaseState);

				// Purchased items are unlocked and saved. Cancelled or refunded ones get their
				// pref reset to 0, which Awake reads at the next load. Other states change
				// nothing.
				switch (purchase.purchaseState)
				{
				case GooglePurchase.GooglePurchaseState.Purchased:
					// Enable purchase
					UnlockProduct(purchase.productId);
					break;

				case GooglePurchase.GooglePurchaseState.Cancelled:
				case GooglePurchase.GooglePurchaseState.Refunded:
					// Ensures locked because items weren't purchased!
					PlayerPrefs.SetInt("UNLOCK_" + purchase.productId, 0);
					PlayerPrefs.Save();
					break;
				}
			}

			// For a pending restore, this shows the restored alert if the working product is now
			// unlocked in memory and the not-found alert otherwise. The alert's button clears the
			// ID later.
			if (workingPurchaseID != string.Empty)
			{
				if (IsProductUnlocked(workingPurchaseID))
				{
					alertPurchaseRestored.SetActive(true);
				}
				else
				{
					alertPurchaseNotFound.SetActive(true);
				}
			}
		};

		GoogleIABManager.queryInventoryFailedEvent += (error) =>
		{
			Debug.Log("Query Error:\n" + error);
			alertCheckingPurchase.SetActive(false);
			alertRestoreFailed.SetActive(true);
		};


		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += (purchaseData, signature) => {
			Debug.Log("Purchase awaiting verification");
		};
		
		GoogleIABManager.purchaseSucceededEvent += (purchase) =>
		{ // After successful purchase, alertPurchaseSuccessful comes into view
			alertProcessing.SetActive(false);
			UnlockProduct(purchase.productId);
			alertPurchaseSuccessful.SetActive(true);
		};
		
		GoogleIABManager.purchaseFailedEvent += (error, errornum) =>
		{
			alertProcessing.SetActive(false);
			// A failure whose message contains "1005" or whose code is 1005 gets the cancelled
			// alert, and any other failure gets the generic failure alert.
			if (error.Contains("1005") || errornum == 1005) {
				alertPurchaseCancelled.SetActive(true);
			} else {
				alertPurchaseFail.SetActive(true);
			}
			Debug.Log("Purchase Fail Error:\n" + error);
		};
	}
	
	// Coroutines
	
	// Attempts to make a purchase, and updates the alert panels at each step
	private IEnumerator MakePurchaseCo(string productID) {
		
		// The first yield lets the menu and the cleared alerts draw for a frame before the
		// reachability check.
		yield return null;
		
		// First, check if HTTP works - else, send notification
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			alertCannotPurchase.SetActive(true);
			yield break;
		}
		
		// Try to initialize anew if not.
		if (canMakeRequests == false) {
			alertProcessing.SetActive(true);
			yield return null;
			GoogleIAB.init(key);
			yield break;
		}
		
		// Send purchase request
		alertProcessing.SetActive(true);
		yield return null;
		GoogleIAB.purchaseProduct(productID);
	}
	

	
	// This is for restoring purchases for all store items. A bit more pride.
	private IEnumerator RestorePurchaseCo(string productID) {

		yield return null;

		// First, check if HTTP works - else, send notification
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			alertCannotPurchase.SetActive(true);
			yield break;
		}
		
		// Try to initialize anew if not.
		if (canMakeRequests == false) {
			alertProcessing.SetActive(true);
			yield return null;
			GoogleIAB.init(key);
			yield break;
		}
		
		// A restore is an inventory query over every product ID, not just productID, and its
		// succeeded or failed event picks the alert.
		alertCheckingPurchase.SetActive(true);
		yield return null;
		GoogleIAB.queryInventory(productIDS);
	}
	#endregion
}
