// Stand-in for the Tapjoy offer-wall plug-in: the wall is only logged; its points (added only by a test) are held here and answered by SendMessage to the object named in `listener`.
using UnityEngine;

public class TapjoyPlugin : MonoBehaviour
{
	public static bool TabIsActive;
	static int points;
	public static string listener = "TabJoyCtrl";
	// Test-only: points the player collected on the wall.
	public static void AddPoints(int amount) { points += amount; }
	public static void ShowOffers() { Debug.Log("Tapjoy: offers shown"); }
	public static void ActionComplete(string actionID) { Debug.Log("Tapjoy: action complete " + actionID); }
	public static void GetTapPoints() { Answer("GotTapPoints", points.ToString()); }
	public static void SpendTapPoints(int amount)
	{
		if (amount <= points) { points -= amount; Answer("SpentTapPoints", points.ToString()); }
		else Answer("SpendTapPointsFailed", "not enough points");
	}
	static void Answer(string method, string value)
	{
		GameObject go = GameObject.Find(listener);
		if (go != null) go.SendMessage(method, value);
	}
}

public class TapjoyEvent { }
