/*
 * Runs an immediate-mode test screen for in-app purchases through EasyStoreKit. Start subscribes
 * to the store's events and assigns the product identifiers. Buttons then reassign the
 * identifiers, load products, restore purchases or buy a product. Each request sets guiState to
 * Loading, which replaces the buttons with a wait label, and the event handlers return it to
 * MainUI with a message. The product list and restore button appear only after ProductsLoaded has
 * stored a product array.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class JSSceneManager : MonoBehaviour
{
	public string[] productIdentifiers;

	private GUIState guiState;

	private StoreKitProduct[] products;

	private string message;

	private string restoredIdentifiers;

	public JSSceneManager()
	{
		guiState = GUIState.MainUI;
	}

	public virtual void Start()
	{
		ConfigureStoreKitEvents();
		EasyStoreKit.AssignIdentifiers(productIdentifiers);
	}

	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
		// wordWrap is set on the shared skin each frame before drawing, so long messages and
		// product labels wrap inside their rects.
		GUI.skin.button.wordWrap = true;
		GUI.skin.label.wordWrap = true;
		GUIState state = guiState;
		if (state == GUIState.Loading)
		{
			ShowLoadingUI();
		}
		else if (state == GUIState.MainUI)
		{
			ShowMainUI();
		}
	}

	private void ShowLoadingUI()
	{
		GUI.Label(new Rect(((float)(Screen.width - 200) * 0.5f), ((float)Screen.height * 0.5f), 200f, ((float)Screen.height * 0.2f)), "Please Wait...");
	}

	private void ShowMainUI()
	{
		int buttonHeight = 100;
		int spacing = 10;
		if (GUI.Button(new Rect(0f, 0f, (float)Screen.width * 0.5f, buttonHeight), "Reassign identifiers"))
		{
			EasyStoreKit.AssignIdentifiers(productIdentifiers);
		}
		if (GUI.Button(new Rect((float)Screen.width * 0.5f, 0f, (float)Screen.width * 0.5f, buttonHeight), "Load Products"))
		{
			// Products are only requested when there is a network connection and payments are
			// allowed. Otherwise the reason goes into message and the state stays MainUI.
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				if (EasyStoreKit.CanMakePayments())
				{
					// Clearing products hides the list until ProductsLoaded supplies a new array.
					products = null;
					guiState = GUIState.Loading;
					message = string.Empty;
					EasyStoreKit.LoadProducts();
				}
				else
				{
					message = "Application is not allowed to make payments!";
				}
			}
			else
			{
				message = "No internet connection available!";
			}
		}
		// Rows are 100 pixels tall with one 10-pixel gap. The message label sits at y = 110, the
		// restore button at 210, and product buttons start at 310 in steps of 100.
		GUI.Label(new Rect(0f, buttonHeight + spacing, Screen.width, buttonHeight), message);
		if (!RuntimeServices.EqualityOperator(products, null))
		{
			if (GUI.Button(new Rect(0f, 2 * buttonHeight + spacing, Screen.width, buttonHeight), "Restore Purchases"))
			{
				// restoredIdentifiers is reset here and then filled by TransactionRestored until
				// RestoreCompleted shows it.
				restoredIdentifiers = string.Empty;
				message = string.Empty;
				guiState = GUIState.Loading;
				EasyStoreKit.RestoreProducts();
			}
			int row = 3;
			StoreKitProduct[] productList = products;
			int index = 0;
			int length = productList.Length;
			while (index < length)
			{
				StoreKitProduct product = productList[index];
				if (GUI.Button(new Rect(0f, row * buttonHeight + spacing, Screen.width, buttonHeight), product.ToString()))
				{
					message = string.Empty;
					guiState = GUIState.Loading;
					// A false return means the purchase did not start, so the screen goes straight
					// back to MainUI with the identifier in the message. Otherwise the screen
					// waits for a transaction event.
					if (!EasyStoreKit.BuyProductWithIdentifier(product.identifier, 1))
					{
						message = "Invalid product identifier: " + product.identifier;
						guiState = GUIState.MainUI;
					}
				}
				row++;
				index++;
			}
		}
	}

	/// <summary>
	/// Handlers are added here and removed in OnDestroy, so the store lets go of this object.
	/// </summary>
	private void ConfigureStoreKitEvents()
	{
		EasyStoreKit.productsLoadedEvent += new ProductsLoadedEventHandler(this.ProductsLoaded);
		EasyStoreKit.transactionPurchasedEvent += new TransactionPurchasedEventHandler(this.TransactionPurchased);
		EasyStoreKit.transactionFailedEvent += new TransactionFailedEventHandler(this.TransactionFailed);
		EasyStoreKit.transactionRestoredEvent += new TransactionRestoredEventHandler(this.TransactionRestored);
		EasyStoreKit.transactionCancelledEvent += new TransactionCancelledEventHandler(this.TransactionCancelled);
		EasyStoreKit.restoreCompletedEvent += new RestoreCompletedEventHandler(this.RestoreCompleted);
		EasyStoreKit.restoreFailedEvent += new RestoreFailedEventHandler(this.RestoreFailed);
	}

	public virtual void OnDestroy()
	{
		EasyStoreKit.productsLoadedEvent -= new ProductsLoadedEventHandler(this.ProductsLoaded);
		EasyStoreKit.transactionPurchasedEvent -= new TransactionPurchasedEventHandler(this.TransactionPurchased);
		EasyStoreKit.transactionFailedEvent -= new TransactionFailedEventHandler(this.TransactionFailed);
		EasyStoreKit.transactionRestoredEvent -= new TransactionRestoredEventHandler(this.TransactionRestored);
		EasyStoreKit.transactionCancelledEvent -= new TransactionCancelledEventHandler(this.TransactionCancelled);
		EasyStoreKit.restoreCompletedEvent -= new RestoreCompletedEventHandler(this.RestoreCompleted);
		EasyStoreKit.restoreFailedEvent -= new RestoreFailedEventHandler(this.RestoreFailed);
	}

	public virtual void ProductsLoaded(StoreKitProduct[] products)
	{
		this.products = products;
		guiState = GUIState.MainUI;
	}

	public virtual void TransactionPurchased(string productIdentifier)
	{
		message = "Successfully purchased: " + productIdentifier;
		guiState = GUIState.MainUI;
	}

	public virtual void TransactionFailed(string productIdentifier, string errorMessage)
	{
		message = "Transaction failed for : " + productIdentifier + " :" + errorMessage;
		guiState = GUIState.MainUI;
	}

	public virtual void TransactionRestored(string productIdentifier)
	{
		// Each restored identifier is appended with a trailing space. The state stays Loading
		// until RestoreCompleted or RestoreFailed.
		restoredIdentifiers = restoredIdentifiers + productIdentifier + " ";
	}

	public virtual void TransactionCancelled(string productIdentifier)
	{
		// A cancel returns to MainUI but leaves message as it was, which is empty after a buy
		// click.
		guiState = GUIState.MainUI;
	}

	public virtual void RestoreCompleted()
	{
		guiState = GUIState.MainUI;
		message = "Restored " + restoredIdentifiers;
	}

	public virtual void RestoreFailed(string errorMessage)
	{
		guiState = GUIState.MainUI;
		message = "Restore failed: " + errorMessage;
	}
}
