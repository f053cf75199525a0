/*
 * Routes Amazon store purchase results to callbacks. InitInApp registers DefaultInAppConsume for
 * every product ID in crossProductIds. PurchaceConsumable starts a purchase, and OnMakePurchase
 * calls the caller's callback if one was given, otherwise the one registered for that product ID.
 * DefaultInAppConsume turns a successful purchase into a GooglePurchaseTemplate carrying the SKU
 * and broadcasts ResivedTransaction to the InAppControl object.
 */
using UnityEngine;
using System.Collections.Generic;

public class InAppAmazon : Singleton<InAppAmazon> {

	public delegate void PurchaseAction(string productId,bool didSucceed);
	public delegate void ShowDialog(bool didSucceed);
	ShowDialog _showDialogCallback;

	/// <summary>
	/// Static fields are initialized before this instance field, so the array holds their string
	/// values rather than nulls.
	/// </summary>
	private string[] crossProductIds = new string[] {
		PURCHASE_s_1,
		PURCHASE_s_2,
		PURCHASE_s_3,
		PURCHASE_s_4,
		PURCHASE_s_5,
		
		PURCHASE_char_panda,
		PURCHASE_char_rhino,
		
		PURCHASE_g_1,
		PURCHASE_g_2,
		PURCHASE_g_3,
		PURCHASE_g_4,
		PURCHASE_g_5,
		
		PURCHASE_s_g
	};
	Dictionary<string,PurchaseAction> purchaseEvent = new Dictionary<string, PurchaseAction>();



	public static string PURCHASE_s_1 = "n_soul_1";
	public static string PURCHASE_s_2 = "n_soul_2";
	public static string PURCHASE_s_3 = "n_soul_3";
	public static string PURCHASE_s_4 = "n_soul_4";
	public static string PURCHASE_s_5 = "n_soul_5";
	
	public static string PURCHASE_char_panda = "char_panda";
	
	public static string PURCHASE_char_rhino = "char_unknown";
	
	public static string PURCHASE_g_1 = "n_zgems_1";
	public static string PURCHASE_g_2 = "n_zgems_2";
	public static string PURCHASE_g_3 = "n_zgems_3";
	public static string PURCHASE_g_4 = "n_zgems_4";
	public static string PURCHASE_g_5 = "n_zgems_5";

	public static string PURCHASE_s_g = "starterpack";


	public override void AfterInitInstance ()
	{

	}

	/// <summary>
	/// Shifts each character code by v, and calling again with -v undoes it; for example, 'a' with
	/// 1 gives 'b', and 'b' with -1 gives 'a' back.
	/// </summary>
	string EncryptOrDecrypt(string text,int v)
	{
		string result = string.Empty;
		for (int i = 0; i < text.Length; i++)
		{
			result = result + (char)((uint)text[i] + v);
		}
		return result;
	}

	private void Awake ()
	{
		InitInstance();
	}
	void Start () {
	}




	public void InitInApp ()
	{
		foreach (string productId in crossProductIds)
		{
			AddCallbackForPurchace (productId, DefaultInAppConsume);
		}
	}

	/// <summary>
	/// Replaces any existing entry, so each product ID has at most one registered handler.
	/// </summary>
	public void AddCallbackForPurchace(string productId,PurchaseAction purchaseAction)
	{
		if(!purchaseEvent.ContainsKey(productId))
		{
			purchaseEvent.Add(productId,purchaseAction);
		}
		else
		{
			purchaseEvent[productId] = purchaseAction;
		}
	}

	private void DefaultInAppConsume(string productId, bool didSucceed)
	{
		if(didSucceed)
		{
			GooglePurchaseTemplate tempTransaction = new GooglePurchaseTemplate();
			tempTransaction.SKU = productId;
			GameObject.Find("InAppControl").BroadcastMessage("ResivedTransaction",tempTransaction);
		}
	}
	
	public void PurchaceConsumable(string productId, PurchaseAction purchaseAction = null,bool isShowDialog = true)
	{
		// The lambda captures productId and purchaseAction so the store result reaches
		// OnMakePurchase together with them.
		AmazonStore.Purchase (productId, didSucceed => OnMakePurchase (productId, didSucceed, purchaseAction));
	}

	
	
	private void OnMakePurchase(string productID, bool didSucceed, PurchaseAction purchaseAction = null)
	{
		if(purchaseAction == null)
		{
			// With no explicit callback and no registered one, the purchase result is dropped
			// without notice.
			if (purchaseEvent.TryGetValue (productID,out purchaseAction)) 
			{
				purchaseAction (productID, didSucceed);
			}
		}
		else
		{
			purchaseAction (productID, didSucceed);
		}
	}

	private void ShowPopUp(bool isRestored)
	{	
		if(_showDialogCallback != null)
		{
			_showDialogCallback(isRestored);
		}
	}
}
