/*
 * Shows and hides a menu for buying the full-mode product and passes its buy and restore buttons
 * to IAPHandler. Each button subscribes a handler to IAPHandler's finished event. The handler
 * unsubscribes itself and closes the menu only on success, so the menu stays open after a failure.
 */
using UnityEngine;

public class FullModePurchaseMenu : MonoBehaviour {
	
	public GameObject mMenu;

	void Awake() {
	}
	
	void OpenPurchaseMenu() {
		mMenu.SetActive(true);
	}

	void ButtonCancel() {
		mMenu.SetActive(false);
	}

	void ButtonBuy() {
		IAPHandler.MakePurchase(IAPHandler.FULL_MODE_UNLOCK);
		IAPHandler.OnPurchaseFinished += HandleIAPHandlerOnPurchaseFinished;
	}

	void HandleIAPHandlerOnPurchaseFinished (bool wasSuccessful, string productID)
	{
		IAPHandler.OnPurchaseFinished -= HandleIAPHandlerOnPurchaseFinished;
		if (wasSuccessful) {
			mMenu.SetActive(false);
		}
	}

	void ButtonRestore() {
		IAPHandler.RestorePurchase(IAPHandler.FULL_MODE_UNLOCK);
		IAPHandler.OnRestoreFinished += HandleIAPHandlerOnRestoreFinished;
	}

	void HandleIAPHandlerOnRestoreFinished (bool wasSuccessful, string productID)
	{
		IAPHandler.OnRestoreFinished -= HandleIAPHandlerOnRestoreFinished;
		if (wasSuccessful) {
			mMenu.SetActive(false);
		}
	}
}
