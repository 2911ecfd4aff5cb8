using System.Runtime.InteropServices;
using UnityEngine;

public class iOSEasyPay : MonoBehaviour {
	string[] productIdArray;
	int purchaseProductIndex;
	public static string ios_receipt;
	public static string ios_result;
	
	public delegate void OnWarningEventHandler(string warningMessage);
	public event OnWarningEventHandler OnWarningEvent;
	
	public delegate void OnErrorEventHandler(string errorMessage);
	public event OnErrorEventHandler OnErrorEvent;
	
	public delegate void OnPurchasedEventHandler(int productIndex, string receipt);
	public event OnPurchasedEventHandler OnPurchasedEvent;
	
	public delegate void OnRestoredEventHandler(string receipt);
	public event OnRestoredEventHandler OnRestoredEvent;
	
	public delegate void OnFailedEventHandler(string failDescription);
	public event OnFailedEventHandler OnFailedEvent;

#if !UNITY_EDITOR && UNITY_IPHONE
	[DllImport("__Internal")]
	static extern void iOSEasyPay_Init(string unityGameObjectName, string[]productIdArray, int productIdArrayLength);
	
	[DllImport("__Internal")]
	static extern bool iOSEasyPay_CanPayment();
	
	[DllImport("__Internal")]
	static extern void iOSEasyPay_PurchaseWithProductID(string productID);

	[DllImport("__Internal")]
	static extern void iOSEasyPay_RestorePurchased();

	[DllImport("__Internal")]
	static extern void iOSEasyPay_ShowAlert(string title, string message);
#endif
	
	public void Init(string[] productIdArray)
	{
		this.productIdArray = productIdArray;
#if !UNITY_EDITOR && UNITY_IPHONE
		iOSEasyPay_Init(this.gameObject.name, productIdArray, productIdArray.Length);
#endif
	}
	
	// true: can payment
	public bool canPayment
	{
		get
		{
#if !UNITY_EDITOR && UNITY_IPHONE
			return iOSEasyPay_CanPayment();
#else
			return false;
#endif
		}
	}
	
	public void PurchaseAtIndex(int index)
	{
#if !UNITY_EDITOR && UNITY_IPHONE
		if (iOSEasyPay_CanPayment()) {
			purchaseProductIndex = index;
			iOSEasyPay_PurchaseWithProductID(productIdArray[purchaseProductIndex]);
		}
#endif
	}

	public void RestorePurchasedHistory()
	{
#if !UNITY_EDITOR && UNITY_IPHONE
		iOSEasyPay_RestorePurchased();
#endif
	}

	void OnWarning(string warningMessage)
	{
		if (OnWarningEvent != null)
			OnWarningEvent(warningMessage);
	}
	
	void OnError(string errorMessage)
	{
		if (OnErrorEvent != null)
			OnErrorEvent(errorMessage);

		ios_result = "RESULT_ERROR";
	}
	
	void OnPurchased(string receipt)
	{
		ios_receipt = receipt;
		ios_result = "RESULT_OK";

		if (OnPurchasedEvent != null)
			OnPurchasedEvent(purchaseProductIndex, receipt);
	}

	void OnRestored(string receipt)
	{
#if !UNITY_EDITOR && UNITY_IPHONE
		iOSEasyPay_ShowAlert("Thank you!", "Your purchased will restored.");
#endif
		if (OnRestoredEvent != null)
			OnRestoredEvent(receipt);
	}
	
	void OnFailed(string failDescription)
	{
		ios_result = "RESULT_ERROR";

#if !UNITY_EDITOR && UNITY_IPHONE
		iOSEasyPay_ShowAlert("Transaction failed", failDescription);
#endif
		if (OnFailedEvent != null)
			OnFailedEvent(failDescription);
	}
}
