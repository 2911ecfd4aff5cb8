// Stand-in for the Google in-app billing plug-in: it holds the purchase state the game polls; nothing is charged, every purchase answers unpaid unless a test's own call paid it.
using System;
using UnityEngine;

public class GoogleIAB : MonoBehaviour
{
	public static void unbindService() { }
}

public class IABUIManager : MonoBehaviour
{
	// One product id per pack the stand-in server sells (its ruby products less the offer-wall row).
	public static string[] skus = { "ruby_pack_1", "ruby_pack_2", "ruby_pack_3", "ruby_pack_4" };
	static string paid;

	// Test-only: the next purchase answers paid with the returned signature (the test has its server accept it).
	public static string PayNextPurchase() { return paid = Guid.NewGuid().ToString("N"); }

	public virtual void StartPurchase(string sku)
	{
		Debug.Log("Google billing: purchase " + sku);
		GoogleIABEventListener.gotsignature = paid ?? string.Empty;
		GoogleIABEventListener.curstaus = paid != null ? "RESULT_OK" : "RESULT_SERVICE_UNAVAILABLE";
		if (paid != null) GoogleIABEventListener.nospend = sku; // owned until consumed
		paid = null;
	}
	public virtual void ConsumePurchase(string sku)
	{
		Debug.Log("Google billing: consume " + sku);
		if (GoogleIABEventListener.nospend == sku) GoogleIABEventListener.nospend = string.Empty;
	}
}

public class GoogleIABEventListener : MonoBehaviour
{
	public static string curstaus = string.Empty, gotsignature = string.Empty, nospend = string.Empty;
	public virtual void SetResult(string status) { curstaus = status; }
}
