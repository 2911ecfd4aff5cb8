// Stand-in for the Google in-app billing plug-in: it holds the purchase state the game polls; nothing is charged.
using UnityEngine;

public class GoogleIAB : MonoBehaviour
{
	public static void unbindService() { }
}

public class IABUIManager : MonoBehaviour
{
	public static string[] skus = new string[0];
	public virtual void StartPurchase(string sku) { Debug.Log("Google billing: purchase " + sku); }
	public virtual void ConsumePurchase(string sku) { Debug.Log("Google billing: consume " + sku); }
}

public class GoogleIABEventListener : MonoBehaviour
{
	public static string curstaus = string.Empty, gotsignature = string.Empty, nospend = string.Empty;
	public virtual void SetResult(string status) { curstaus = status; }
}
