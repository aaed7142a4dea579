/*
 * Builds and serves the game's store catalogue from Unibill. Awake initialises Unibiller, or
 * reuses it when it is already initialised. onBillerReady then subscribes the purchase and restore
 * handlers, including the static request events of UIPurchaseDispatcher and UIRestoreDispatcher.
 * It turns each available purchasable item into a ValvorioProduct through parseProduct and raises
 * productsReadyEvent. The static productsAvailable list is the state shared by the find methods,
 * the restore handler and the purchase handler. The find methods return null until onBillerReady
 * has added at least one product.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class ValvorioUnibillStore : MonoBehaviour
{
	public static event System.Action productsReadyEvent;
	
	
	
	/// <summary>
	/// Static, so every instance and the static lookups share one list; Awake replaces it with an
	/// empty list and onBillerReady fills it.
	/// </summary>
	public static List<ValvorioProduct> productsAvailable;
	public static bool isStoreAvailable { get { return (productsAvailable != null && productsAvailable.Count > 0); } }
	/// <summary>
	/// Digits taken after the prefix by parseProduct: for an Id beginning "smashy.character.012",
	/// the remaining "012" is parsed as 12.
	/// </summary>
	private const int CHARACTER_ID_LENGTH = 3;
	private const int WEAPON_ID_LENGTH = 3;

	/// <summary>
	/// Returns the first CoinDoublerPack in productsAvailable, or null when the list is empty or
	/// holds none.
	/// </summary>
	public static ValvorioProduct findCoinDoublerProduct()
	{
		if(!isStoreAvailable) return null;
		
		return productsAvailable.Find(isProductCoinDoubler);
	}

	private static bool isProductCoinDoubler(ValvorioProduct _product)
	{
		if(_product == null) return false;
		return (_product is ValvorioProduct.CoinDoublerPack);
	}

	/// <summary>
	/// Both overloads use a predicate from the pack class and return the first match, or null when
	/// nothing matches or the list is empty.
	/// </summary>
	public static ValvorioProduct findMatchingProduct(CharacterID _id)
	{
		if(!isStoreAvailable) return null;
		
		return productsAvailable.Find(ValvorioProduct.CharacterUnlockPack.isMatchingID(_id));
	}
		
	public static ValvorioProduct findMatchingProduct(WeaponID _id)
	{
		if(!isStoreAvailable) return null;
		
		return productsAvailable.Find(ValvorioProduct.WeaponUnlockPack.isMatchingID(_id));
	}
			
	
	/// <summary>
	/// Checks every item Unibiller knows, including ones parseProduct rejected, and returns true at
	/// the first one with a purchase count above zero.
	/// </summary>
	public static bool hasPlayerMadeAnyPurchasesEver()
	{
		for(int i = Unibiller.AllPurchasableItems.Length - 1; i > -1; --i)
		{
			PurchasableItem item = Unibiller.AllPurchasableItems[i];
			if(Unibiller.GetPurchaseCount(item) > 0)
			{
				return true;
			}
		}
		
		return false;		
	}
		
		
	public void Awake()
	{
		productsAvailable = new List<ValvorioProduct>();
		
		// When Unibiller is already initialised, the ready handler is called directly with SUCCESS
		// instead of subscribing and initialising again, so the list is still filled.
		if(Unibiller.Initialised)
		{
			onBillerReady(UnibillState.SUCCESS);
		}
		else
		{
			// Removing before adding keeps repeated calls from stacking duplicate subscriptions;
			// every event hookup below follows the same pattern.
			Unibiller.onBillerReady -= onBillerReady;
			Unibiller.onBillerReady += onBillerReady;
			Unibiller.Initialise();	
		}
	}
	
	
	/// <summary>
	/// Detaches the ready and purchase-complete handlers, so Unibiller's static events stop calling
	/// this destroyed instance.
	/// </summary>
	public void OnDestroy()
	{
		Unibiller.onBillerReady -= onBillerReady;
		Unibiller.onPurchaseCompleteEvent -= onPurchaseSuccessful;
	}
	
	
	/// <summary>
	/// The cast happens before validation, so _id is assigned even for a number outside the enum,
	/// and callers must check the return value. Non-digit input makes int.Parse throw.
	/// </summary>
	private static bool stringIntToCharacterID(string _stringInt, out CharacterID _id)
	{
		int intConversionAttempt = int.Parse(_stringInt);
		_id = (CharacterID)intConversionAttempt;
		
		// Also verify that the converted value is a valid type
		return System.Enum.IsDefined(typeof(CharacterID), intConversionAttempt);
	}
	
	/// <summary>
	/// Same conversion as stringIntToCharacterID, checked against WeaponID.
	/// </summary>
	private static bool stringIntToWeaponID(string _stringInt, out WeaponID _id)
	{
		int intConversionAttempt = int.Parse(_stringInt);
		_id = (WeaponID)intConversionAttempt;
		
		// Also verify that the converted value is a valid type
		return System.Enum.IsDefined(typeof(WeaponID), intConversionAttempt);
	}

	
	private void onBillerReady(UnibillState _state)
	{
		// Unsubscribing first means a later ready event does not run this setup a second time.
		Unibiller.onBillerReady -= onBillerReady;
		
		
		// Both error states log Unibiller.Errors, but only SUCCESS_WITH_ERRORS continues to the
		// setup below.
		if(_state == UnibillState.CRITICAL_ERROR || _state == UnibillState.SUCCESS_WITH_ERRORS)
		{
			UnibillError[] errors = Unibiller.Errors;
			
			if(errors != null)
			{		
				foreach(UnibillError error in Unibiller.Errors)
				{
					Debug.Log(error.ToString());
				}
			}
		}
		
		if(_state == UnibillState.SUCCESS || _state == UnibillState.SUCCESS_WITH_ERRORS)
		{
			
			Unibiller.onPurchaseCompleteEvent -= onPurchaseSuccessful;
			Unibiller.onPurchaseCompleteEvent += onPurchaseSuccessful;
			
			Unibiller.onPurchaseFailed -= onPurchaseFailed;
			Unibiller.onPurchaseFailed += onPurchaseFailed;
			
			UIPurchaseDispatcher.requestPurchaseEvent -= startPurchase;
			UIPurchaseDispatcher.requestPurchaseEvent += startPurchase;
			
			Unibiller.onTransactionsRestored -= onRestoreTransactionsCompleted;
			Unibiller.onTransactionsRestored += onRestoreTransactionsCompleted;
			
			UIRestoreDispatcher.requestRestorePurchasesEvent -= restoreTransactions;
			UIRestoreDispatcher.requestRestorePurchasesEvent += restoreTransactions;
			
			// The loop runs from last to first, so productsAvailable ends up in reverse catalogue
			// order. Items not available to purchase, and items that parseProduct rejects, are
			// left out.
			for(int i = Unibiller.AllPurchasableItems.Length-1; i > -1; --i)
			{
				PurchasableItem item = Unibiller.AllPurchasableItems[i];
				if(item.AvailableToPurchase)
				{
					ValvorioProduct product = parseProduct(item);
					
					if(product != null)
					{
						productsAvailable.Add(product);
					}
				}
				else // Item isn't listed in the dashboard,  
				{	 // do nothing-- we don't even care to recognize this item's existence
				}
			}
			
			
			// Raised only in the two success states and only after the list is filled, so
			// listeners can call the find methods.
			if(productsReadyEvent != null)
			{
				productsReadyEvent();
			}
		}
	}
	
	
	/// <summary>
	/// Maps an item to a product subtype by the first substring its Id contains, checked in this
	/// order: coinpack., smashy.character., smashy.weapon., coindoubler. It returns null for an
	/// empty Id, for no match, or for any rejected case.
	/// </summary>
	private ValvorioProduct parseProduct(PurchasableItem _item)
	{
		if(string.IsNullOrEmpty(_item.Id))
		{
			return null;
		}
		else
		{
			// The localized currency is not always nicely formatted,
			// for example it may return "EURâ¬1.99", instead of "1.99â¬" as we hope.
			// Place the ISO currency symbol (like "EUR") first, and then remove all characters
			// which aren't letters, numbers, symbols or delims like "," "." or whitespace
			string userDisplayablePrice = string.Format("{0} {1:0.00}", _item.isoCurrencySymbol, _item.priceInLocalCurrency);
			// Keeps only letters, digits, separator characters, commas and periods; for example,
			// "USD" and 0.99 give "USD 0.99".
			userDisplayablePrice = Regex.Replace(userDisplayablePrice, @"[^\p{L}\p{N}\p{Z},.]", string.Empty);

			
			if(_item.Id.Contains("coinpack."))
			{
				ValvorioProduct.CoinPack item = new ValvorioProduct.CoinPack();
				item.productID = _item.Id;
				item.userDisplayablePrice = userDisplayablePrice;
					
					
					int indexOfNumericalID = item.productID.IndexOf("coinpack.");
					if(indexOfNumericalID == -1)
					{
						Debug.Log("IndexOf == -1");
						return null;
					}
					// Everything after the first "coinpack." is the pack number: "x.coinpack.2"
					// gives 2 and coinAmount VALUE_PACK2. Non-digits make int.Parse throw, and
					// numbers other than 1 to 3 return null.
					string stringNumericalID = item.productID.Substring(indexOfNumericalID + "coinpack.".Length);
					int numericalID = int.Parse(stringNumericalID);
					
					switch(numericalID)
					{
						case 1: item.coinAmount = ValvorioProduct.CoinPack.VALUE_PACK1; break;
						case 2: item.coinAmount = ValvorioProduct.CoinPack.VALUE_PACK2; break;
						case 3: item.coinAmount = ValvorioProduct.CoinPack.VALUE_PACK3; break;
						
						default: return null;
					}
					
				return item;
			}
			else
			if(_item.Id.Contains("smashy.character."))
			{
				// Replace strips every occurrence of the prefix, then the first three remaining
				// characters form the ID; fewer than three make Substring throw.
				string itemInString = _item.Id.Replace("smashy.character.",string.Empty).Substring(0, CHARACTER_ID_LENGTH);
				CharacterID itemID;
				
				if(stringIntToCharacterID(itemInString, out itemID))
				{
					// Does this character ID possess an existing character object?
					CharacterData data = CharacterSelector.characters.Find(CharacterData.isMatchingID(itemID));
					bool existingCharacter = (data != null);
					
					// An ID defined in the enum but with no CharacterData entry falls through to
					// the final return null.
					if(existingCharacter)
					{	
						ValvorioProduct.CharacterUnlockPack characterItem = new ValvorioProduct.CharacterUnlockPack();
						characterItem.productID = _item.Id;
						characterItem.userDisplayablePrice = userDisplayablePrice;
						characterItem.characterToUnlock = itemID;
						
						return characterItem;
					}
				}
				else
				{
					Debug.Log("Failed stringIntToCharacterID conversion, input/result: "+itemInString+"/"+itemID);
				}
			}
			else
			if(_item.Id.Contains("smashy.weapon."))
			{
				// Same parsing as the character branch, checked against WeaponManager.weapons; a
				// failed conversion or an unknown weapon also ends at the final return null.
				string itemInString = _item.Id.Replace("smashy.weapon.",string.Empty).Substring(0, WEAPON_ID_LENGTH);
				WeaponID itemID;
				
				if(stringIntToWeaponID(itemInString, out itemID))
				{
					// Does this weapon ID possess an existing weapon object?
					WeaponData data = WeaponManager.weapons.Find(WeaponData.isMatchingID(itemID));
					bool existingWeapon = (data != null);
					
					if(existingWeapon)
					{	
						ValvorioProduct.WeaponUnlockPack weaponItem = new ValvorioProduct.WeaponUnlockPack();
						weaponItem.productID = _item.Id;
						weaponItem.userDisplayablePrice = userDisplayablePrice;
						weaponItem.weaponToUnlock = itemID;
						
						return weaponItem;
					}
				}
				else
				{
					Debug.Log("Failed stringIntToWeaponID conversion, input/result: "+itemInString+"/"+itemID);
				}
			}
			else
			if(_item.Id.Contains("coindoubler"))
			{
				// Any Id containing "coindoubler" that matched none of the earlier prefixes
				// becomes a CoinDoublerPack without further checks.
				ValvorioProduct.CoinDoublerPack coinDoubler = new ValvorioProduct.CoinDoublerPack();
				coinDoubler.productID = _item.Id;
				coinDoubler.userDisplayablePrice = userDisplayablePrice;
						
				return coinDoubler;
			}
			
			return null;
		}
	}

	/// <summary>
	/// Handler for UIRestoreDispatcher.requestRestorePurchasesEvent; it starts a restore only when
	/// Unibiller is initialised, and otherwise shows an error note.
	/// </summary>
	private void restoreTransactions()
	{
		if(Unibiller.Initialised)
			Unibiller.restoreTransactions();
		else
			new ValvorioDialogNote("UI-Icon-Check").show("Error", "Store not initialized.");
	}
	
	private void onRestoreTransactionsCompleted(bool _isRestorationSuccessful)
	{
		// With no list there is nothing to match owned purchases against, so only an error note is
		// shown.
		if(productsAvailable == null)
		{
			new ValvorioDialogNote("UI-Icon-Check").show("Error", "Can't find inventory. Check your connection and restart game before retrying.");
			return;
		}
		
		int itemsUnlocked = 0;
		
		
		// Any of the unlockable items that the player has already purchased
		// should be made available to the player again
		for(int i = productsAvailable.Count-1; i > -1; --i)
		{
			ValvorioProduct product = productsAvailable[i];
			if(product == null) continue;
			
			// Only character, weapon and coin-doubler packs are re-applied; CoinPack products are
			// skipped.
			if(product is ValvorioProduct.CharacterUnlockPack || product is ValvorioProduct.WeaponUnlockPack || product is ValvorioProduct.CoinDoublerPack )
			{
				// A product is completed again when Unibiller counts at least one purchase of its
				// ID and isPurchaseable is true; here completePurchase gets false, unlike the true
				// passed after a new purchase.
				if(Unibiller.GetPurchaseCount(product.productID) > 0 && product.isPurchaseable )
				{
					product.completePurchase(false);
					++itemsUnlocked;
				}
			}
		}
		
		// If items were unlocked, a successful restore shows the success note and a failed one
		// shows an error note. If none were unlocked, the already-unlocked note appears whatever
		// _isRestorationSuccessful is.
		if(itemsUnlocked > 0)
		{	
			if(_isRestorationSuccessful)
				new ValvorioDialogNote("UI-Icon-Check").show("Transactions restored", "All previously purchased items unlocked!");
			else
				new ValvorioDialogNote("UI-Icon-Check").show("Error", "Error while restoring transactions.");
		}
		else
		{
			new ValvorioDialogNote("UI-Icon-Check").show("Transactions restored", "All items were already unlocked.");
		}
	}
	
	
	/// <summary>
	/// Handler for UIPurchaseDispatcher.requestPurchaseEvent: passes the product ID to Unibiller
	/// with an empty second argument. The outcome arrives later through onPurchaseSuccessful or
	/// onPurchaseFailed.
	/// </summary>
	private void startPurchase(ValvorioProduct _product)
	{
		Unibiller.initiatePurchase(_product.productID, string.Empty);
	}
	
	
	private void onPurchaseSuccessful(Unibill.PurchaseEvent _purchaseEvent)
	{
		if(_purchaseEvent == null) return;
		
		// Matches the purchased Unibill item back to a parsed product by comparing productID with
		// PurchasedItem.Id; items that parseProduct skipped find no match and are ignored.
		ValvorioProduct purchasedProduct = productsAvailable.Find(delegate(ValvorioProduct _item)
		{
			if(_item != null && _purchaseEvent.PurchasedItem != null && _item.productID == _purchaseEvent.PurchasedItem.Id)
			{
				return true;
			}
			else
			{
				return false;
			}
		});
		
		if(purchasedProduct != null)
		{

			// The purchase is reported to analytics before completePurchase(true) applies the
			// product.
			ValvorioAnalytics.reportPurchase(purchasedProduct.productID);

			purchasedProduct.completePurchase(true);

		}

	}
	
	
	private void onPurchaseFailed(Unibill.PurchaseFailedEvent _failure)
	{
	}

}
